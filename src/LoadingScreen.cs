/*
 * Draws a full-screen loading image while a scene load is in progress. The object persists across
 * scenes, and loading starts true, so the image shows until the first Update.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour 
{
	public Texture loadingTexture;
	private bool loading = true;
	
	void Awake()
	{
		DontDestroyOnLoad( gameObject );
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		if ( Application.isLoadingLevel )
		{
			loading = true;
		}
		else
			{
				loading = false;
			}
	}
	void OnGUI()
	{
		if (loading) 
		{
			GUI.DrawTexture( new Rect(0 , 0 , Screen.width , Screen.height ), loadingTexture , ScaleMode.StretchToFill );
		}
	}
}
