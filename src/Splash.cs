/*
 * Shows the splash scene for 3.5 seconds of scaled game time, then loads MainMenu.
 */
using UnityEngine;
using System.Collections;

public class Splash : MonoBehaviour 
{
    

	// Use this for initialization
	void Start () 
	{
        StartCoroutine(Wait());
	}

    IEnumerator Wait()
    {
      yield return new WaitForSeconds(3.50f); 
      Application.LoadLevel("MainMenu");
    }
}
