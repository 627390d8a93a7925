using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays each sound enum member with the clip of the same name (UISound.UISelect plays the clip
/// "UISelect") through a pool of child SoundEffects, which grows when every effect is busy. Each
/// effect remembers the raw id (the enum value) it last played, so Stop(id) can find it.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    public AudioClip[] clips = new AudioClip[0];
    public float volume = 1f;

    private readonly List<SoundEffect> effects = new List<SoundEffect>();
    private readonly List<int> effectSoundIds = new List<int>();
    private GroundSoundType groundSoundType;

    public GroundSoundType CurrentGroundSoundType
    {
        get { return groundSoundType; }
    }

    void Awake()
    {
        Instance = this;
    }

    public void Play(UISound sound, bool loop = false) { Play((int)sound, sound.ToString(), loop); }
    public void Play(HUDSound sound, bool loop = false) { Play((int)sound, sound.ToString(), loop); }
    public void Play(VOSound sound, bool loop = false) { Play((int)sound, sound.ToString(), loop); }
    public void Play(SFXSound sound, bool loop = false) { Play((int)sound, sound.ToString(), loop); }
    public void Play(SPFXSound sound, bool loop = false) { Play((int)sound, sound.ToString(), loop); }

    /// <summary>
    /// Plays one member from first (included) to last (excluded), picked by value.
    /// </summary>
    public void PlayRandom(UISound first, UISound last)
    {
        Play((UISound)Random.Range((int)first, (int)last));
    }

    public void PlayRandom(SFXSound first, SFXSound last)
    {
        Play((SFXSound)Random.Range((int)first, (int)last));
    }

    /// <summary>
    /// Stops every effect playing the sound with this raw id (the enum value as int).
    /// </summary>
    public void Stop(int soundId)
    {
        for (int i = 0; i < effects.Count; i++)
        {
            if (effectSoundIds[i] == soundId && effects[i].IsPlaying())
            {
                effects[i].Stop();
            }
        }
    }

    public void SetGroundSoundType(GroundSoundType groundSoundType)
    {
        this.groundSoundType = groundSoundType;
    }

    private void Play(int soundId, string clipName, bool loop)
    {
        if (!Profile.Instance.AreSoundEffectsEnabled())
        {
            return;
        }
        AudioClip clip = System.Array.Find(clips, c => c != null && c.name == clipName);
        if (clip == null)
        {
            Debug.LogWarning("SoundManager: no clip named " + clipName);
            return;
        }

        int index = effects.FindIndex(e => !e.IsPlaying());
        if (index < 0)
        {
            index = AddEffect();
        }
        effectSoundIds[index] = soundId;
        if (loop)
        {
            effects[index].Loop(clip, volume);
        }
        else
        {
            effects[index].Play(clip, volume);
        }
    }

    private int AddEffect()
    {
        GameObject child = new GameObject("SoundEffect");
        child.transform.parent = transform;
        // SoundEffect.Awake reads the AudioSource, so the source comes first.
        child.AddComponent<AudioSource>();
        effects.Add(child.AddComponent<SoundEffect>());
        effectSoundIds.Add(0);
        return effects.Count - 1;
    }
}
