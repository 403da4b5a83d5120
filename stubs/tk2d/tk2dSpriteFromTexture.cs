// Stand-in for tk2d's tk2dSpriteFromTexture: a sprite built from a whole texture.
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class tk2dSpriteFromTexture : MonoBehaviour
{
    public Texture2D texture;

    // Rebuilds the sprite from texture; without a texture there is nothing to draw.
    public void ForceBuild()
    {
        renderer.enabled = texture != null;
    }
}
