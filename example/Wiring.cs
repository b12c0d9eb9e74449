// What the scenes wire up and the source leaves to the engine: buttons and the splash animation's
// end event.
using System;
using UnityEngine;

// A touch that begins on this button's collider calls the button's method.
public class Tap : MonoBehaviour
{
    public Camera cam;
    public Action click;

    void Update()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch t = Input.GetTouch(i);
            RaycastHit hit;
            if (t.phase == TouchPhase.Began && Physics.Raycast(cam.ScreenPointToRay(t.position), out hit) && hit.collider.gameObject == gameObject)
                click();
        }
    }
}

// Calls its method once, when the animation has played for its length.
public class AnimationEnd : MonoBehaviour
{
    public float length;
    public Action call;
    float played;

    void Update()
    {
        played += Time.deltaTime;
        if (call != null && played >= length - 0.001f)
        {
            call();
            call = null;
        }
    }
}
