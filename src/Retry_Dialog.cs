/*
 * Runs a retry dialog that freezes time and hides the pause button when it wakes. Each frame it
 * raycasts the mouse into its parent camera's view. Clicking "Yes" moves the helicopter to the
 * nearest stored location, zeroes its inputs, spends one global and one local retry and resumes
 * play. Clicking "No" resumes and raises the static notification event. Both paths clear that
 * event and hide the dialog.
 */
using UnityEngine;

public class Retry_Dialog : MonoBehaviour {

	private Camera cam;
	private GameObject parentHingeJoint;
	private Helicopter_Physics physics;
	private Ray ray;
	private RaycastHit hit;
    private GameObject pauseButton;
    public Vector3[] locations;
    public delegate void BroadCast();
    /// <summary>
    /// The event is static, so its handlers stay across dialog instances until they are set to
    /// null.
    /// </summary>
    public static event BroadCast notification;

    void Awake()
    {
        Time.timeScale = 0;
        cam = transform.parent.camera;
        parentHingeJoint = GameObject.Find("ParentHingeJoint");
        physics = parentHingeJoint.GetComponent<Helicopter_Physics>();
        pauseButton = GameObject.Find("Pause Button");
        pauseButton.SetActive(false);
        
    }


	void Update () {

		ray = cam.ScreenPointToRay(Input.mousePosition);

		if(Physics.Raycast(ray,out hit)){

			if(Input.GetMouseButtonDown(0)){

				if(hit.collider.gameObject.name=="Yes"){
					
						AdMediator.showVideo();
					
					parentHingeJoint.transform.position=nearestLocation();
					resetPhysics();
					
					pauseButton.SetActive(true);//forPausebutton

					// The defaults are 3 and 1, so a first retry stores 2 and 0.
					PlayerPrefs.SetInt("GlobalRetry",PlayerPrefs.GetInt("GlobalRetry",3)-1);
					PlayerPrefs.SetInt("LocalRetry",PlayerPrefs.GetInt("LocalRetry",1)-1);

					Time.timeScale =1;
					AddsHandlerReference.AddsHandler.SaveMeAdds ();
					// The dialog is done with its crash script, so a later dialog won't call it.
					notification = null;
					gameObject.SetActive(false);
				}

				if(hit.collider.gameObject.name=="No"){
					Time.timeScale = 1;
					
					notification();
					notification = null;
					gameObject.SetActive(false);
				}
			}
		}
	}
	void resetPhysics () {
		physics.forward=0;
		physics.leftRight=0;
		physics.sides=0;
		physics.upDown=0;
	}
    /// <summary>
    /// locations must hold at least one point, because index 0 seeds the search. The strict &lt;
    /// keeps the earlier entry when two are equally close.
    /// </summary>
    Vector3 nearestLocation()
    {
        Vector3 temp = locations[0];
        float distance = Vector3.Distance(parentHingeJoint.transform.localPosition, locations[0]);

        for(int i=1;i<locations.Length;i++)
        {
            float current = Vector3.Distance(parentHingeJoint.transform.localPosition,locations[i]);
            if(current<distance)
            {
                temp = locations[i];
                distance = current;
            }
        }

        return temp;
    }
   
}
