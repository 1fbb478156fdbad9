using UnityEngine;
using UnityEngine.UI;

public class RandomAd : MonoBehaviour {
	public Sprite[] AdList;
	public static int AdNumber;
	/// <summary>
	/// Static, so shared by every instance. Start clears it, and the next Update picks one random
	/// sprite a single time.
	/// </summary>
	public static bool AdLoaded;
	int randomNumber;
	int nextValue;
	bool newValue;

	// Use this for initialization
	void Start () 
	{
		AdLoaded =false;
	}


	// Update is called once per frame
	void Update () 
	{
		if(AdLoaded==false)
		{
			loadAd();
		}
	}

	void loadAd()
	{
		// The integer max is exclusive, giving 0 to Length-1. An empty AdList yields 0 and the
		// indexing throws.
		AdNumber= Random.Range(0,AdList.Length);
		gameObject.GetComponent<Image>().overrideSprite=AdList[AdNumber];
		AdLoaded=true;
	}
}
