/*
 * Cycles through camera presets whenever a touch begins on a collider named "vcam". Each step
 * writes an angle and a height to PlayerPrefs for the camera code to read.
 */
using UnityEngine;

public class Parameters_touch : MonoBehaviour {

	public Camera camera;
	public GameObject viewCamera;
	RaycastHit hit;
	Ray ray;
	/// <summary>
	/// This selects the next preset: 0 gives 0°, 1 gives 90°, 2 gives 180° and 3 gives 270°, all at
	/// height 11.1, and 4 gives a top view at 50 and wraps back to 0.
	/// </summary>
	public int count;

	// Use this for initialization
	void Start () {
		// These reset both keys, so each scene starts at angle 0 and height 11.1.
		count = 0;
		PlayerPrefs.SetFloat ("camera",0.0f);
		PlayerPrefs.SetFloat ("camHeight",11.1f);
	}
	
	// Update is called once per frame
	void Update () {

		// Every touch is tested, so two taps that begin in the same frame advance two presets.
		for(int i=0;i<Input.touchCount;i++){
			Touch myTouch = Input.GetTouch(i);	

			ray = camera.ScreenPointToRay(myTouch.position);

			if(Physics.Raycast(ray,out hit) ){

				if(myTouch.phase ==TouchPhase.Began &&(hit.collider.name=="vcam")){

					if(count==0){
						
						PlayerPrefs.SetFloat ("camera",0.0f);
						PlayerPrefs.SetFloat ("camHeight",11.1f);
						count++;
					}

					else if(count==1){
	
						PlayerPrefs.SetFloat ("camera",90.0f);
						PlayerPrefs.SetFloat ("camHeight",11.1f);
						count++;
					}

					else if(count==2){
						
						PlayerPrefs.SetFloat ("camera",180.0f);
						PlayerPrefs.SetFloat ("camHeight",11.1f);
						count++;
					}

					else if(count==3){
	
						PlayerPrefs.SetFloat ("camera",270.0f);
						PlayerPrefs.SetFloat ("camHeight",11.1f);
						count++;
					}
					else if(count==4){

						
						PlayerPrefs.SetFloat ("camera",0.0f);
						PlayerPrefs.SetFloat ("camHeight",50.0f);
						count = 0;
					}
				}
			}
		}
	}
}
