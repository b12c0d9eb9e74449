/*
 * Each frame, stretches this object's sprite so it exactly fills the view of the orthographic
 * camera on its parent. Awake caches both and sizes the sprite once.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class Resoluter : MonoBehaviour {
    SpriteRenderer renderer;
    Camera parentCamera;

    void Awake()
    {
        renderer = GetComponent<SpriteRenderer>();
        parentCamera = transform.parent.camera;
        resizer();
    }

    void Update () {
	
        resizer();
    }

    public void resizer()
    {
        transform.localScale = Vector3.one;

        float spriteWidth = renderer.sprite.bounds.size.x;
        float spriteHeight = renderer.sprite.bounds.size.y;

        float ortoSize = parentCamera.orthographicSize * 2.0f;
        // Example: orthographicSize 5 on a 1920×1080 screen gives a view 10 units high and about
        // 17.78 wide.
        float screenWidth = (ortoSize / Screen.height) * Screen.width;

        spriteHeight = ortoSize / spriteHeight;
        // A sprite 2×1 units in that view scales to about 8.89 by 10.
        spriteWidth = screenWidth / spriteWidth;

        transform.localScale = new Vector3(spriteWidth, spriteHeight, 1);
    }

}
