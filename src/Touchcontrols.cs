using UnityEngine;

/// <summary>
/// The on-screen joystick. A touch that begins on its collider drives it until that touch ends. The
/// axes are the touch's offset from the joystick's centre over its radius, clamped to -1..1, and 0
/// while no touch drives it.
/// </summary>
public class Touchcontrols : MonoBehaviour {
	int? finger;
	Vector3 offset;

	void Update () {
		for (int i = 0; i < Input.touchCount; i++) {
			Touch t = Input.GetTouch(i);
			// The parent object must carry the camera used for the ray, as for Music.
			Ray ray = transform.parent.camera.ScreenPointToRay(t.position);
			RaycastHit hit;
			if (t.phase == TouchPhase.Began && Physics.Raycast(ray, out hit) && hit.collider == collider) {
				finger = t.fingerId;
			}
			if (t.fingerId != finger) {
				continue;
			}
			if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) {
				finger = null;
				offset = Vector3.zero;
			} else {
				offset = (ray.origin - transform.position) * (2 / collider.size.x);
			}
		}
	}

	public float Horizontal () {
		return Mathf.Clamp(offset.x, -1, 1);
	}

	public float Vertical () {
		return Mathf.Clamp(offset.y, -1, 1);
	}
}
