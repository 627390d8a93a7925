using UnityEngine;

/// <summary>
/// Loops one song at a time (the clip named like the SongName member) with fades, and a looping
/// ambience on a second AudioSource. Fades run on Time.deltaTime.
/// </summary>
public class MusicManager : MonoBehaviour
{
    public static MusicManager Instance;

    public AudioClip[] songs = new AudioClip[0];
    public AudioClip ambienceClip;
    public float volume = 1f;

    private AudioSource music;
    private AudioSource ambience;
    private SongName currentSong = SongName.None;
    private bool fading;
    private bool stopAfterFade;
    private float fadeFrom;
    private float fadeTo;
    private float fadeTime;
    private float fadeElapsed;

    void Awake()
    {
        Instance = this;
        music = gameObject.AddComponent<AudioSource>();
        music.playOnAwake = false;
        music.loop = true;
        ambience = gameObject.AddComponent<AudioSource>();
        ambience.playOnAwake = false;
        ambience.loop = true;
    }

    void Start()
    {
        if (Profile.Instance.IsAmbienceEnabled())
        {
            PlayAmbience();
        }
    }

    void Update()
    {
        if (!fading)
        {
            return;
        }
        fadeElapsed += Time.deltaTime;
        music.volume = Mathf.Lerp(fadeFrom, fadeTo, fadeElapsed / fadeTime);
        if (fadeElapsed >= fadeTime)
        {
            EndFade();
        }
    }

    /// <summary>
    /// Loops the song, fading it in from silence over fadeInTime (0 plays it at full volume at
    /// once). The song already playing is left alone, unless it is fading out, in which case it
    /// fades back in.
    /// </summary>
    public void PlaySong(SongName song, float fadeInTime)
    {
        if (!Profile.Instance.IsMusicEnabled() || (song == currentSong && music.isPlaying && !stopAfterFade))
        {
            return;
        }
        AudioClip clip = System.Array.Find(songs, c => c != null && c.name == song.ToString());
        if (clip == null)
        {
            Debug.LogWarning("MusicManager: no song named " + song);
            return;
        }
        if (music.clip != clip || !music.isPlaying)
        {
            music.clip = clip;
            music.volume = 0f;
            music.Play();
        }
        currentSong = song;
        FadeTo(volume, fadeInTime, false);
    }

    /// <summary>
    /// Fades the song to silence over time seconds, then stops it.
    /// </summary>
    public void FadeOut(float time)
    {
        if (music.isPlaying)
        {
            FadeTo(0f, time, true);
        }
    }

    public void OpenShopMenu()
    {
        PlaySong(SongName.ShopLoop, 0.5f);
    }

    public void SetMusicEnabled(bool enabled)
    {
        SaveData.SetBool(Profile.MusicOffKey, !enabled);
        if (!enabled)
        {
            StopMusic();
        }
    }

    public void SetAmbienceEnabled(bool enabled)
    {
        SaveData.SetBool(Profile.AmbienceOffKey, !enabled);
        if (enabled)
        {
            PlayAmbience();
        }
        else
        {
            ambience.Stop();
        }
    }

    private void PlayAmbience()
    {
        if (!ambience.isPlaying)
        {
            ambience.clip = ambienceClip;
            ambience.Play();
        }
    }

    private void FadeTo(float target, float time, bool stopWhenDone)
    {
        fadeFrom = music.volume;
        fadeTo = target;
        fadeTime = time;
        fadeElapsed = 0f;
        stopAfterFade = stopWhenDone;
        fading = true;
        if (time <= 0f)
        {
            music.volume = target;
            EndFade();
        }
    }

    private void EndFade()
    {
        fading = false;
        if (stopAfterFade)
        {
            StopMusic();
        }
    }

    private void StopMusic()
    {
        music.Stop();
        currentSong = SongName.None;
        fading = false;
        stopAfterFade = false;
    }
}
