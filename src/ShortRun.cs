using UnityEngine;

/// <summary>
/// One short-run spot: where the run starts, and how its button shows in the short-run picker.
/// </summary>
public class ShortRun : MonoBehaviour
{
    public Material menuButtonMaterial;
    public string menuButtonTitle;
}
