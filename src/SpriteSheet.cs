using UnityEngine;

/// <summary>
/// Shows one cell of a sheet of equal cells by moving the material's texture offset. Cell (0, 0)
/// is the top left.
/// </summary>
public class SpriteSheet : MonoBehaviour
{
    public int columns = 1;
    public int rows = 1;

    public void SetSpriteXY(int x, int y)
    {
        renderer.material.mainTextureOffset = new Vector2((float)x / columns, 1f - (float)(y + 1) / rows);
    }
}
