using UnityEngine;

/// <summary>
/// Counts game time while status is true. seconds is the whole seconds counted, shown on this
/// object's TextMesh.
/// </summary>
public class timer : MonoBehaviour {
	public bool status;
	public int seconds;
	float counted;

	void Update () {
		if (status) {
			counted += Time.deltaTime;
			// The small margin keeps fifty 0.02 s frames from summing to just under a second.
			seconds = (int)(counted + 0.001f);
		}
		GetComponent<TextMesh>().text = seconds.ToString();
	}
}
