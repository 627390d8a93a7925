using UnityEngine;

/// <summary>
/// Game time stops while paused. Time.timeScale is left alone, so the menus' timers keep running.
/// </summary>
public class TimeManager : MonoBehaviour
{
    public static TimeManager Instance;

    private bool isPaused;

    void Awake()
    {
        Instance = this;
    }

    public void SetPaused(bool paused)
    {
        isPaused = paused;
    }

    public float DeltaGameTime()
    {
        return isPaused ? 0f : Time.deltaTime;
    }
}
