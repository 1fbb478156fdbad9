/*
 * Runs the main menu. On first launch it writes default settings and unlocks car 1. It then
 * applies the saved music volume, shows the total score and matches the sound button icon to
 * AudioListener.pause. Escape toggles a warning panel, and while that panel is open the play and
 * more-games buttons do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuBttn_Click : MonoBehaviour {

	public GameObject warning_panel;
    public Sprite[] soundBttnTexture;
    public Image soudnBttn;
	public const float DefaultVolumeLevel =0.5f;
	public static int TotalScore;
	void Awake()
	{

	}

	// Use this for initialization
	void Start ()
    {
        string _isLoginOnce = PlayerPrefs.GetString("_isLoginOnce");
        
       
       // GetString returns an empty string for a missing key, so only a first launch or a reset
       // reaches this block.
       if(_isLoginOnce != "True")
       {
        PlayerPrefs.SetString("_isLoginOnce", "True");
        	
        PlayerPrefs.SetFloat("SFXVolumeLevel", 1);
        PlayerPrefs.SetFloat("VolumeLevel", DefaultVolumeLevel);
        PlayerPrefs.SetInt("Controller", 0);
        
        PlayerPrefs.SetInt("car1",1);
           
        PlayerPrefs.SetInt("car", 1);
        PlayerPrefs.SetString("AD","True");
        
        PlayerPrefs.SetInt("soundOnOff", 0);
        
       }
       if(_isLoginOnce == "True")
       {
        print(" isLoginOnce "+_isLoginOnce);
       }

		Debug.Log(PlayerPrefs.GetFloat("VolumeLevel"));
		this.transform.GetComponent<AudioSource>().volume=PlayerPrefs.GetFloat("VolumeLevel");
		this.transform.GetComponent<AudioSource>().enabled=true;
		TotalScore=PlayerPrefs.GetInt("TotalScore");
	
		Text scoreText=GameObject.Find("ScoreText").GetComponent<Text>();
      
		scoreText.text="Score : "+TotalScore;

		 
        if(PlayerPrefs.GetInt("soundOnOff")==0)
        {
            if(AudioListener.pause==true)
            {
                AudioListener.pause=false;
            }

        }
		// soundBttnTexture[1] is the paused icon and soundBttnTexture[0] the playing one.
		if(AudioListener.pause)
		{
			soudnBttn.overrideSprite=soundBttnTexture[1];
		}

		else
		{
			soudnBttn.overrideSprite=soundBttnTexture[0];
		}

	}

	public void resetGame()
	{
		// Start runs again after the clear, so the first-launch defaults are rewritten and the
		// score and icons refresh.
		PlayerPrefs.DeleteAll();
		Start ();
	}
	
	public void warning_cancel()
	{
		warning_panel.SetActive(false);
	}
	
	public void clickSound()
	{

	}
	
	public void Quit_app()
	{
		Application.Quit();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(!warning_panel.activeSelf)
			{
				warning_panel.SetActive(true);
								
			}
			else
			{
				warning_panel.SetActive(false);
				
				
			}
		}
	}

	

	public void soundOnOff()
	{
		// The new pause state is saved as soundOnOff, 1 when paused and 0 when playing. Start here
		// and in the other scenes reads it to lift a leftover pause.
		AudioListener.pause=!AudioListener.pause;
        if(AudioListener.pause)
        {
			soudnBttn.overrideSprite=soundBttnTexture[1];
		   PlayerPrefs.SetInt("soundOnOff", 1);
        }

        else
        {
			soudnBttn.overrideSprite=soundBttnTexture[0];
         PlayerPrefs.SetInt("soundOnOff", 0);
   
        }
	}
	public void play()
	{
       
		if(!warning_panel.activeSelf)
        {
             Application.LoadLevel("Vehicleselect");
        }
    
   }

    public void Moregames()
    {
		if(!warning_panel.activeSelf)
		{
	        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample%20Studio&hl=en");
		}
    }
}
