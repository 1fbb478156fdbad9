using UnityEngine;

public class coin_rotate : MonoBehaviour {

	public float force;
	
	// Update is called once per frame
	void Update ()
    {
		// 30 times 5 gives 150 degrees per second around local y, independent of frame rate.
		transform.Rotate((new Vector3(0f,30f,0f))* Time.deltaTime*5);
	}
}
