// SKELETON
using UnityEngine;

public class exSpriteFont : MonoBehaviour
{
    public string text = string.Empty;
    public Color topColor = Color.white;
    public Color botColor = Color.white;
}

public class exSprite : MonoBehaviour
{
    public exAtlas atlas;
    public int index = -1;
    public void SetSprite(exAtlas atlas, int index, bool useTextureOffset = true) { throw new System.NotImplementedException(); }
}

public class exAtlas : Object
{
    public string[] elementNames = new string[0];
    public int GetIndexByName(string name) { throw new System.NotImplementedException(); }
}
