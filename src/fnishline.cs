/*
 * Completes the level when an object tagged Player enters this trigger, calling LeveComplete on
 * the GamePlay found once at Start.
 */
using UnityEngine;

public class fnishline : MonoBehaviour {
   
    GamePlay parking;
    void Start()
    {
         parking = (GamePlay)FindObjectOfType(typeof(GamePlay));
    }
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
			Debug.Log("Parked") ;
			parking.LeveComplete();
        }   
    }
}
