/*
 * Checks the sound manager's pooled effects and the components that play through it: tests play
 * sounds or build objects carrying crash, voice, board or ground-sound components, advance the
 * engine, and look at which AudioSources under the sound manager play which clip. PlayingSources
 * and Playing, an exact clip-name match, are the shared probes.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests : SceneTest
{
    static AudioSource[] PlayingSources()
    {
        return SoundManager.Instance.GetComponentsInChildren<AudioSource>().Where(s => s.isPlaying).ToArray();
    }

    static bool Playing(string clip)
    {
        return PlayingSources().Any(s => s.clip.name == clip);
    }

    /// <summary>
    /// A crash sound object under a ragdoll body, started.
    /// </summary>
    static CrashSounds Crash(Vector3 at)
    {
        // The crash object sits under a body with a Rigidbody, whose velocity the crash test later
        // sets, and has a collider so a water trigger can reach it; the step starts it.
        GameObject body = new GameObject("ragdoll");
        body.transform.position = at;
        body.AddComponent<Rigidbody>();
        GameObject crash = new GameObject("crash_sounds");
        crash.transform.parent = body.transform;
        crash.transform.localPosition = Vector3.zero;
        crash.AddComponent<Collider>();
        CrashSounds sounds = crash.AddComponent<CrashSounds>();
        Engine.Step();
        return sounds;
    }

    [Fact]
    public void AUiSoundPlaysItsClipAndFreesItsEffectWhenTheClipEnds()
    {
        SoundManager.Instance.Play(UISound.UISelect);
        AudioSource source = PlayingSources().Single(s => s.clip.name == "UISelect");
        // UISelect ends within 0.6 seconds and its effect is freed: source stopped, clip cleared,
        // effect disabled.
        Engine.Run(0.6f);
        Assert.False(source.isPlaying);
        Assert.Null(source.clip);
        Assert.False(source.GetComponent<SoundEffect>().enabled);
    }

    [Fact]
    public void ALoopedSoundKeepsPlayingUntilStoppedByItsId()
    {
        SoundManager.Instance.Play(SFXSound.SFXPlayerHitLp, true);
        // After a second the loop still plays; stopping it by its id leaves the other sound
        // playing.
        Engine.Run(1f);
        SoundManager.Instance.Play(UISound.UISelect);
        Assert.True(Playing("SFXPlayerHitLp"));

        SoundManager.Instance.Stop((int)SFXSound.SFXPlayerHitLp);
        Assert.False(Playing("SFXPlayerHitLp"));
        Assert.True(Playing("UISelect"));
    }

    [Fact]
    public void AOneShotOnAnEffectThatLoopedBeforeEndsWithItsClip()
    {
        SoundManager.Instance.Play(SFXSound.SFXPlayerHitLp, true);
        // After a second neither the paused loop nor the one-shot that follows is still playing.
        PlayingSources().Single().GetComponent<SoundEffect>().Pause();
        SoundManager.Instance.Play(UISound.UISelect);
        Engine.Run(1f);
        Assert.Empty(PlayingSources());
    }

    [Fact]
    public void NothingPlaysWithSoundEffectsOff()
    {
        Profile.Instance.SetSoundEffectsEnabled(false);
        SoundManager.Instance.Play(UISound.UISelect);
        Assert.Empty(PlayingSources());
    }

    [Fact]
    public void PlayRandomPlaysEverySoundOfItsRangeAndNoOther()
    {
        // Eighty calls make it all but certain every sound of each range plays; the results show
        // the upper bound is excluded, BodyHit1 to 4 without PlayerHitLp and Simple, 01 to 03
        // without 04.
        for (int i = 0; i < 40; i++)
        {
            SoundManager.Instance.PlayRandom(SFXSound.SFXBodyHit1, SFXSound.SFXPlayerHitLp);
            SoundManager.Instance.PlayRandom(UISound.UIStoreCoinsSimple, UISound.UIStoreCoins04);
        }
        string[] played = PlayingSources().Select(s => s.clip.name).Distinct().OrderBy(n => n).ToArray();
        string[] range = { "SFXBodyHit1", "SFXBodyHit2", "SFXBodyHit3", "SFXBodyHit4", "UIStoreCoins01", "UIStoreCoins02", "UIStoreCoins03", "UIStoreCoinsSimple" };
        Assert.Equal(range, played);
    }

    [Fact]
    public void APausedSoundKeepsItsClipUntilUnpaused()
    {
        SoundManager.Instance.Play(UISound.UISelect);
        SoundEffect effect = PlayingSources().Single().GetComponent<SoundEffect>();
        // A paused sound is not playing but keeps its clip, so Unpause resumes it.
        effect.Pause();
        Engine.Run(1f);
        Assert.False(Playing("UISelect"));
        Assert.True(effect.IsPaused());

        effect.Unpause();
        Assert.True(Playing("UISelect"));
    }

    [Fact]
    public void TheSkaterVoicePlaysFromItsArrays()
    {
        SkaterVoiceSounds voice = Scene.Skater.AddComponent<SkaterVoiceSounds>();
        voice.ImpactSounds = new[] { VOSound.VOImpact01, VOSound.VOImpact02 };
        voice.LargeJumpSounds = new[] { VOSound.VOLargeJump04 };
        voice.SloppyLandingSounds = new[] { VOSound.VOSloppyLanding03 };
        voice.PostImpactGrumbleSound = VOSound.VOPostImpactGrumble01;
        voice.RunstartSound = VOSound.VOSequenceRunstart;
        // Ten calls so both impact sounds get picked.
        for (int i = 0; i < 10; i++)
        {
            voice.PlayImpactSound();
        }
        voice.PlayLargeJumpSound();
        voice.PlaySloppyLandingSound();
        voice.PlayImpactGrumbleSound();
        voice.PlayRunStartSound();

        string[] played = PlayingSources().Select(s => s.clip.name).Distinct().OrderBy(n => n).ToArray();
        Assert.Equal(new[] { "VOImpact01", "VOImpact02", "VOLargeJump04", "VOPostImpactGrumble01", "VOSequenceRunstart", "VOSloppyLanding03" }, played);
    }

    [Fact]
    public void ACrashPlaysTheFallAndTheHitLoopUntilTheBodyMovesBackOrIsDestroyed()
    {
        // Far from the skater, the crash plays the fall at once and the hit loop within a second;
        // destroying the body stops the loop.
        CrashSounds crash = Crash(new Vector3(500, -50, 0));
        Assert.True(Playing("SFXBodyFall"));
        Engine.Run(1f);
        Assert.True(Playing("SFXPlayerHitLp"));
        UnityEngine.Object.Destroy(crash.transform.parent.gameObject);
        Engine.Step();
        Assert.False(Playing("SFXPlayerHitLp"));

        crash = Crash(new Vector3(500, -50, 0));
        Assert.True(Playing("SFXPlayerHitLp"));
        // A body moving left stops the hit loop too.
        crash.transform.parent.GetComponent<Rigidbody>().velocity = Vector3.left;
        Engine.Step();
        Assert.False(Playing("SFXPlayerHitLp"));
    }

    [Fact]
    public void ACrashIntoWaterSplashesOnlyOnce()
    {
        Vector3 at = new Vector3(500, -50, 0);
        Crash(at);
        GameObject water = new GameObject("water");
        water.layer = LayerMask.NameToLayer("Water");
        water.AddComponent<Collider>().isTrigger = true;
        water.transform.position = at;
        Engine.Step();
        Assert.True(Playing("SFXPlayerSplash"));

        // Leaving the water and entering again adds one sound, but not another splash.
        Engine.Run(0.6f);
        water.transform.position = at + Vector3.up * 10;
        Engine.Step();
        int sounds = PlayingSources().Length;
        water.transform.position = at;
        Engine.Step();
        Assert.Equal(sounds + 1, PlayingSources().Length);
        Assert.False(Playing("SFXPlayerSplash"));
    }

    [Fact]
    public void BoardSoundsCycleThroughTheirClipsAndEmptyArraysGiveNull()
    {
        AudioClip[] clips = { AudioClip.Create("a", 100, 1, 44100, false), AudioClip.Create("b", 100, 1, 44100, false) };
        BoardSoundCollection board = new BoardSoundCollection { EnterAudioClips = clips, LoopingAudioClips = clips, ExitAudioClips = clips };
        BoardSoundCollection silent = new BoardSoundCollection { EnterAudioClips = new AudioClip[0], LoopingAudioClips = new AudioClip[0], ExitAudioClips = new AudioClip[0] };
        foreach (Func<BoardSoundCollection, AudioClip> next in new Func<BoardSoundCollection, AudioClip>[] { b => b.GetEnterAudioClip(), b => b.GetLoopingAudioClip(), b => b.GetExitAudioClip() })
        {
            // Each getter alternates, first clip, the other, the first again, and returns null for
            // an empty array.
            AudioClip first = next(board);
            Assert.Contains(first, clips);
            Assert.NotEqual(first, next(board));
            Assert.Equal(first, next(board));
            Assert.Null(next(silent));
        }
    }

    [Fact]
    public void AGroundSoundZoneSwitchesTheGroundTypeOnlyForThePlayer()
    {
        GameObject zone = new GameObject("wood_zone");
        zone.AddComponent<Collider>().isTrigger = true;
        zone.AddComponent<SetGroundSoundType>().NewGroundSoundType = GroundSoundType.Wood;
        zone.transform.position = new Vector3(500, -50, 0);
        // A crate entering the zone leaves the ground type at Brick; only the skater switches it
        // to Wood.
        new GameObject("crate").AddComponent<Collider>().transform.position = zone.transform.position;
        Engine.Step();
        Assert.Equal(GroundSoundType.Brick, SoundManager.Instance.CurrentGroundSoundType);

        zone.transform.position = Scene.Skater.transform.position;
        Engine.Step();
        Assert.Equal(GroundSoundType.Wood, SoundManager.Instance.CurrentGroundSoundType);
    }
}
