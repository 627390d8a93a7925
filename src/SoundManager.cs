// SKELETON
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;
    public void Play(UISound sound, bool loop = false) { throw new System.NotImplementedException(); }
    public void Play(HUDSound sound, bool loop = false) { throw new System.NotImplementedException(); }
    public void Play(VOSound sound, bool loop = false) { throw new System.NotImplementedException(); }
    public void Play(SFXSound sound, bool loop = false) { throw new System.NotImplementedException(); }
    public void Play(SPFXSound sound, bool loop = false) { throw new System.NotImplementedException(); }
    public void PlayRandom(UISound first, UISound last) { throw new System.NotImplementedException(); }
    public void PlayRandom(SFXSound first, SFXSound last) { throw new System.NotImplementedException(); }
    public void Stop(int soundId) { throw new System.NotImplementedException(); }
    public void SetGroundSoundType(GroundSoundType groundSoundType) { throw new System.NotImplementedException(); }
}
