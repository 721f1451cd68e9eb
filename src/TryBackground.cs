using UnityEngine;

/// This class offers a small background movement along the Y Axis
public class TryBackground : MonoBehaviour
{
    public float scrollSpeed;

    public Vector2 savedOffset;

    public virtual void Start()
    {
        savedOffset = GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex");
        ResizeSpriteToScreen();
    }

    public virtual void Update()
    {
        // Repeat keeps the offset in [0, 1), one full cycle every 40 seconds.
        float offset = Mathf.Repeat(Time.time * 0.05f / 2, 1);
        Vector2 yOffset = new Vector2(savedOffset.x, offset);
        // Writes to the shared material, so every object using it scrolls together.
        GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", yOffset);
    }

    public virtual void OnDisable()
    {
        // Restores the shared offset, since shared material changes otherwise persist in the
        // asset.
        GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", savedOffset);
    }

    /// We use this method to allow the scale of the sprite to vary in order to
    /// keep a responsive background for any kind of screen
    public virtual void ResizeSpriteToScreen()
    {
        var spriteRenderer = GetComponent<SpriteRenderer>();
        if (spriteRenderer == null) return;

        // Resets the scale first so sprite bounds are read at unit scale.
        transform.localScale = new Vector3(1, 1, 1);

        float width = spriteRenderer.sprite.bounds.size.x;
        float height = spriteRenderer.sprite.bounds.size.y;

        float worldScreenHeight = (Camera.main.orthographicSize * 2f);
        float worldScreenWidth = (worldScreenHeight / Screen.height) * Screen.width;

        // Stretches each axis separately, so the sprite's aspect ratio is not kept.
        transform.localScale =
            new Vector3((worldScreenWidth / width), ((worldScreenHeight / height)), 1);
    }
}
