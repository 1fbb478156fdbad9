using UnityEngine;

/// <summary>
/// Sits on the level's GamePlay object and applies the saved sound choice to the listener.
/// </summary>
public class soundControll : MonoBehaviour {

	// soundOnOff 1 means muted and 0 means sound on, as the menus store it.
	public void sound_()
	{
		AudioListener.pause=PlayerPrefs.GetInt("soundOnOff")==1;
	}

	// Called by Pause and Resume after they set the time scale: silent while paused, else the
	// saved choice.
	public void muteSound()
	{
		if(Time.timeScale==0)
		{
			AudioListener.pause=true;
		}
		else
		{
			sound_();
		}
	}
}
