/*
 * When a Player enters this trigger and retries remain, the crash is deferred to Retry_Dialog and
 * a retry camera is spawned; otherwise the crash sound plays, time and reason are stored, and Game
 * Over loads.
 */
using UnityEngine;
using System.Collections;

public class TerrainCrash : MonoBehaviour {

	public timer tm;
	public AudioClip clip;	

	void OnTriggerEnter(Collider other)
	{

		if(other.gameObject.tag == "Player"){

			// When the keys are unset, this check uses three global retries and one local retry.
			if(PlayerPrefs.GetInt("GlobalRetry",3) > 0 && PlayerPrefs.GetInt("LocalRetry",1) > 0){
				Retry_Dialog.notification += new Retry_Dialog.BroadCast(Action);
				Instantiate(Resources.Load("Retry-Camera"),new Vector3(0,-1000,0),Quaternion.identity);
			}
			else
			{
				Action();
			}
		}
	}//trigger

	public void Action()
	{
		StartCoroutine("playClip");
	}

	IEnumerator playClip()
	{
		GameObject.FindGameObjectWithTag("Heli").GetComponent<AudioSource>().Stop();
		GameObject.FindGameObjectWithTag("Heli").GetComponent<AudioSource>().PlayOneShot(clip);
		// The short wait gives the clip time to start before the scene changes.
		yield return new WaitForSeconds(0.2f);
		PlayerPrefs.SetInt("Time",tm.seconds);
		PlayerPrefs.SetString("GameOver","Crash");
		Application.LoadLevel("Game Over");
		StopCoroutine("playClip");
	}
}
