/*
 * Each frame casts a ray from this object's camera through every touch point and turns hits on
 * colliders named "up", "down" and "boundries" into a vertical command on the Helicopter_Physics
 * component of ParentHingeJoint. Pressing a button sets height to 1 or -1 and dims that button's
 * sprite. Lifting the finger over the same button sets height back to 0 and restores the sprite.
 * Dragging onto "boundries" clears height and restores both sprites. altitudeReset and
 * refreshSprites restore only the sprites and leave height unchanged.
 */
using UnityEngine;

public class Controls : MonoBehaviour
{

    public  static bool enable = true;
    public  Ray ray;
    /// <summary>
    /// Holds the result of the latest raycast and is overwritten for each touch.
    /// </summary>
    RaycastHit hit ;
    public  GameObject ParentHingeJoint;
    public GameObject up;
    public GameObject down;
    Touch t;

    void Start ()
    {
    }
    void Update()
    {
        // Touches are handled one after another in the same frame, so with several fingers down
        // the last touch that writes height decides its value.
        for (int ct = 0; ct < Input.touchCount; ct++)
        {
            t = Input.GetTouch(ct);
            ray = camera.ScreenPointToRay(t.position);
            // A touch whose ray hits nothing is ignored in every phase, so lifting a finger over
            // empty space leaves height as it was.
            if (Physics.Raycast(ray, out hit))
            {
                if (t.phase == TouchPhase.Began)
                {
                    // Buttons are matched by the collider's GameObject name, so renaming those
                    // objects in the scene silently disables them.
                    if (hit.collider.name == "up")
                    {
                        ParentHingeJoint.GetComponent<Helicopter_Physics>().height = 1;
                        // Only alpha changes and RGB is copied from the current color; alpha 0.30
                        // marks the button as held.
                        up.GetComponent<SpriteRenderer>().color = new Color(up.GetComponent<SpriteRenderer>().color.r, up.GetComponent<SpriteRenderer>().color.g, up.GetComponent<SpriteRenderer>().color.b, 0.30f);
                    }
                    if (hit.collider.name == "down")
                    {
                        ParentHingeJoint.GetComponent<Helicopter_Physics>().height = -1;
                        down.GetComponent<SpriteRenderer>().color = new Color(down.GetComponent<SpriteRenderer>().color.r, down.GetComponent<SpriteRenderer>().color.g, down.GetComponent<SpriteRenderer>().color.b, 0.30f);
                        print("I am called");
                    }
                }
                if (t.phase == TouchPhase.Moved)
                {
                    // The collider name is matched exactly as spelled here. A drag that reaches it
                    // releases both directions at once.
                    if (hit.collider.name == "boundries")
                    {
                        ParentHingeJoint.GetComponent<Helicopter_Physics>().height = 0;
                        up.GetComponent<SpriteRenderer>().color = new Color(up.GetComponent<SpriteRenderer>().color.r, up.GetComponent<SpriteRenderer>().color.g, up.GetComponent<SpriteRenderer>().color.b, 1);
                        ParentHingeJoint.GetComponent<Helicopter_Physics>().height = 0;
                        down.GetComponent<SpriteRenderer>().color = new Color(down.GetComponent<SpriteRenderer>().color.r, down.GetComponent<SpriteRenderer>().color.g, down.GetComponent<SpriteRenderer>().color.b, 1);
                    }
                }
                // The ray uses the touch's final position, so a release only counts when it lands
                // on the same button.
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
                {
                    if (hit.collider.name == "up")
                    {
                        ParentHingeJoint.GetComponent<Helicopter_Physics>().height = 0;
                        up.GetComponent<SpriteRenderer>().color = new Color(up.GetComponent<SpriteRenderer>().color.r, up.GetComponent<SpriteRenderer>().color.g, up.GetComponent<SpriteRenderer>().color.b, 1);
                    }
                    if (hit.collider.name == "down")
                    {
                        ParentHingeJoint.GetComponent<Helicopter_Physics>().height = 0;
                        down.GetComponent<SpriteRenderer>().color = new Color(down.GetComponent<SpriteRenderer>().color.r, down.GetComponent<SpriteRenderer>().color.g, down.GetComponent<SpriteRenderer>().color.b, 1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets both button sprites back to full alpha.
    /// </summary>
    public void altitudeReset()
    {
        up.GetComponent<SpriteRenderer>().color = new Color(up.GetComponent<SpriteRenderer>().color.r, up.GetComponent<SpriteRenderer>().color.g, up.GetComponent<SpriteRenderer>().color.b, 1);
        down.GetComponent<SpriteRenderer>().color = new Color(down.GetComponent<SpriteRenderer>().color.r, down.GetComponent<SpriteRenderer>().color.g, down.GetComponent<SpriteRenderer>().color.b, 1);
    }

    
    /// <summary>
    /// Same effect as altitudeReset.
    /// </summary>
    public void refreshSprites()
    {
        up.GetComponent<SpriteRenderer>().color = new Color(up.GetComponent<SpriteRenderer>().color.r, up.GetComponent<SpriteRenderer>().color.g, up.GetComponent<SpriteRenderer>().color.b, 1);
        down.GetComponent<SpriteRenderer>().color = new Color(down.GetComponent<SpriteRenderer>().color.r, down.GetComponent<SpriteRenderer>().color.g, down.GetComponent<SpriteRenderer>().color.b, 1);
    }
}
