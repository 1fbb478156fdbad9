/*
 * Builds the level grid for the car saved under the car key. It unlocks buttons up to that car's
 * saved progress, labels them and hides any beyond twenty. Horizontal swipes or the arrow buttons
 * change LevelNumber, and each frame changeStat eases the button container's width toward
 * LevelNumber*500. Tapping a level button parses a number from the button object's name, saves it
 * as CurrentLevel and loads the matching Level scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;


public class LevelSelection : MonoBehaviour {

	//-----ui buttons-----
	public Image btnContainer;
	public float smooth;
	private int LevelNumber;
	public static int LevelCompleted;
	public float minSwipeDistY;
	public float minSwipeDistX;
	Vector2 startPos;
	private int carNumber;


	// Use this for initialization
	void Start () 
	{
        carNumber = PlayerPrefs.GetInt("car");
        // Every button except the first starts disabled; child 0 is never disabled here.
        for(int i = 1;i<btnContainer.transform.childCount;i++)
		{
            btnContainer.gameObject.transform.GetChild(i).GetComponent<Button>().interactable=false; 
        }
        // Progress is kept per car. A saved value n enables children 0 to n inclusive, so a
        // Car2Level of 3 opens four levels. Any car value other than 1 to 3 falls back to
        // LevelCompleted.
        if(carNumber ==1)
        {
            for(int i=0;i<=PlayerPrefs.GetInt("Car1Level");i++)
            {
                btnContainer.gameObject.transform.GetChild(i).GetComponent<Button>().interactable=true; 
            }

        }
        else if (carNumber ==2)
		{
            for(int i=0;i<=PlayerPrefs.GetInt("Car2Level");i++)
            {
                btnContainer.gameObject.transform.GetChild(i).GetComponent<Button>().interactable=true; 
            }
		}
        else if(carNumber ==3){
            for(int i=0;i<=PlayerPrefs.GetInt("Car3Level");i++)
            {
                btnContainer.gameObject.transform.GetChild(i).GetComponent<Button>().interactable=true; 
            }
        }
        else
        {
            for(int i=0;i<=PlayerPrefs.GetInt("LevelCompleted");i++)
            {
                btnContainer.gameObject.transform.GetChild(i).GetComponent<Button>().interactable=true; 
            }
        
        }
		// A missing VolumeLevel key reads as 0.
		this.transform.GetComponent<AudioSource>().volume=PlayerPrefs.GetFloat("VolumeLevel");
		this.transform.GetComponent<AudioSource>().enabled=true;
        // Labels count from one, so child 0 shows " 1". Children at index 20 and above are hidden
        // but still get a label.
        for(int i=0;i<btnContainer.gameObject.transform.childCount;i++)
        {
            if(i>=20)
            btnContainer.gameObject.transform.GetChild(i).gameObject.SetActive(false);

            btnContainer.gameObject.transform.GetChild(i).transform.GetChild(0).GetComponent<Text>().text=" "+(i+1);
        }

        if(PlayerPrefs.GetInt("soundOnOff")==0)
        {
            if(AudioListener.pause==true)
            {
                AudioListener.pause=false;
            }

        }
    }

   private void levelBttn(int level)
	{
        for(int i = 0;i<btnContainer.gameObject.transform.childCount;i++)
        {
            if(level==1 && i<10)
            {
                continue;
            }
            if(level==2 && i>=10)
            {

            }
            
        }
   }
    
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("Vehicleselect");
		}

		
		// TouchDetecting
		if (Input.touchCount > 0) 
		{
			
			//detecting the ist touch if any.
			
			Touch touch = Input.touches[0];
			// Only the first touch is tracked; startPos from its Began phase is compared with the
			// position at Ended.
			switch (touch.phase) 
			{
			case TouchPhase.Began:
				startPos = touch.position;
				break;
			case TouchPhase.Ended:
				
				float SwipeDistVertical = (new Vector3(0, touch.position.y, 0) - new Vector3(0, startPos.y, 0)).magnitude;

						if (SwipeDistVertical > minSwipeDistY) 
						{	
							float swipeValue = Mathf.Sign(touch.position.y - startPos.y);
							if (swipeValue > 0) //up swipe
							{
								
							}
							else if (swipeValue < 0) //down swipe
							{
								
							}
						}
				
				
				// Vertical and horizontal distances are checked independently, so a diagonal swipe
				// can pass both thresholds.
				float SwipeDistHorizontal = (new Vector3(touch.position.x, 0, 0) - new Vector3(startPos.x, 0, 0)).magnitude;
						
						if (SwipeDistHorizontal > minSwipeDistX) 
						{
							// A rightward swipe calls left_bttn and a leftward one calls
							// right_bttn, so the content follows the finger.
							float swipeValue = Mathf.Sign(touch.position.x - startPos.x);
							if (swipeValue > 0) //right swipe
							{
								left_bttn();
							}
							else if (swipeValue < 0) //left swipe
							{
								right_bttn();
							}
						}
				break;
			}
		}
			
		
		changeStat();
		
		
	}
	private void changeStat()
	{
		
		// Example: LevelNumber 3 targets a width of 1500. The z of the Vector3 is dropped when it
		// converts to Vector2.
		float buttonSprecing= LevelNumber*500;
		Vector2 newSpace=new Vector3(buttonSprecing,0);
		
		btnContainer.rectTransform.sizeDelta = Vector2.Lerp( btnContainer.rectTransform.sizeDelta,newSpace, smooth * Time.deltaTime);
	}
	
	public void left_bttn()
	{
		Debug.Log (LevelNumber);
		// Together with right_bttn this keeps LevelNumber within 0 to 17.
		if(LevelNumber>0)
		{
		LevelNumber--;
		Debug.Log ("left_bttn");
		}
	}
	
	public void right_bttn()
	{

		Debug.Log (LevelNumber);
		if(LevelNumber<17)
		{
	    LevelNumber++;
		Debug.Log ("right_bttn");
		}
	}

	
	public void levelButtonDown(BaseEventData eventData)
	{
		if(eventData.selectedObject==null)
			return;
		// Parsing depends on the object name. Splitting on lowercase 'l' must leave the number as
		// the third piece: "level7" splits into "", "eve" and "7" and loads Level7. int.Parse
		// throws if that piece is not a whole number.
		string button= eventData.selectedObject.name;
		string[] toks= button.Split('l');
		int num = int.Parse(toks[2]);
		PlayerPrefs.SetInt("CurrentLevel", num);
		Debug.Log(toks[2]);
		Application.LoadLevel("Level"+num);
	}

	public void LevelSelection_Back()
	{
		Debug.Log("Load Velect Selection Screen");
		Application.LoadLevel("Vehicleselect");
	}
	
	public void Play()
	{
		Debug.Log ("Play");
		// Play always starts at level 1, whatever the saved progress.
		PlayerPrefs.SetInt("CurrentLevel", 1);
		Application.LoadLevel("Level1");
	}
}
