/*
 * Drives the game's screens through the shared scene: tests set profile or save data, reach a
 * screen by starting a run, pausing or switching menu state, then tap buttons, move the skater or
 * touch the screen, and advance the engine clock before checking texts, active flags, the menu
 * state and playing sounds. The helpers at the end wrap the common journeys (practice, pause,
 * settings from the main menu, ending a run by a bail) and inputs (a vertical drag, a sound lookup
 * by clip-name prefix). Order matters: most taps and state changes are followed by Engine.Run so
 * delayed button handling and pop-in animations finish before the next assertion.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests : SceneTest
{
    /// <summary>
    /// Pink is the colour the selected high-score tab takes and Blue the unselected ones, as the
    /// tab assertions compare each label's top colour against them.
    /// </summary>
    static readonly Color Pink = new Color32(0xe9, 0x05, 0x8e, 255);
    static readonly Color Blue = new Color32(0x01, 0x8d, 0xc9, 255);

    // ------------------------------------------------------------------ gameplay HUD

    [Fact]
    public void HudFollowsTheRunAndTheProfileAndItsButtonsSpinAndPause()
    {
        // Set before StartRun so the HUD shows them when it opens; level 3 also brings the spin
        // button, which stays hidden at level 2 in the next test.
        Profile.Instance.SetLevel(3);
        Profile.Instance.SetSodas(4);
        StartRun();
        GameplayMenu hud = Open<GameplayMenu>();
        Transform bar = hud.transform.Find("money_bar");
        // The distance label sits under score_hud, not under the money bar.
        exSpriteFont distance = hud.score_hud.transform.Find("gui_distance").GetComponent<exSpriteFont>();
        Engine.Run(0.5f);
        Assert.Equal("0", hud.guiCoins.text);
        Assert.Equal("4", bar.Find("sodas").GetComponent<exSpriteFont>().text);
        Assert.Equal("3", bar.Find("level").GetComponent<exSpriteFont>().text);

        // Besides showing 1,500 with a thousands separator, this is expected to start a sound
        // whose clip name begins with UIStoreCoins.
        Profile.Instance.AddCoins(1500, true);
        // A negative x shows as "00", and 1234.6 below shows as "1,235": the HUD rounds to the
        // nearest unit and separates thousands.
        Skater.Instance.transform.position = new Vector3(-5, 0, 0);
        Engine.Run(0.5f);
        Assert.Equal("1,500", hud.guiCoins.text);
        Assert.True(Playing("UIStoreCoins"));
        Assert.Equal("00", distance.text);
        Skater.Instance.transform.position = new Vector3(1234.6f, 0, 0);
        Engine.Run(0.2f);
        Assert.Equal("1,235", distance.text);

        // Two taps queue two spins; the skater does not consume them while the test asserts.
        Tap(hud.btn_spin);
        Tap(hud.btn_spin);
        Assert.Equal(2, Skater.Instance.queuedSpins);

        // Scene.Tap without the wait of Tap: game time stops at once, yet the menu state only
        // becomes PauseSubMenu after a short delay.
        Scene.Tap(hud.btn_pause);
        Assert.Equal(0f, TimeManager.Instance.DeltaGameTime());
        Assert.Equal(MenuState.Playing, Screen);
        Engine.Run(0.05f);
        Assert.Equal(MenuState.PauseSubMenu, Screen);
    }

    [Fact]
    public void SpinButtonStaysHiddenUntilSpinIsUnlocked()
    {
        Profile.Instance.SetLevel(2);
        StartRun();
        GameplayMenu hud = Open<GameplayMenu>();
        // At level 2 the button is inactive, so the tap that follows queues nothing.
        Assert.False(hud.btn_spin.activeSelf);
        Tap(hud.btn_spin);
        Assert.Equal(0, Skater.Instance.queuedSpins);
    }

    /// <summary>
    /// Level 1 keeps the star hidden at scale 0.6, level 2 shows it at 0.6 and level 3 shows it at
    /// full scale 1; the scale is compared to three decimal places.
    /// </summary>
    [Theory]
    [InlineData(1, false, 0.6f)]
    [InlineData(2, true, 0.6f)]
    [InlineData(3, true, 1f)]
    public void DistanceStarShowsOnlyForADistanceBonusOfLevelTwoOrThree(int bonusLevel, bool shown, float scale)
    {
        StartRun();
        Skater.Instance.GetComponent<ScoreTracker>().SetBonusLevel(BonusType.DistancePoints, bonusLevel);
        // Moving the skater gives the HUD a distance to refresh the star with during the half
        // second.
        Skater.Instance.transform.position = new Vector3(10, 0, 0);
        Engine.Run(0.5f);
        GameObject star = HudManager.Instance.guiSmallStarDist.gameObject;
        Assert.Equal(shown, star.activeSelf);
        Assert.Equal(scale, star.transform.localScale.x, 3);
    }

    [Fact]
    public void TrickPopupShowsItsTextAndGoesAfterAboutASecond()
    {
        StartRun();
        Open<GameplayMenu>().SetTrickStringPopup("Kickflip!", Scene.GuiOrigin);
        // The popup is a spawned clone, so it is found by its clone name.
        GameObject popup = GameObject.Find("trick_popup(Clone)");
        Assert.Equal("Kickflip!", popup.GetComponent<exSpriteFont>().text);
        Engine.Run(0.9f);
        // Unity's == treats a destroyed object as null, so these two checks bound the popup's life
        // to between 0.9 and 1.1 seconds.
        Assert.True(popup != null);
        Engine.Run(0.2f);
        Assert.True(popup == null);
    }

    // ------------------------------------------------------------------ practice

    [Fact]
    public void PracticeBailAsksForATapToGetUpHoldingBackTheSkatersInputAndExitsWithoutAsking()
    {
        Profile.Instance.SetLevel(3);
        StartPractice();
        PracticeMenu practice = Open<PracticeMenu>();
        SkaterInput input = Skater.Instance.GetComponent<SkaterInput>();
        // Screen point of the start-touch button, used for every touch in this test.
        Vector2 startArea = Scene.ScreenPoint(practice.btn_starttouch);

        // The bail hides the spin and pause buttons and replaces the trick text with the get-up
        // prompt.
        Skater.Instance.Bail(BailReason.Hit_Obstacle);
        Assert.False(practice.btn_spin.activeSelf);
        Assert.False(practice.btn_pause.activeSelf);
        Assert.Equal("Tap to get up!", practice.trickScoreHUD.text);
        // While down after a bail, touching the start area gets the skater up on release instead
        // of counting as crouch input.
        Engine.TouchDown(0, startArea);
        Engine.Step();
        Assert.False(input.HasCrouchInput());
        Engine.TouchUp(0);
        Engine.Step();
        Assert.Equal(SkateState.StandingUpToSkate, Skater.Instance.skateState);
        Assert.True(practice.btn_spin.activeSelf);
        Assert.True(practice.btn_pause.activeSelf);
        Assert.Equal(string.Empty, practice.trickScoreHUD.text);

        // Once standing, the same touch is crouch input again.
        Engine.TouchDown(0, startArea);
        Engine.Step();
        Assert.True(input.HasCrouchInput());
        Engine.TouchUp(0);
        Engine.Step();

        // Unlike the pause menu in a run, exiting practice goes straight to the main menu without
        // a confirmation box; the second has waited for the pause buttons to pop in.
        Tap(practice.btn_pause);
        Assert.Equal(MenuState.PauseSubMenu, Screen);
        Engine.Run(1f);
        Tap(Open<PauseMenu>().btnExitToMain.gameObject);
        Engine.Run(0.1f);
        Assert.Equal(MenuState.MainMenu, Screen);
    }

    // ------------------------------------------------------------------ pause menu

    [Fact]
    public void PauseMenuShowsTheGoalsAsksBeforeExitingAndResumesTheRun()
    {
        StartRun();
        PauseMenu pause = Pause();
        GoalBanner[] banners = { pause.goal_banner_1, pause.goal_banner_2, pause.goal_banner_3 };
        // The three banners show goals 0, 1 and 2 in order.
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(GoalManager.Instance.GetGoalData(i).description, banners[i].description.text);
        }

        // In a run, exit first opens the confirmation box; No closes it, stays on the pause menu
        // and keeps the session active.
        Tap(pause.btnExitToMain.gameObject);
        Assert.True(pause.confirmationBox.activeSelf);
        Engine.Run(1f);
        Tap(pause.btnNoMain.gameObject);
        Assert.False(pause.confirmationBox.activeSelf);
        Assert.Equal(MenuState.PauseSubMenu, Screen);
        Assert.True(SessionManager.Instance.IsActive());

        // Resuming restarts game time as well as returning to the HUD.
        Tap(pause.btn_resume);
        Assert.Equal(MenuState.Playing, Screen);
        Assert.True(TimeManager.Instance.DeltaGameTime() > 0f);
    }

    /// <summary>
    /// Level 1 keeps all three tips locked and level 4 unlocks them; an unlocked spins tip opens a
    /// popup titled "Spin".
    /// </summary>
    [Theory]
    [InlineData(1, false)]
    [InlineData(4, true)]
    public void PauseTipsBelowTheirUnlockLevelsStayLockedAndOthersOpenATipPopup(int level, bool unlocked)
    {
        Profile.Instance.SetLevel(level);
        StartPractice();
        Tap(Open<PracticeMenu>().btn_pause);
        PauseMenu pause = Open<PauseMenu>();
        foreach (GameObject tip in new[] { pause.btn_manuals, pause.btn_spins, pause.btn_specials })
        {
            Assert.Equal(!unlocked, tip.transform.Find("locked").gameObject.activeSelf);
            // A disabled collider is what keeps a locked tip from being tapped.
            Assert.Equal(unlocked, tip.collider.enabled);
        }

        Tap(pause.btn_spins);
        // The null-conditional makes the value null when Open yields no popup, which is what a
        // locked tip should leave.
        Assert.Equal(unlocked ? "Spin" : null, Open<PopupMenu>()?.Title.text);
    }

    [Fact]
    public void SettingsOpenOverThePauseMenuAndHideItsButtonsUntilClosed()
    {
        // Settings open over the pause menu, hide its resume and exit buttons, and on exit are
        // destroyed and give the buttons back.
        StartRun();
        PauseMenu pause = Pause();
        Tap(pause.btnSettings.gameObject);
        SettingsMenu settings = Open<SettingsMenu>();
        Assert.NotNull(settings);
        Assert.False(pause.btn_resume.activeSelf);
        Assert.False(pause.btnExitToMain.gameObject.activeSelf);

        Tap(settings.btnSettingsExit);
        Assert.True(settings == null);
        Assert.True(pause.btn_resume.activeSelf);
        Assert.True(pause.btnExitToMain.gameObject.activeSelf);
        Assert.Equal(MenuState.PauseSubMenu, Screen);
    }

    // ------------------------------------------------------------------ settings

    [Fact]
    public void SettingsTogglesSwitchTheSavedSettingsAndTheirTexts()
    {
        StartRun();
        Tap(Pause().btnSettings.gameObject);
        SettingsMenu settings = Open<SettingsMenu>();
        ToggleButton[] toggles = { settings.btnSound, settings.btnMusic, settings.btnAmbience, settings.btnBattery, settings.btnEveryplay };
        // Defaults: sound, music and ambience on; battery saving and Everyplay off.
        Assert.Equal(new[] { "On", "On", "On", "Off", "Off" }, toggles.Select(t => t.msg.text));

        // One tap each flips every toggle and its text.
        foreach (ToggleButton toggle in toggles)
        {
            Tap(toggle.button);
        }
        Assert.Equal(new[] { "Off", "Off", "Off", "On", "On" }, toggles.Select(t => t.msg.text));
        Assert.False(Profile.Instance.AreSoundEffectsEnabled());
        Assert.False(Profile.Instance.IsMusicEnabled());
        Assert.False(Profile.Instance.IsAmbienceEnabled());
        Assert.True(SaveData.GetBool("SaveBattery"));
        // Battery saving caps the frame rate at 30; turning it off again sets 60.
        Assert.Equal(30, Application.targetFrameRate);
        Assert.True(SaveData.GetBool(SaveDataKey.EveryplayEnabled.ToString()));

        Tap(settings.btnBattery.button);
        Assert.False(SaveData.GetBool("SaveBattery"));
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal("Off", settings.btnBattery.msg.text);
    }

    [Fact]
    public void CommentaryButtonsSetTheCommentaryAndADeniedCameraFallsBackToOff()
    {
        // Everyplay is enabled first so the commentary options take effect.
        SaveData.SetBool(SaveDataKey.EveryplayEnabled.ToString(), true);
        SettingsMenu settings = OpenSettingsFromTheMainMenu();
        Assert.Equal("Off: No commentary is recorded while you play", settings.everyplayCommentaryMenu.descriptionText.text);
        // With the camera permission refused, choosing the camera leaves the commentary Off; once
        // granted, camera then microphone switch it to Cam and Mic.
        Everyplay.grantFaceCamPermission = false;
        Tap(settings.btn_everyplay_cam);
        Assert.Equal(EveryplayCommentarySetting.Off, EveryplayManager.Instance.GetEveryplayCommentarySetting());

        Everyplay.grantFaceCamPermission = true;
        Tap(settings.btn_everyplay_cam);
        Assert.Equal(EveryplayCommentarySetting.Cam, EveryplayManager.Instance.GetEveryplayCommentarySetting());
        Tap(settings.btn_everyplay_mic);
        Assert.Equal(EveryplayCommentarySetting.Mic, EveryplayManager.Instance.GetEveryplayCommentarySetting());
    }

    // ------------------------------------------------------------------ credits

    [Fact]
    public void CreditsFromTheSettingsInARunScrollWithinThePagesAndReturnToThePauseMenu()
    {
        // Settings reached from a run's pause menu, so the credits show the black fade.
        StartRun();
        Tap(Pause().btnSettings.gameObject);
        Tap(Open<SettingsMenu>().btnAbout);
        CreditsMenu credits = Open<CreditsMenu>();
        Assert.Equal(MenuState.CreditsMenu, Screen);
        Assert.True(credits.img_blackfade.activeSelf);
        // How far the first page has moved up relative to the credits menu.
        Func<float> scrolled = () => credits.pages[0].transform.position.y - credits.transform.position.y;

        // A 5-unit drag scrolls 5; a 9-unit drag down would reach -4 but is clamped to 0.
        Drag(5);
        Assert.Equal(5f, scrolled(), 3);
        Drag(-9);
        Assert.Equal(0f, scrolled(), 3);
        // After a drag the automatic scroll stays still for about 1.8 to 2.3 seconds, then after
        // 10 more seconds rests at its 20-unit end.
        Engine.Run(1.8f);
        Assert.Equal(0f, scrolled(), 3);
        Engine.Run(0.5f);
        Assert.True(scrolled() > 0f);
        Engine.Run(10f);
        Assert.Equal(20f, scrolled(), 2);

        // OK leads back to the pause menu the credits were reached from.
        Tap(credits.btn_ok);
        Engine.Run(0.1f);
        Assert.Equal(MenuState.PauseSubMenu, Screen);
    }

    [Fact]
    public void CreditsOutsideARunHaveNoBlackFadeAndReturnToTheMainMenu()
    {
        // Reached from the main menu: no black fade, and OK returns there.
        Tap(OpenSettingsFromTheMainMenu().btnAbout);
        CreditsMenu credits = Open<CreditsMenu>();
        Assert.False(credits.img_blackfade.activeSelf);
        Tap(credits.btn_ok);
        Engine.Run(0.1f);
        Assert.Equal(MenuState.MainMenu, Screen);
    }

    // ------------------------------------------------------------------ end of run

    [Fact]
    public void EndOfRunTalliesCountUpAndNextFirstSkipsToTheTotalsThenLeaves()
    {
        // The end screen truncates 1234.6 to 1,234, unlike the HUD's rounding.
        EndRunByBailAt(1234.6f);
        EndGameMenu end = Open<EndGameMenu>();
        Engine.Run(0.55f);
        // Half a second in, the distance is still counting up, the score tally has not started and
        // retry is hidden.
        Assert.InRange(int.Parse(end.lbl_distance_value.text), 1, 1233);
        Assert.Equal(string.Empty, end.lbl_score_value.text);
        Assert.False(end.btnExitRetry.activeSelf);

        // The first Next skips every tally to its total, stops the distance tally loop and shows
        // the wings and retry without leaving; a second Next goes on to the goals.
        Tap(end.btnExitNext);
        // Distance, score and coins; no score or coins were earned, so both show "00".
        Assert.Equal(new[] { "1,234", "00", "00" }, Totals(end));
        Assert.False(Playing("UITallyDistanceLp"));
        Assert.True(end.wingsHighScore.activeSelf);
        Assert.True(end.btnExitRetry.activeSelf);
        Assert.Equal(MenuState.EndGameMenu, Screen);
        Engine.Run(1f);
        Tap(end.btnExitNext);
        Assert.Equal(MenuState.GoalsEndMenu, Screen);
    }

    [Theory]
    [InlineData(0, false)]
    [InlineData(5000, true)]
    public void EndOfRunShowsTheWingsForATopRunAndTheReplayForARecordedOne(int bestDistanceBefore, bool recorded)
    {
        // A stored best of 0 is beaten by 1,234 and shows the wings; 5000 is not. The Everyplay
        // flag decides whether the replay button appears.
        HighScoreData.AddHighScore(HighScoreDataType.Distance, "best", bestDistanceBefore);
        SaveData.SetBool(SaveDataKey.EveryplayEnabled.ToString(), recorded);
        EndRunByBailAt(1234.6f);
        EndGameMenu end = Open<EndGameMenu>();
        // Long enough for all tallies to finish on their own.
        Engine.Run(3.5f);
        Assert.Equal(new[] { "1,234", "00", "00" }, Totals(end));
        Assert.True(end.btnExitRetry.activeSelf);
        Assert.Equal(bestDistanceBefore < 1234, end.wingsHighScore.activeSelf);
        Assert.Equal(recorded, end.btn_watch_replay.activeSelf);
    }

    [Fact]
    public void HighScoreTabsRecolourAndLoadTheirLocalTable()
    {
        EndRunByBailAt(1234.6f);
        EndGameMenu end = Open<EndGameMenu>();
        Transform line1 = end.transform.Find("end_screen/global_totals/line1");
        exSpriteFont name = line1.Find("lbl_friend_name").GetComponent<exSpriteFont>();
        exSpriteFont value = line1.Find("lbl_friend_score").GetComponent<exSpriteFont>();
        Func<GameObject, Color> colour = tab => tab.GetComponent<exSpriteFont>().topColor;

        // After the first tap on the score tab its label is still white and the table has no
        // value.
        Tap(end.btn_score);
        Assert.Equal(Color.white, colour(end.btn_score));
        Assert.Equal(string.Empty, value.text);

        Tap(end.btn_distance);
        Assert.Equal(new[] { Blue, Pink, Blue }, new[] { colour(end.btn_score), colour(end.btn_distance), colour(end.btn_combo) });
        // Local distance entries are named by the run's date, here today's.
        Assert.Equal(DateTime.Now.ToShortDateString(), name.text);
        Assert.Equal("1,234", value.text);

        // No score entry exists, so the score table's first line is empty.
        Tap(end.btn_score);
        Assert.Equal(new[] { Pink, Blue, Blue }, new[] { colour(end.btn_score), colour(end.btn_distance), colour(end.btn_combo) });
        Assert.Equal(string.Empty, name.text);
        Assert.Equal(string.Empty, value.text);
    }

    // ------------------------------------------------------------------ popup

    [Fact]
    public void PopupShowsItsTextsAndOkClosesItAndWakesTheMenuBelow()
    {
        StartRun();
        PauseMenu pause = Pause();
        Tap(pause.btnSettings.gameObject);
        // The settings hid the pause buttons; the popup takes their place as the sub menu.
        MenuManager.Instance.OpenSubMenu(MenuState.PopupMenu);
        Engine.Step();
        PopupMenu popup = Open<PopupMenu>();
        popup.SetPopupTitle("Heads up");
        popup.SetPopupDiscription("Mind the gap");
        Assert.Equal("Heads up", popup.Title.text);
        Assert.Equal("Mind the gap", popup.Discription.text);

        // Tapping the popup's title does not close it; only OK does.
        Tap(popup.Title.gameObject);
        Assert.True(popup != null);
        Tap(popup.btnOk);
        Assert.True(popup == null);
        Assert.True(pause.btn_resume.activeSelf);
    }

    // ------------------------------------------------------------------ helpers

    /// <summary>Nothing in this version opens practice; this is what its caller would do.</summary>
    static void StartPractice()
    {
        // Practice is entered by setting the app and menu states directly.
        AppManager.Instance.appState = AppState.Practice;
        MenuManager.Instance.ChangeState(MenuState.PracticeMenu);
        Engine.Run(0.1f);
    }

    /// <summary>Pauses the run and waits for the pause buttons to pop in.</summary>
    static PauseMenu Pause()
    {
        Tap(Open<GameplayMenu>().btn_pause);
        Engine.Run(1f);
        return Open<PauseMenu>();
    }

    static SettingsMenu OpenSettingsFromTheMainMenu()
    {
        AppManager.Instance.GoTo(AppState.MainMenu);
        MenuManager.Instance.OpenSubMenu(MenuState.SettingsMenu);
        Engine.Run(0.1f);
        return Open<SettingsMenu>();
    }

    static void EndRunByBailAt(float x)
    {
        // One step after the bail lets the end-of-run menu open.
        StartRun();
        Skater.Instance.transform.position = new Vector3(x, 0, 0);
        Skater.Instance.Bail(BailReason.Hit_Obstacle);
        Engine.Step();
    }

    static string[] Totals(EndGameMenu end)
    {
        // Order: distance, score, coins.
        return new[] { end.lbl_distance_value.text, end.lbl_score_value.text, end.m_gameover_coins.text };
    }

    /// <summary>A one-finger drag up the screen by the given world units (the GUI camera shows 10).</summary>
    static void Drag(float units)
    {
        // With a 1000-pixel screen, 5 units make 500 pixels: the touch goes from y 250 to 750,
        // centred on the screen's middle.
        float pixels = units * UnityEngine.Screen.height / 10f;
        Vector2 from = new Vector2(UnityEngine.Screen.width / 2f, (UnityEngine.Screen.height - pixels) / 2f);
        Engine.TouchDown(0, from);
        Engine.Step();
        Engine.TouchMove(0, from + new Vector2(0, pixels));
        Engine.Step();
        Engine.TouchUp(0);
        Engine.Step();
    }

    /// <summary>Whether a sound whose clip name starts so is playing.</summary>
    static bool Playing(string clip)
    {
        // A prefix match, so numbered clips such as UIStoreCoins01 count for UIStoreCoins.
        return SoundManager.Instance.GetComponentsInChildren<AudioSource>().Any(s => s.isPlaying && s.clip.name.StartsWith(clip));
    }
}
