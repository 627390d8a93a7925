// SKELETON
using UnityEngine;

public class EveryplayManager : MonoBehaviour
{
    public static EveryplayManager Instance;
    public bool IsEveryplayAvailable() { throw new System.NotImplementedException(); }
    public bool HasPlayerDisabledEveryplay() { throw new System.NotImplementedException(); }
    public bool IsCommentaryAvailable() { throw new System.NotImplementedException(); }
    public EveryplayCommentarySetting GetEveryplayCommentarySetting() { throw new System.NotImplementedException(); }
    public void SetEveryplayCommentary(EveryplayCommentarySetting setting) { throw new System.NotImplementedException(); }
    public void StartRecording() { throw new System.NotImplementedException(); }
    public void StopRecording() { throw new System.NotImplementedException(); }
}
