using UnityEngine;

/// <summary>
/// A map marker: each frame it sits on its parent map at the target's ground position (x, z) times
/// the map's scale.
/// </summary>
public class Blip : MonoBehaviour {
	public Transform target;

	void Update () {
		Vector3 scale = transform.parent.localScale;
		transform.localPosition = new Vector3(target.position.x * scale.x, target.position.z * scale.y, transform.localPosition.z);
	}
}
