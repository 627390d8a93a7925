using UnityEngine;

/// <summary>
/// Base of the screens: taps are picked through the GUI camera, and a popup may be handed its
/// title and description.
/// </summary>
public class Menu : MonoBehaviour
{
    protected GameObject fingerSelection;

    public GameObject PickObject(Vector2 fingerPos)
    {
        return GUICamera.Instance.GetTouchedObject(fingerPos);
    }

    public virtual void SetPopupTitle(string title)
    {
    }

    public virtual void SetPopupDiscription(string description)
    {
    }
}
