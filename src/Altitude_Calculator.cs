/*
 * Measures altitude by casting a ray down from this object each frame and shows the hit distance
 * as coloured text. Below 1 unit it treats the helicopter as landed: it zeroes the physics height
 * and hides two controller children. Over a collider tagged "Water Zone" at 10 to 20 units, it
 * points the follow camera at the officer, lowers the officer and starts a camera rotation. That
 * rotation only writes the "camera" and "camHeight" keys to PlayerPrefs for other code to read.
 */
using UnityEngine;

public class Altitude_Calculator : MonoBehaviour {

	public GameObject altitude;
	public RaycastHit hit;
	Vector3 fwd ;
    public GameObject anchorPoint;
    public GameObject officier;
    public GameObject controller;
    public GameObject physicsEngine;
    public bool cameraRotation=false;
    public float angle;
    SmoothFollow jsScript;
	// Use this for initialization
	void Start () {
        jsScript = GameObject.Find("heck").GetComponent<SmoothFollow>();
	}
	
	// Update is called once per frame
	void Update () {

        // Bit 10 is set and then inverted, so the ray hits every layer except layer 10.
        int layerMask = 1 << 10;
        layerMask = ~layerMask;
        

		// The local down axis is turned into world space, so the ray tilts with the object.
		Vector3 fwd = transform.TransformDirection (Vector3.down);

		if(Physics.Raycast(transform.position,fwd,out hit,Mathf.Infinity,layerMask)){

            // The "0.0" format keeps one decimal, so a distance of 12.34 shows as "12.3".
            altitude.GetComponent<TextMesh>().text = hit.distance.ToString("0.0");

            /*Stoping The helicopter*/
            if(hit.distance<1)
            {
                GameObject.Find("ParentHingeJoint").GetComponent<Helicopter_Physics>().height = 0.0f;
                controller.GetComponent<Controls>().refreshSprites();
                controller.transform.GetChild(1).gameObject.SetActive(false);
                controller.transform.GetChild(2).gameObject.SetActive(false);
            }else
            {
                controller.transform.GetChild(1).gameObject.SetActive(true);
                controller.transform.GetChild(2).gameObject.SetActive(true);
            }

		/*display the altitude color  */
			if(hit.distance>=10 && hit.distance<=20){
				altitude.GetComponent<TextMesh>().color = Color.green;
			}
			else if(hit.distance>20){
				altitude.GetComponent<TextMesh>().color = Color.blue;
			}
			else{
				altitude.GetComponent<TextMesh>().color = Color.red;
			}

			Debug.DrawLine(transform.position,hit.point,Color.red);

			// This runs every frame while the condition holds, so the officer sinks at 1.5 units
			// per second whatever the frame rate.
			if(hit.collider.gameObject.tag == "Water Zone"  &&  hit.distance>=10 && hit.distance<=20){

                jsScript.target = officier.transform;
                jsScript.ready = false;
                cameraRotation=true;
                physicsEngine.GetComponent<Helicopter_Physics>().functionBrakes(false);
                anchorPoint.SetActive(true);
                officier.GetComponent<Animation>().Stop();
                controller.SetActive(false);
                officier.transform.Translate(Vector3.down * Time.deltaTime*1.5f);
                
			}
		}
        // Nothing in this class sets the flag back, so the rotation keeps going after the
        // helicopter leaves the zone.
        if (cameraRotation)
        {

          // The field is raised before the call, so it gains 0.5 each frame, which is 30 degrees
          // per second at 60 fps.
          rotateCamera(angle += 0.5f);
            
        }

	}
    public void rotateCamera(float angle)
    {

        PlayerPrefs.SetFloat("camera",angle);
        PlayerPrefs.SetFloat("camHeight", 5.1f);
       

    }



}
