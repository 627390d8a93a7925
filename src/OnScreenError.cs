using UnityEngine;

/// <summary>
/// Shows a message for a few seconds on the exSpriteFont of its own object.
/// </summary>
public class OnScreenError : MonoBehaviour
{
    public static OnScreenError Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// A new text replaces the shown one and restarts the timer.
    /// </summary>
    public void DisplayText(string text, float seconds)
    {
        GetComponent<exSpriteFont>().text = text;
        CancelInvoke("ClearText");
        Invoke("ClearText", seconds);
    }

    private void ClearText()
    {
        GetComponent<exSpriteFont>().text = string.Empty;
    }
}
