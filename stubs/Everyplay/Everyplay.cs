// Stand-in for the video recording service's plug-in (not the plug-in itself): keeps the recording
// and face-cam permission state the game reads; nothing is recorded.
using UnityEngine;

public static class Everyplay
{
    public delegate void FaceCamPermissionEventHandler(bool granted);
    public static event FaceCamPermissionEventHandler FaceCamRecordingPermission;

    /// <summary>The device's answer to a face-cam permission request; the host may set it.</summary>
    public static bool grantFaceCamPermission = true;

    static bool recording, paused, hasRecording, permissionGranted;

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

    public static bool FaceCamIsRecordingPermissionGranted() { return permissionGranted; }

    /// <summary>Answered at once with grantFaceCamPermission; a grant is remembered.</summary>
    public static void FaceCamRequestRecordingPermission()
    {
        bool granted = grantFaceCamPermission;
        permissionGranted |= granted;
        FaceCamRecordingPermission?.Invoke(granted);
    }
}
