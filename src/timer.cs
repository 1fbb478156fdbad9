using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on a HUD Text and counts the level's time down while the level runs; at zero it asks
/// GamePlay once to offer more time.
/// </summary>
public class timer : MonoBehaviour {

	public static int currentLevel;
	public static float timeLeft;
	private Text timeText;

	void Start ()
	{
		timeText=GetComponent<Text>();
	}

	void Update ()
	{
		if(GamePlay.GameStart && timeLeft>0)
		{
			timeLeft-=Time.deltaTime;
			if(timeLeft<=0)
			{
				timeLeft=0;
				((GamePlay)FindObjectOfType(typeof(GamePlay))).getMoreTimePanel();
			}
		}
		timeText.text="Time : "+(int)timeLeft;
	}
}
