using UnityEngine;
using System.Linq;

/// <summary>
/// Shows one sprite of an NGUI atlas on a 3-D quad: the quad's material holds the atlas texture,
/// and its texture offset and scale are set to the sprite's rectangle.
/// </summary>
public class QuadTexture4Ngui : MonoBehaviour
{
    public UIAtlas atlas;

    public string spriteName;

    private string curSpriteName;

    void Update()
    {
        if (spriteName == curSpriteName)
        {
            return;
        }
        curSpriteName = spriteName;
        showSprite();
    }

    void showSprite()
    {
        if (atlas == null)
        {
            return;
        }
        UISpriteData sprite = atlas.spriteList.Where(item => item.name == curSpriteName).FirstOrDefault();
        Material material = GetComponent<Renderer>().material;
        Texture texture = material.mainTexture;
        // Sprites without a place on a texture leave the quad as it is.
        if (sprite == null || texture == null)
        {
            return;
        }
        // Atlas rows count from the top, texture offsets from the bottom.
        material.mainTextureScale = new Vector2((float)sprite.width / texture.width, (float)sprite.height / texture.height);
        material.mainTextureOffset = new Vector2((float)sprite.x / texture.width, 1f - (float)(sprite.y + sprite.height) / texture.height);
    }
}
