/*
 * Plays a one-time light sequence at scene start. After one second lights[0] turns on, after
 * another lights[1], and after a third lights[2]; each step switches the other two lights to their
 * off materials.
 */
using UnityEngine;
using  System.Collections;

public class redLight : MonoBehaviour 
{
	public GameObject[] lights;
	public Material[] materialsOn;
	public Material[] materialsOff;
	// Use this for initialization
	void Start () 
	{
		StartCoroutine (startRedLight ());
	}

	/// <summary>
	/// Each array needs at least three entries, paired by index. The last step leaves lights[2] on,
	/// with no further change.
	/// </summary>
	IEnumerator startRedLight()
	{
		yield return new WaitForSeconds(1);
		lights [0].GetComponent<Renderer>().material=materialsOn[0];
		lights[1].GetComponent<Renderer>().material=materialsOff[1];
		lights [2].GetComponent<Renderer>().material=materialsOff[2];
		yield return new WaitForSeconds(1);
		lights [0].GetComponent<Renderer>().material=materialsOff[0];
		lights[1].GetComponent<Renderer>().material=materialsOn[1];
		lights [2].GetComponent<Renderer>().material=materialsOff[2];
		yield return new WaitForSeconds(1);
		lights [0].GetComponent<Renderer>().material=materialsOff[0];
		lights[1].GetComponent<Renderer>().material=materialsOff[1];
		lights [2].GetComponent<Renderer>().material=materialsOn[2];

	}
}
