/*
 * Fans out the child objects once: child i gets the parent's yaw plus 30·i degrees, e.g. 90 for
 * child 3.
 */
using UnityEngine;

public class CoinManeger : MonoBehaviour {
    void Start () {
        for(int i=0;i<transform.childCount;i++)
        {
            transform.GetChild(i).transform.eulerAngles=new Vector3(transform.eulerAngles.x,transform.eulerAngles.y+30*i,transform.eulerAngles.z);
        }
	  }
}
