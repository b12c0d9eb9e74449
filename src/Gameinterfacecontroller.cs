using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shows or hides the HUD, runs the Level1 tutorial dialogs and opens or closes the pause dialog.
/// </summary>
public class Gameinterfacecontroller : MonoBehaviour {

	public GameObject joypad;
	public GameObject pausepad;
	public GameObject pauseDialog;
	public GameObject pauseButton;
	public GameObject map;
	public timer time;
    public int count;
    public SmoothFollow jsScript;
    public bool pauseDialogs = false;
    public GameObject  howTofly;
    public GameObject legends;
    public GameObject one;
    public GameObject adds;
    public bool addsins=false;


    //Add Vars
    static bool addFlag = true;
    bool once = true;
	// Use this for initialization
	void Awake () {
		// The HUD starts hidden until the camera intro reports ready.
		disableGameControls ();
       
    }

  
    void OnApplicationFocus(bool focusStatus)
    {

        AdMediator.showInterstitial();
    }

	
	// Update is called once per frame
	void Update () {

        //if startUp is Done and Pause dialog has been disabled whenever its active

            if (jsScript.ready && (pauseDialogs == false)) {

                //enable the ui of Level One
                if (Application.loadedLevelName == "Level1")
                {

                    //IF the how to play and look what your got the enable the ui
                    if (count > 1)
                    {
                        enableGameControls();
                    }
                    else
                    {

                        //if no one is been called the show how to fly
                        if (count == 0)
                        {
                            StartCoroutine("htf");
                        }

                     
                    }
                   

                }
                else //other leves then level1
                {
                    enableGameControls();
                }

          

            }
            else
            {
                //if the startup is still going and animations havent occured disabel it
               
                disableGameControls();
            }
	}

    /// <summary>
    /// /instruction Dialog One How to fly!
    /// </summary>
    IEnumerator htf()
    {
        howTofly.GetComponent<Animation>().CrossFade("bigDialogAnimations");
        // WaitForSeconds uses scaled time, so this wait stops while timeScale is 0 during a pause.
        yield return new WaitForSeconds(8);
        howTofly.SetActive(false);
        count++;
        StartCoroutine("lngds");
        StopCoroutine("htf");
    }
    /// <summary>
    /// /instruction Dialog One Legends
    /// </summary>
    IEnumerator lngds()
    {
        legends.GetComponent<Animation>().CrossFade("bigDialogAnimations");
        yield return new WaitForSeconds(8);
        legends.SetActive(false);
        StartCoroutine("delay");
        StopCoroutine("lngds");
    }
    /// <summary>
    ///  /instruction Dialog One delayed
    /// </summary>
    IEnumerator delay()
    {
        one.GetComponent<Animation>().CrossFade("dialogsAnimation");
        yield return new WaitForSeconds(2);
        count++;
        StopCoroutine("delay");
    }

	public void enableGameControls(){
		joypad.SetActive(true);
		pausepad.SetActive(true);
		map.SetActive (true);
		pauseButton.SetActive (true);
		time.status = true;
	}

	public void disableGameControls(){
		joypad.SetActive (false);
		pausepad.SetActive (false);
		map.SetActive (false);
		time.status = false;
        pauseButton.SetActive(false);
	}

	public void enableGameDialog(){
        AdMediator.showInterstitial();
     
       
        if (addsins == false)
        {
            
            // The prefab is loaded once, far below the scene. Later pauses only reactivate it.
            adds = Instantiate(Resources.Load("Inhouse"), new Vector3(0, -1000, 0), Quaternion.identity) as GameObject;
            addsins = true;
        }
        else
        {
            if (adds != null)
            {
                adds.SetActive(true);
            }
        }
        
        
        if (addFlag == true)
        {
           


            addFlag = false;
        }
        else
        {
            addFlag = true;
        }
        

        // Setting pauseDialogs keeps Update from re-enabling the controls. timeScale 0 freezes
        // physics and the tutorial waits.
        pauseDialogs = true;
		joypad.SetActive (false);
		pausepad.SetActive (false);
		pauseDialog.SetActive (true);
		pauseButton.SetActive (false);
		map.SetActive (false);
		Time.timeScale = 0;
	
	}
    
	public void disableGameDialog(){
        if (adds != null)
        {
            adds.SetActive(false);
        }
		
        pauseDialogs = false;
        joypad.SetActive(true);
        pausepad.SetActive(true);
		pauseButton.SetActive (true);
		pauseDialog.SetActive (false);
		map.SetActive (true);
		Time.timeScale = 1;
	}

	public void loadMainMenu(){
		// timeScale is not reset by loading a scene, so it is restored here first.
		Time.timeScale = 1;
		Application.LoadLevel ("Main Menu");
	}

	public void restartLevel(){
		Time.timeScale = 1;
		Application.LoadLevel (Application.loadedLevelName);
	}
}
