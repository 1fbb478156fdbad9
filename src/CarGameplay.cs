/*
 * Handles the player car's contacts and passes them to GamePlay. Trigger entries do three things:
 * pickups are destroyed and counted, checkpoints store a pose for ResetVehicle, and water fails
 * the level. A solid hit on an object tagged collision while GamePlay.GameStart is set spawns one
 * particle effect, vibrates the device and runs GamePlay.collisioneffect. killNow destroys that
 * effect two seconds later.
 */
using UnityEngine;
using System.Collections;

public class CarGameplay : MonoBehaviour {
	
	public GameObject partical_prefab;
	bool ispartical;
	GameObject particalobject;
	GamePlay player_State;
	bool carActive;
	bool carDown;
	
	int peopleOnBus;
	
	
	GameObject objToSpawn;
	
	public Vector3 playerLastPostion=new Vector3(0.0f,0.0f,0.0f);
	public Quaternion playerLastRotation =Quaternion.Euler(0f,0f,0f);
	
	void Start()
	{
		player_State=(GamePlay)FindObjectOfType(typeof(GamePlay));
		ispartical=false;
	}
	void Update()
	{
		if(this.transform.eulerAngles.z < -40)
		{
			Debug.Log(this.transform.eulerAngles.z+" --");
		}
		if(this.transform.eulerAngles.z > 40)
		{
			// eulerAngles.z runs from 0 to 360, so a roll between 40 and 280 sets carDown, and
			// only the first time.
			if(this.transform.eulerAngles.z < 280 && !carDown)
			{
				Debug.Log(this.transform.eulerAngles.z+" ++");
				carDown=true;
			}
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		Debug.Log("collider enter");
		if (other.gameObject.CompareTag("pickup"))
		{      
			Destroy(other.gameObject);
			player_State.collectCoin();
			player_State.updateStatus();   
		}
		if (other.gameObject.CompareTag("checkpoint")) {
			Debug.Log(other.gameObject.name);

			playerLastPostion=other.gameObject.transform.position;
			playerLastRotation=other.gameObject.transform.rotation;
			Debug.Log(playerLastPostion);		
		}
		if (other.gameObject.CompareTag("water")) {
			player_State.levelFailed();
		}
	}
	
	void  OnCollisionEnter(Collision collision){

		if(collision.gameObject.tag=="collision" && GamePlay.GameStart)
		{   
			Debug.Log("collision");
			foreach(ContactPoint contact in collision.contacts){				
				// The flag limits each collision call to one effect, however many contact points
				// it reports.
				if(!ispartical){	
					particalobject =  Instantiate(partical_prefab,contact.point,Quaternion.identity) as GameObject;
					killSelf (2.0f);
					ispartical=true;
				}
				
			}
			Handheld.Vibrate();
			StartCoroutine(player_State.collisioneffect());
			ispartical=false;
			
		}
		if(collision.gameObject.tag=="ground" && !GamePlay.GameStart)
		{	
			return;			
		}
		
	}
	public void killSelf(float timeKill){
		
		StartCoroutine(killNow(timeKill));
	}
	public IEnumerator killNow(float timeKill){
		// The effect is captured before waiting, so a later collision that replaces particalobject
		// does not change which object gets destroyed.
		GameObject effect=particalobject;
		yield return new WaitForSeconds(timeKill);
		Destroy (effect);
		yield return new WaitForSeconds (0.5f);
	}	
	
}
