using UnityEngine;

/// <summary>
/// Eases the camera toward the point behind its target, turned by PlayerPrefs "camera" degrees around
/// it from the target's heading and raised by PlayerPrefs "camHeight", and looks at the target.
/// ready turns true the first time the camera arrives there (the intro); it is never set false here.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public bool ready;
    const float distance = 10.0f;
    const float damping = 3.0f;
    bool arrived;

    void LateUpdate()
    {
        Vector3 behind = Quaternion.Euler(0, PlayerPrefs.GetFloat("camera"), 0) * new Vector3(0, 0, -distance);
        Vector3 wanted = target.position + target.TransformDirection(behind) + new Vector3(0, PlayerPrefs.GetFloat("camHeight"), 0);
        transform.position += (wanted - transform.position) * Mathf.Clamp(damping * Time.deltaTime, 0, 1);
        transform.LookAt(target.position);

        if (!arrived && Vector3.Distance(transform.position, wanted) < 0.5f)
        {
            arrived = true;
            ready = true;
        }
    }
}
