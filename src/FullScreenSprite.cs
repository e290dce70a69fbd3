/*
 * Centres the sprite at the origin and scales it uniformly so it spans the main camera's view
 * along the view's longer side.
 */
using UnityEngine;

public class FullScreenSprite : MonoBehaviour
{
    void Awake()
    {
        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
        float worldScreenHeight = Camera.main.orthographicSize * 2;
        float worldScreenWidth = Camera.main.aspect * worldScreenHeight;
        Vector2 spriteSize = spriteRenderer.sprite.bounds.size;
        Vector2 scale = transform.localScale;

        if (worldScreenWidth >= worldScreenHeight)
        {
            // Example: orthographicSize 5 and aspect 16:9 give a 17.78 by 10 view, so a sprite 4
            // units wide is scaled by about 4.44.
            scale *= worldScreenWidth / spriteSize.x;
        }
        else
        {
            scale *= worldScreenHeight / spriteSize.y;
        }

        transform.position = Vector2.zero;
        transform.localScale = scale;
    }
}
