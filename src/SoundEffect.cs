/*
 * Wraps the AudioSource on the same GameObject for one-shot or looping playback with pause
 * support. The component stays enabled only while a clip is active, so Update can poll for natural
 * completion and call Stop, which clears the clip. Pause disables the component, so a paused clip
 * is not treated as finished.
 */
using UnityEngine;


public class SoundEffect : MonoBehaviour
{
    private AudioSource audioSource;
    private bool isPaused;

    private void Awake()
    {
        this.audioSource = this.gameObject.GetComponent<AudioSource>();
        this.audioSource.playOnAwake = false;
        this.audioSource.loop = false;
        // Kept disabled until Play or Unpause, so Update only polls while a sound is active.
        this.enabled = false;
    }


    // Used to detect when the audio playback has finished.
    private void Update ()
    {
        if (this.audioSource.isPlaying == false && this.isPaused == false)
        {
            this.Stop();
        }
    }

    public void Play(AudioClip audioClip, float volume)
    {
        if (this.audioSource.isPlaying == true)
        {
            this.audioSource.Stop();
        }

        this.audioSource.clip = audioClip;
        this.audioSource.volume = volume;
        this.audioSource.loop = false;
        this.audioSource.Play();
        this.isPaused = false;
        this.enabled = true;
    }

    public void Loop(AudioClip audioClip, float volume)
    {
        // While paused, Loop does nothing, not even a volume change.
        if (this.isPaused == false)
        {
            this.audioSource.volume = volume;
            if (audioClip != this.audioSource.clip ||
                this.audioSource.isPlaying == false)
            {
                this.Play(audioClip, volume);
                // Set after Play because Play forces loop to false. A looping source keeps
                // isPlaying true, so Update never stops it.
                this.audioSource.loop = true;
            }
        }
    }

    public void Pause ()
    {
        this.isPaused = true;
        this.audioSource.Pause();
        this.enabled = false;
    }

    public void Unpause ()
    {
        // Stop nulls the clip, so Unpause after a finished or stopped sound does nothing.
        if (this.isPaused == true &&
            this.audioSource.clip != null)
        {
            this.audioSource.Play();
            this.isPaused = false;
            this.enabled = true;
        }
    }
    
    public void Stop ()
    {
        if (this.audioSource != null)
        {
            this.audioSource.Stop();
            this.audioSource.clip = null;
            this.audioSource.loop = false;
        }
        this.isPaused = false;
        if (this != null && this.gameObject != null)
        {
            this.enabled = false;
        }
    }

    public void SetPitch(float value)
    {
        this.audioSource.pitch = value;
    }

    public void SetVolume(float value)
    {
        this.audioSource.volume = value;
    }

    public bool IsPaused()
    {
        return this.isPaused;
    }

    public bool IsPlaying()
    {
        return this.audioSource.isPlaying;
    }
}
