using UnityEngine;

/// <summary>
/// Developer frame rate display, toggled from the dev panel: the FPSTracker's average and lowest
/// frame rate since the display was turned on.
/// </summary>
public class HUDFPS : MonoBehaviour
{
    public exSpriteFont fpsText;

    private bool showing;

    void Update()
    {
        if (!showing)
        {
            return;
        }
        FPSTracker tracker = FPSTracker.Instance;
        // The tracker reports -1 until its first one-second sample.
        fpsText.text = tracker.GetLowFPS() < 0
            ? "FPS --"
            : "FPS " + tracker.GetAverageFPS().ToString("0.0") + " (low " + tracker.GetLowFPS() + ")";
    }

    public void ShowFps()
    {
        showing = !showing;
        if (showing)
        {
            FPSTracker.Instance.ResetFPSTracker();
        }
        else
        {
            fpsText.text = string.Empty;
        }
    }
}
