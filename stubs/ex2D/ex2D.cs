// Stand-in for the ex2D sprite library (not the library itself): plain state holders for sprite
// fonts, sprites and atlases; nothing is drawn.
using System;
using UnityEngine;

public class exSpriteFont : MonoBehaviour
{
    public string text = string.Empty;
    public Color topColor = Color.white;
    public Color botColor = Color.white;
}

[RequireComponent(typeof(Renderer))]
public class exSprite : MonoBehaviour
{
    public exAtlas atlas;
    public int index = -1;

    /// <summary>Shows element index of atlas; useTextureOffset only matters for drawing.</summary>
    public void SetSprite(exAtlas atlas, int index, bool useTextureOffset = true)
    {
        this.atlas = atlas;
        this.index = index;
    }
}

public class exAtlas : UnityEngine.Object
{
    public string[] elementNames = new string[0];

    /// <summary>The element's index, or -1 when the atlas has no element of that name.</summary>
    public int GetIndexByName(string name)
    {
        return Array.IndexOf(elementNames, name);
    }
}
