using UnityEngine;

/// <summary>
/// Sits on a target spot; the player's car entering it pays the spot once and shows the next.
/// </summary>
public class ParkingTrigger : MonoBehaviour {

	public static GameObject PlayerCar;
	public static bool parked;
	GamePlay parking;

	// Runs when the spot first becomes active, so a new level or a retry starts unparked.
	void Start()
	{
		parked=false;
		parking=(GamePlay)FindObjectOfType(typeof(GamePlay));
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject==PlayerCar && !parked)
		{
			parked=true;
			parking.enemyDown();
		}
	}
}
