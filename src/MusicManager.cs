// SKELETON
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public static MusicManager Instance;
    public void PlaySong(SongName song, float fadeInTime) { throw new System.NotImplementedException(); }
    public void FadeOut(float time) { throw new System.NotImplementedException(); }
    public void OpenShopMenu() { throw new System.NotImplementedException(); }
    public void SetMusicEnabled(bool enabled) { throw new System.NotImplementedException(); }
    public void SetAmbienceEnabled(bool enabled) { throw new System.NotImplementedException(); }
}
