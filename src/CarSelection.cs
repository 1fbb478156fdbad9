/*
 * Runs the vehicle picker. It shows cars 1 to 3, tracks which are unlocked through the PlayerPrefs
 * keys car1 to car3, sells locked cars for coins, and stores the chosen car before loading level
 * selection. The static carNumber is the shared cursor: left_bttn, right_bttn and busselection
 * move it and then call checkLockIcon, which rereads the unlock flags and refreshes the sprite,
 * price and buy controls. Every frame changeStat eases three spec bars toward the widths set for
 * the current car.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarSelection : MonoBehaviour {

	public GameObject _Camera;
	public float smooth;
	public static string player_car;
	/// <summary>
	/// Static, so other scripts can read the car last shown. Valid values are 1 to 3, because
	/// checkLockIcon and changeStat index with carNumber-1.
	/// </summary>
	public static int carNumber;
	public Text TotalCoin;
	public Text insufficient;
	public Image[] lockIcon;
	public Button buy;
	public GameObject[] CostText;
	public GameObject[] BuyText;
	Vector3 newPosition;
	Button nextButton,prevButton,carButton3;
	private int totalCoins;
	public Sprite[] car;
	public Image car_;
	public GameObject storePanel;
    /// <summary>
    /// Indexed by carNumber, so slot 0 is never read. Slots 1 to 3 are overwritten from PlayerPrefs
    /// by loadGameData.
    /// </summary>
    private int[] iconOnOff=new int[4]{0,1,1,1};
    /// <summary>
    /// Coin cost per car, indexed by carNumber, so car 1 costs nothing.
    /// </summary>
    private int[] price=new int[4]{0,10000,20000,50000};
    public Image[] specs;
    /// <summary>
    /// Row carNumber-1 holds the target widths for specs[0], specs[1] and specs[2]; for car 2 the
    /// targets are -70, -75 and -70.
    /// </summary>
    public int[,]specsSize=new int[,]{{-120,-110,-120},{-70,-75,-70},{-50,-55,-55}};

    void Start ()
    {
		// A missing Coin key reads as 0.
		totalCoins=PlayerPrefs.GetInt("Coin");
        loadGameData();
		TotalCoin.text=totalCoins+string.Empty;
		nextButton=GameObject.Find("Next").GetComponent<Button>();
		prevButton=GameObject.Find("Prev").GetComponent<Button>();
        // carNumber is reset to 1 each time the scene starts. checkLockIcon must run after the
        // buttons are found, because it sets their interactable state.
        carNumber=1;
		checkLockIcon();
        // A stored soundOnOff of 0 means sound on, so a pause left over from another scene is
        // lifted.
        if(PlayerPrefs.GetInt("soundOnOff")==0)
        {
            if(AudioListener.pause==true)
            {
                AudioListener.pause=false;
            }

        }
    }

	// Update is called once per frame
	void Update ()
    {
        changeStat();
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("MainMenu");
		}
	}
    private void loadGameData()
    {
       // PlayerPrefs.GetInt returns 0 for a missing key, so any car never bought or granted reads
       // as locked.
       iconOnOff[1]=PlayerPrefs.GetInt("car1");
       iconOnOff[2]=PlayerPrefs.GetInt("car2");
       iconOnOff[3]=PlayerPrefs.GetInt("car3");
    }
    void changeStat()
    {
        _Camera.transform.position=Vector3.Lerp(_Camera.transform.position,newPosition,smooth* Time.deltaTime);
         // Each bar closes the fraction Time.deltaTime of its remaining gap per frame; at 60 fps a
         // bar at -120 heading for -70 moves about 0.83, to roughly -119.17.
         float graphScale= Mathf.Lerp(specs[0].rectTransform.sizeDelta.x,specsSize[carNumber-1,0], 1*Time.deltaTime);
         float runningScale= Mathf.Lerp(specs[1].rectTransform.sizeDelta.x,specsSize[carNumber-1,1], 1*Time.deltaTime);
         float rotateSacle= Mathf.Lerp(specs[2].rectTransform.sizeDelta.x,specsSize[carNumber-1,2], 1*Time.deltaTime);

        specs[0].rectTransform.sizeDelta=new Vector2(graphScale,specs[0].rectTransform.sizeDelta.y);
        specs[1].rectTransform.sizeDelta=new Vector2(runningScale,specs[1].rectTransform.sizeDelta.y);
        specs[2].rectTransform.sizeDelta=new Vector2(rotateSacle,specs[2].rectTransform.sizeDelta.y);
    }

	public void left_bttn()
	{
        // Clamped to 1..3 so the indexes into car, iconOnOff and specsSize stay in range. The
        // insufficient text's parent panel is hidden on every press, even at the ends.
        if(carNumber>1)
        {
			carNumber--;
            checkLockIcon();
        }
        insufficient.transform.parent.gameObject.SetActive(false);
	}
	
	public void right_bttn()
	{
        if(carNumber<3)
        {
		    carNumber++;
		    checkLockIcon();
        }
        insufficient.transform.parent.gameObject.SetActive(false);
	}

	public void store()
	{
	}

	/// <summary>
	/// Jumps straight to the given car, so callers must pass 1 to 3.
	/// </summary>
	public void busselection(int busNumber)
	{

		carNumber =busNumber;
		checkLockIcon();

	}
	public void Drive_bttn()
	{
        // The stored car key only changes when the shown car is unlocked; otherwise its earlier
        // value stays. The level selection loads in both cases.
        if(carNumber==1 && iconOnOff[carNumber]==1)
		{
			PlayerPrefs.SetInt("car",1);
		}
		if(carNumber==2 && iconOnOff[carNumber]==1)
		{
			PlayerPrefs.SetInt("car",2);
		}
		if(carNumber==3 && iconOnOff[carNumber]==1)
		{
			PlayerPrefs.SetInt("car", 3);
	    }
		Application.LoadLevel("LevelSelection");
	}

	public void Buy_bttn()
	{

       // Example: with 25000 coins, buying car 2 at 20000 leaves 5000, which is saved to Coin and
       // shown at once. For an owned car checkLockIcon has made the buy button non-interactable.
       if(totalCoins>=price[carNumber])
       {
            int newCoins=totalCoins-price[carNumber];
            PlayerPrefs.SetInt("Coin",newCoins);
            totalCoins=newCoins;
            if(carNumber==1)
			{
				PlayerPrefs.SetInt("car1", 1);
			}
			if(carNumber==2)
			{
				PlayerPrefs.SetInt("car2", 1);
			}
			if(carNumber==3)
			{
				PlayerPrefs.SetInt("car3", 1);
			}
			// Rereads the car keys just written, which hides the lock, price and buy controls.
			checkLockIcon();
            TotalCoin.text=newCoins+string.Empty;
       }
       else
       {
           insufficient.transform.parent.gameObject.SetActive(true);
       }



	}
	public void Select_bttn()
	{
		Debug.Log("Select_bttn");
	}
	public void Back_bttn()
	{
		//load Menu Screen
		Application.LoadLevel ("MainMenu");
	}

	public void checkLockIcon()
	{

		if(carNumber==1)
		{
			nextButton.interactable=false;
		}
		else
		{
			nextButton.interactable=true;
		}
		if(carNumber==3)
		{
			prevButton.interactable=false;
		}
		else
		{
			prevButton.interactable=true;
		}
		// The car sprites start at index 0, so car number n shows car[n-1].
		car_.overrideSprite=car[carNumber-1];
        // Unlock flags are reloaded on every refresh, so a purchase shows up without extra
        // bookkeeping.
        loadGameData();
        // An unlocked car hides the lock, cost and buy label. A locked one shows its price from
        // the price table, e.g. 50000 for car 3.
        if(iconOnOff[carNumber]==1)
        {
            lockIcon[0].enabled=false;
            buy.interactable=false;
            BuyText[0].transform.parent.gameObject.SetActive(false);
            CostText[0].transform.parent.gameObject.SetActive(false);

        }
       else
       {
            CostText[0].transform.parent.gameObject.SetActive(true);
            CostText[0].GetComponent<Text>().text=price[carNumber]+string.Empty;
            lockIcon[0].enabled=true;
            buy.interactable=true;
            BuyText[0].transform.parent.gameObject.SetActive(true);
       }
	}

	public void storeBttn()
	{
	}
	
	

}
