/*
 * Holds the per-car arrow offsets and the spawn-point index path that GamePlay reads when building
 * a level.
 */
using UnityEngine;

public class TrollyManagement : MonoBehaviour 
{
	public Vector3[][] arrowDistance=new Vector3[][]{
													new Vector3[]{new Vector3 (0.0f,2.0f,1.0f)},new Vector3[]{new Vector3 (0.0f,2.0f,1.0f)},new Vector3[]{new Vector3 (0.0f,2.0f,1.0f)}};	

	public int[][] levelPath=new int[][]{new int[]{0,1}};
}
