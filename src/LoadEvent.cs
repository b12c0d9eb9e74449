/*
 * Runs AddsHandler setup on Awake; load switches to the Main Menu scene.
 */
using UnityEngine;
using AddsHandlerReference;

public class LoadEvent : MonoBehaviour {


	// Use this for initialization
	void Awake () {
        AddsHandler.SetSplashPreferences();
        AddsHandler.ScreenNeverSleep();

        AddsHandler.ChacheChartBoost();
	}

	public void load(){
		Application.LoadLevel ("Main Menu");
	}
}
