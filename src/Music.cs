/*
 * Toggles sound when its sprite is tapped, storing the choice in PlayerPrefs key Sound (1 means
 * on, the default). Awake applies the stored value, and Update flips it on each new touch that
 * hits the object named Sprites.
 */
using UnityEngine;

public class Music : MonoBehaviour {

	public  Sprite[] sprites;
	SpriteRenderer renderer;
    Camera cam;

	void Awake(){
		renderer = GetComponent<SpriteRenderer> ();
		// sprites[0] shows sound on and sprites[1] sound off, so two entries are needed.
		renderer.sprite = (PlayerPrefs.GetInt ("Sound", 1) == 1) ? sprites [0] : sprites [1];
		AudioListener.volume = (PlayerPrefs.GetInt ("Sound", 1) == 1) ? 1 : 0;
		AudioListener.pause = (PlayerPrefs.GetInt ("Sound", 1) == 1) ? false : true;
	}

	void Update() {
		
        print("I am called");

		int i = 0;
		//loops over every touch found
		while (i < Input.touchCount) {
			Touch t = Input.GetTouch(i);
			if (t.phase==TouchPhase.Began) { 
                // The ray comes from the parent's camera, so a parent with a camera is required.
                Ray ray = transform.parent.camera.ScreenPointToRay(t.position);
				
				RaycastHit hit;
				if(Physics.Raycast(ray,out hit )){   
					
					if(hit.collider.gameObject.name=="Sprites"){

						// A stored 1 becomes 0 and any other value becomes 1.
						PlayerPrefs.SetInt ("Sound", (PlayerPrefs.GetInt ("Sound", 1) == 1) ? 0 : 1);

						renderer.sprite = (PlayerPrefs.GetInt ("Sound", 1) == 1) ? sprites [0] : sprites [1];
						AudioListener.volume = (PlayerPrefs.GetInt ("Sound", 1) == 1) ? 1 : 0;
						AudioListener.pause = (PlayerPrefs.GetInt ("Sound", 1) == 1) ? false : true;
					}				
				}
			}
			i++;
		 }        	
       }		
}
