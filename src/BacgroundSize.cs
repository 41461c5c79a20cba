using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Stretches the sprite to exactly fill the main orthographic camera's view, scaling width and
/// height independently.
/// </summary>
public class BacgroundSize : MonoBehaviour
{

    public int standartX;
    public int standartY;
    // Use this for initialization
    void Start()
    {
        SpriteRenderer mySprite = GetComponent<SpriteRenderer>();
        // Without a SpriteRenderer the scale is left unchanged.
        if (mySprite == null) return;

        transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        float spriteWidth = mySprite.sprite.bounds.size.x;
        float spriteHeight = mySprite.sprite.bounds.size.y;

        //Get the target height and find the scales to change it in both directions
        float targetHeight = Camera.main.orthographicSize * 2f;
        // For example, orthographicSize 5 gives height 10, and at 1080x1920 the width is 10 / 1920
        // * 1080 = 5.625 units.
        float targetWidth = targetHeight / Screen.height * Screen.width;
        transform.localScale = new Vector2(targetWidth / spriteWidth, targetHeight / spriteHeight);
    }

    void Update()
    {

    }
}
