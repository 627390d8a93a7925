using UnityEngine;

/// <summary>
/// Sways the camera from side to side.
/// </summary>
public class BobCam : MonoBehaviour 
{
    /// <summary>
    /// The start position
    /// </summary>
    private Vector3 startPosition = new Vector3();

    /// <summary>
    /// Used for the initial settup
    /// </summary>
    void Start()
    {
        // Caches the start position so the sway stays centred on it instead of drifting.
        startPosition = transform.position;
    }

    /// <summary>
    /// Offsets the camera sideways from its start position along a sine wave.
    /// </summary>
    void Update()
    {
        // Uses real time, so the sway ignores time scale and pauses; offset is within ±1 unit on
        // x.
        transform.position = startPosition + (Vector3.right * Mathf.Sin(Time.realtimeSinceStartup));
    }
}
