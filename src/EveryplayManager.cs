using UnityEngine;

/// <summary>
/// Gameplay recording over the Everyplay plugin, on when the device supports it and the player
/// has switched it on in the settings.
/// </summary>
public class EveryplayManager : MonoBehaviour
{
    public static EveryplayManager Instance;

    private static readonly string enabledKey = SaveDataKey.EveryplayEnabled.ToString();
    private static readonly string commentaryKey = SaveDataKey.EveryplayCommentary.ToString();

    void Awake()
    {
        Instance = this;
    }

    public bool IsEveryplayAvailable()
    {
        return Everyplay.IsSupported() && SaveData.GetBool(enabledKey);
    }

    /// <summary>
    /// True when the device could record but the player has switched recording off.
    /// </summary>
    public bool HasPlayerDisabledEveryplay()
    {
        return Everyplay.IsSupported() && !SaveData.GetBool(enabledKey);
    }

    public bool IsCommentaryAvailable()
    {
        return IsEveryplayAvailable() && GetEveryplayCommentarySetting() != EveryplayCommentarySetting.NotAvailable;
    }

    /// <summary>
    /// NotAvailable while recording is unavailable; otherwise the saved setting, Off when none was
    /// saved.
    /// </summary>
    public EveryplayCommentarySetting GetEveryplayCommentarySetting()
    {
        if (!IsEveryplayAvailable())
        {
            return EveryplayCommentarySetting.NotAvailable;
        }
        return (EveryplayCommentarySetting)SaveData.GetInt(commentaryKey, (int)EveryplayCommentarySetting.Off);
    }

    public void SetEveryplayCommentary(EveryplayCommentarySetting setting)
    {
        SaveData.SetInt(commentaryKey, (int)setting);
    }

    public void StartRecording()
    {
        if (IsEveryplayAvailable() && !Everyplay.IsRecording())
        {
            Everyplay.StartRecording();
        }
    }

    public void StopRecording()
    {
        if (Everyplay.IsRecording())
        {
            Everyplay.StopRecording();
        }
    }
}
