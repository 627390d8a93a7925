// SKELETON
public static class Everyplay
{
    public delegate void FaceCamPermissionEventHandler(bool granted);
    public static event FaceCamPermissionEventHandler FaceCamRecordingPermission;
    public static bool IsSupported() { throw new System.NotImplementedException(); }
    public static void StartRecording() { throw new System.NotImplementedException(); }
    public static void StopRecording() { throw new System.NotImplementedException(); }
    public static bool IsRecording() { throw new System.NotImplementedException(); }
    public static void PauseRecording() { throw new System.NotImplementedException(); }
    public static void ResumeRecording() { throw new System.NotImplementedException(); }
    public static bool IsPaused() { throw new System.NotImplementedException(); }
    public static void PlayLastRecording() { throw new System.NotImplementedException(); }
    public static bool FaceCamIsVideoRecordingSupported() { throw new System.NotImplementedException(); }
    public static bool FaceCamIsRecordingPermissionGranted() { throw new System.NotImplementedException(); }
    public static void FaceCamRequestRecordingPermission() { throw new System.NotImplementedException(); }
}
