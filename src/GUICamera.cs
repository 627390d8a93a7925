using UnityEngine;

/// <summary>
/// The camera that renders the menus; taps are turned into the GUI object under the finger.
/// </summary>
public class GUICamera : MonoBehaviour
{
    public static GUICamera Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The object whose collider the ray through the screen point hits first, or null.
    /// </summary>
    public GameObject GetTouchedObject(Vector2 screenPosition)
    {
        RaycastHit hit;
        if (Physics.Raycast(camera.ScreenPointToRay(screenPosition), out hit, camera.farClipPlane))
        {
            return hit.collider.gameObject;
        }
        return null;
    }

    /// <summary>
    /// The world point at a fraction of the screen's width and height, at the camera's depth.
    /// </summary>
    public Vector3 GetScreenPosition(float pctScreenX, float pctScreenY)
    {
        return camera.ScreenToWorldPoint(new Vector3(pctScreenX * Screen.width, pctScreenY * Screen.height, 0f));
    }
}
