/*
 * On every physics step, reads horizontal and vertical input from the Touchcontrols component on
 * mwogController. While physicsEnables is true, it eases three speeds toward targets with
 * Mathf.Lerp and applies them in local space: forward along z, yaw plus sideways drift from
 * horizontal input, and vertical motion from height, which Controls sets to 1, -1 or 0.
 * functionBrakes switches physicsEnables. While it is false, nothing moves and only upDown decays.
 */
using UnityEngine;

public class Helicopter_Physics : MonoBehaviour
{
    public float horizontals;
    public float vertical;
    public float up, down;
    public float upDown;
    public float forward;
    public float leftRight;
    public float bending;
    public float sides;
    public float height;
    public GameObject mwogController;
    public bool tStart;
    public bool physicsEnables = true;
    void Awake()
    {
        // Both saved values are reset to zero every time this component wakes.
        PlayerPrefs.SetInt("Earning", 0);
        PlayerPrefs.SetInt("Time", 0);
    }
    void Start()
    {

    }

    void FixedUpdate()
    {
        horizontals = mwogController.GetComponent<Touchcontrols>().Horizontal();
        vertical = mwogController.GetComponent<Touchcontrols>().Vertical();
        if (physicsEnables)
        {
            if (vertical > 0)
            {
                // In FixedUpdate, Time.deltaTime is the fixed step. With the default of 0.02 s, t
                // is 0.0018, so from rest forward becomes 0.00108 after one step. Release uses
                // 0.9, which decays ten times faster.
                forward = Mathf.Lerp(forward, 0.6f, 0.09f * Time.deltaTime);
                // Translation is per physics step and is not scaled by time.
                transform.Translate(0, 0, forward);
            }
            if (vertical < 0)
            {
                forward = Mathf.Lerp(forward, -0.6f, 0.09f * Time.deltaTime);
                transform.Translate(0, 0, forward);
            }
            if (vertical == 0)
            {
                forward = Mathf.Lerp(forward, 0, 0.9f * Time.deltaTime);
                transform.Translate(0, 0, forward);
            }

            // tStart is set only here and is never cleared by this class.
            if (horizontals > 0)
            {
                tStart = true;
                // Yaw eases with t 0.5·dt, ten times faster than the sideways drift's 0.05·dt.
                leftRight = Mathf.Lerp(leftRight, 0.6f, 0.5f * Time.deltaTime);
                sides = Mathf.Lerp(sides, 0.6f, 0.05f * Time.deltaTime);
                transform.Rotate(0, leftRight, 0);
                transform.Translate(sides, 0, 0);
            }
            if (horizontals < 0)
            {
                leftRight = Mathf.Lerp(leftRight, -0.6f, 0.5f * Time.deltaTime);
                sides = Mathf.Lerp(sides, -0.6f, 0.05f * Time.deltaTime);
                transform.Rotate(0, leftRight, 0);
                transform.Translate(sides, 0, 0);
            }
            if (horizontals == 0)
            {
                leftRight = Mathf.Lerp(leftRight, 0, 0.9f * Time.deltaTime);
                sides = Mathf.Lerp(sides, 0, 0.9f * Time.deltaTime);
                transform.Rotate(0, leftRight, 0);
                transform.Translate(sides, 0, 0);
            }

            if (height > 0)                                                                                //up
            {
                upDown = Mathf.Lerp(upDown, 0.5f, 0.09f * Time.deltaTime);
                // Climbing makes the body kinematic, so forces such as gravity stop acting on it.
                // This class never sets it back.
                rigidbody.isKinematic = true;
            }
            else if (height < 0)                                                                         //down
            {
                upDown = Mathf.Lerp(upDown, -0.5f, 0.09f * Time.deltaTime);
            }
            else                                                                                         // released
            {
                upDown = Mathf.Lerp(upDown, 0f, 0.9f * Time.deltaTime);
            }
            // Applied on every enabled step, so after release the helicopter keeps drifting until
            // upDown has eased toward 0.
            transform.Translate(0, upDown, 0);
        }
        else
        {
            // While disabled, upDown decays but is not applied, and forward, leftRight and sides
            // keep their values until re-enabled.
            upDown = Mathf.Lerp(upDown, 0f, 1f * Time.deltaTime);
        }


    }

    public void functionBrakes(bool factor)
    {
        physicsEnables = factor;
    }
}
