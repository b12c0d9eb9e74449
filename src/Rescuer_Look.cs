/*
 * While look is true, it aims this object at peoples[i] and points the blip there. When
 * RescueCount turns look off, it aims at targetZone and hides the blip.
 */
using UnityEngine;

public class Rescuer_Look : MonoBehaviour {
		public GameObject[] peoples;
		public GameObject targetZone;
		public int i;
		public int total = 1;
		public Blip blp;
		public bool look = true;
		public GameObject blpObj;
	// Use this for initialization
	void Update () {
				if (look) {
						
						gameObject.transform.LookAt (peoples[i].transform.position);
						blp.target = peoples[i].transform ;
						blpObj.SetActive (true);
				}else{
					
						gameObject.transform.LookAt(targetZone.transform.position);
						blpObj.SetActive (false);
				}
	}

}
