/*
 * Shows rescued and total counts on this object's TextMesh every frame. When the two are equal, it
 * reveals the finish zone and its blip and turns the pointer toward the finish.
 */
using UnityEngine;

public class RescueCount : MonoBehaviour {
	public int TotalRescueCount;
	public int ResuedPeople;
	public GameObject finishZone;
    public GameObject finizoneBlip;
	public Rescuer_Look look;
	// Use this for initialization
	void Update () {
		gameObject.GetComponent<TextMesh>().text = ResuedPeople+"/"+TotalRescueCount+"";

		if (ResuedPeople == TotalRescueCount) {
				finishZone.SetActive (true);
				finizoneBlip.SetActive (true);
				look.look = false;
		}

	} 
	
}
