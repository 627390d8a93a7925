// Stand-in for the video recording service's plug-in (not the plug-in itself): keeps the recording
// and face-cam permission state the game reads; nothing is recorded.
using UnityEngine;

public static class Everyplay
{
    public delegate void FaceCamPermissionEventHandler(bool granted);
    public static event FaceCamPermissionEventHandler FaceCamRecordingPermission;

    /// <summary>The device's face-cam permission, and its answer to a request; the host may set both.</summary>
    public static bool faceCamPermissionGranted;
    public static bool grantFaceCamPermission = true;

    static bool recording, paused, hasRecording;

    public static bool IsSupported() { return true; }

    public static void StartRecording()
    {
        recording = true;
        paused = false;
        hasRecording = true;
    }

    public static void StopRecording()
    {
        recording = false;
        paused = false;
    }

    public static bool IsRecording() { return recording; }

    public static void PauseRecording() { paused = recording; }

    public static void ResumeRecording() { paused = false; }

    public static bool IsPaused() { return paused; }

    public static void PlayLastRecording()
    {
        if (hasRecording)
            Debug.Log("Video recording: playing the last recording");
    }

    public static bool FaceCamIsVideoRecordingSupported() { return true; }

    public static bool FaceCamIsRecordingPermissionGranted() { return faceCamPermissionGranted; }

    /// <summary>Answered on the next frame, as the device's dialog would, with grantFaceCamPermission; a grant is remembered.</summary>
    public static void FaceCamRequestRecordingPermission()
    {
        new GameObject("Face-cam permission dialog").AddComponent<PermissionDialog>();
    }

    class PermissionDialog : MonoBehaviour
    {
        void Update()
        {
            faceCamPermissionGranted |= grantFaceCamPermission;
            FaceCamRecordingPermission?.Invoke(grantFaceCamPermission);
            Destroy(gameObject);
        }
    }
}
