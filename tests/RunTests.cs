/*
 * Exercises an endless skating run through a scene harness: a run ending on an obstacle and being
 * retried, stored stats and bonus flags becoming skater tuning and score multipliers, trick value
 * decay, action classification, touch swipes becoming trick directions, and world trigger volumes.
 * Each test drives the game by moving objects, stepping the engine or feeding touches, then reads
 * the results back from singletons such as PlayerStats, AppManager and Skater. The helpers at the
 * end build trigger boxes and a probe that samples ollie input during Update.
 */
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class RunTests : SceneTest
{
    // ------------------------------------------------------------------ run lifecycle

    [Fact]
    public void HittingAnObstacleEndsTheRunRecordsItOnceAndRetryStartsANewRun()
    {
        // The distance asserted later is 120, the same as this x position, so the run records the
        // skater's x where it bailed.
        Vector3 obstacle = new Vector3(120, 0, 0);
        TriggerBox("wall", obstacle).AddComponent<TriggerBail>();
        StartRun();

        // Putting the skater inside the trigger box and stepping once is enough for the bail to
        // end the run and bring up the end menu.
        Scene.Skater.transform.position = obstacle;
        Engine.Step();
        Assert.Equal(GameController.State.GameOver, GameController.gameState);
        Assert.Equal(MenuState.EndGameMenu, Screen);

        // Hitting the obstacle again behind the end screen counts no second bail or run.
        Engine.Step();
        // Leaving the box and entering it again gives a fresh trigger enter while the game is
        // over, and the four seconds that follow leave time for any delayed handling to show up.
        Scene.Skater.transform.position = Vector3.zero;
        Engine.Step();
        Scene.Skater.transform.position = obstacle;
        Engine.Run(4f);
        // One bail, one completed session and one distance entry prove that the second entry was
        // ignored.
        Assert.Equal(1, PlayerStats.Instance.GetUnmodifiedPlayerStat(Stat.TotalBails));
        Assert.Equal(1, Profile.Instance.GetSessionsCompletedCount());
        Assert.Equal(new long[] { 120 }, HighScoreData.GetValuesForHighScoreData(HighScoreDataType.Distance, true));
        EndGameMenu end = Open<EndGameMenu>();
        Assert.Equal("120", end.lbl_distance_value.text);

        // TotalGamesPlayed reaches 2 because the first run counted once and the retry counts
        // again, and the skater is put back at the origin.
        Tap(end.btnExitRetry);
        Assert.Equal(MenuState.SlotsMenu, Screen);
        Assert.Equal(2, PlayerStats.Instance.GetUnmodifiedPlayerStat(Stat.TotalGamesPlayed));
        Assert.Equal(Vector3.zero, Scene.Skater.transform.position);
    }

    // ------------------------------------------------------------------ stats and bonuses

    [Fact]
    public void PreparingARunSetsTheSkaterValuesBetweenLevelZeroAndTen()
    {
        PlayerStats stats = PlayerStats.Instance;
        stats.SetStat(Stat.StatSpeed, 5);
        stats.SetStat(Stat.StatOllie, 4);
        stats.SetStat(Stat.StatSpin, 6);
        stats.SetStat(Stat.StatGrind, 5);
        stats.SetStat(Stat.StatManual, 10);
        stats.SetStat(Stat.StatTrick, 3);
        CasManager.Instance.SetCurrentOutfit("punk");

        AppManager.Instance.GoTo(AppState.Endless);
        // Preparing the run happens when the app goes to Endless, so one step after GoTo is enough
        // before the tuning is read back.
        Engine.Step();

        SkaterData data = Skater.Instance.GetSkaterData();
        Assert.Equal(17f, data.speedTiers[0].maxPushSpeedMod, 3);
        Assert.Equal(32f, data.speedTiers[3].maxPushSpeedMod, 3);
        Assert.Equal(37f, data.speedTiers[3].maxOverallSpeedMod, 3);
        Assert.Equal(3200f, data.minOllieMod, 3);
        Assert.Equal(5100f, data.maxOllieMod, 3);
        Assert.Equal(3.2f * 0.8f, data.__timeToReachMaxOllie, 3);
        Assert.Equal(0.7f, data.timeToSpin360Mod, 3);
        Assert.Equal(35f, data.spinRotationLeewayMod, 3);
        Assert.Equal(0.3f, data.onRailDragMod, 3);
        Assert.Equal(0.1f, data.inManualDragMod, 3);
        Assert.Equal(1.3f, data.trickSpeed, 3);
    }

    [Fact]
    public void PreparingARunPicksAtMostThreeDistinctBonusesInOrderAndTheNextRunClearsThem()
    {
        // The tracker is fetched outside the try so that the same component can be checked again
        // after the flags are cleared.
        ScoreTracker score = Skater.Instance.GetComponent<ScoreTracker>();
        try
        {
            // These flags are static, so the finally block resets them and later tests never start
            // with them set.
            PlayerStats.isAirTrickBonus25 = PlayerStats.isDistanceBonus = PlayerStats.isDistanceBonus25 = true;
            PlayerStats.isGrindBonus = PlayerStats.isMultiplier2x = true;
            AppManager.Instance.GoTo(AppState.Endless);
            Engine.Step();
            // Only the first three slots are filled: the air trick bonus at .25, the two distance
            // flags as a single distance bonus at .15, and the grind bonus at .15, so the 2x
            // multiplier gets no slot and TotalScore stays at level 0.
            Assert.Equal(new[] { .25f, .15f, .15f }, PowerUpScript.Instance.bonus.Take(3));
            Assert.Equal(2, score.GetBonusLevel(BonusType.AirTrick));
            Assert.Equal(1, score.GetBonusLevel(BonusType.DistancePoints));
            Assert.Equal(1, score.GetBonusLevel(BonusType.GrindTrick));
            Assert.Equal(0, score.GetBonusLevel(BonusType.TotalScore));
        }
        finally
        {
            PlayerStats.isAirTrickBonus25 = PlayerStats.isDistanceBonus = PlayerStats.isDistanceBonus25 = false;
            PlayerStats.isGrindBonus = PlayerStats.isMultiplier2x = false;
        }

        // A second run with every flag off zeroes all bonus slots and every bonus level.
        AppManager.Instance.GoTo(AppState.Endless);
        Engine.Step();
        Assert.All(PowerUpScript.Instance.bonus, b => Assert.Equal(0f, b));
        Assert.All(Enum.GetValues<BonusType>(), t => Assert.Equal(0, score.GetBonusLevel(t)));
    }

    /// <summary>
    /// The rows trace three rules: the five trick and distance multipliers rise by less with each
    /// level (level 1 gives 1.15, level 4 gives 1.25), coin and total score multipliers are level +
    /// 1 (4 gives 5), and the soda cost modifier is minus the level.
    /// </summary>
    [Theory]
    [InlineData(0, 1f, 1f, 0f)]
    [InlineData(1, 1.15f, 2f, -1f)]
    [InlineData(4, 1.25f, 5f, -4f)]
    public void BonusLevelsSetTheMultipliers(int level, float trick, float growing, float soda)
    {
        float[] capped =
        {
            BonusData.GetAirTrickMultiplier(level), BonusData.GetDistancePointsMultiplier(level), BonusData.GetGapPointsMultiplier(level),
            BonusData.GetGrindTrickMultiplier(level), BonusData.GetManualTrickMultiplier(level),
        };
        Assert.All(capped, m => Assert.Equal(trick, m));
        Assert.Equal(growing, BonusData.GetCoinMultiplier(level));
        Assert.Equal(growing, BonusData.GetTotalScoreMultiplier(level));
        Assert.Equal(soda, BonusData.GetSodaCostModifier(level));
    }

    // ------------------------------------------------------------------ tricks

    [Fact]
    public void RepeatedTricksLoseValueTierByTierAndWinItBackWithTimeAndANewRun()
    {
        TrickTracker tricks = Skater.Instance.GetComponent<TrickTracker>();
        // A one-second timeout lets the 1.1 second sleep below cover exactly one whole timeout.
        tricks.trickDegradationTimeout = 1;
        float[] values = new float[5];
        for (int i = 0; i < values.Length; i++)
        {
            tricks.AddTrick(SkaterAction.Air_Kickflip);
            values[i] = tricks.GetTierModifier(SkaterAction.Air_Kickflip);
        }
        // The first two kickflips keep full value, then each repeat drops a quarter until the
        // fifth is worth .25.
        Assert.Equal(new[] { 1f, 1f, .75f, .5f, .25f }, values);

        // One whole timeout gives one tier back.
        Thread.Sleep(1100);
        tricks.AddTrick(SkaterAction.Air_Kickflip);
        Assert.Equal(.5f, tricks.GetTierModifier(SkaterAction.Air_Kickflip));

        // No engine step follows GoTo, so clearing the degradation happens inside GoTo itself.
        AppManager.Instance.GoTo(AppState.Endless);
        tricks.AddTrick(SkaterAction.Air_Kickflip);
        Assert.Equal(1f, tricks.GetTierModifier(SkaterAction.Air_Kickflip));
    }

    [Fact]
    public void ActionsAreClassifiedByTheirValueRanges()
    {
        ActionTracker actions = Skater.Instance.GetComponent<ActionTracker>();
        // Spin_360 falls outside every trick range, PopShoveIt counts as an air trick but not a
        // grind, and Manual counts as a trick.
        Assert.False(actions.IsAnyTrick(SkaterAction.Spin_360));
        Assert.True(actions.IsAirTrick(SkaterAction.Air_360Flip));
        Assert.True(actions.IsAirTrick(SkaterAction.Air_PopShoveIt));
        Assert.False(actions.IsGrindTrick(SkaterAction.Air_PopShoveIt));
        Assert.True(actions.IsGrindTrick(SkaterAction.Grind_5050));
        Assert.False(actions.IsAirTrick(SkaterAction.Grind_5050));
        Assert.True(actions.IsManualTrick(SkaterAction.NoseManual));
        Assert.True(actions.IsAnyTrick(SkaterAction.Manual));
        // Special air tricks are a narrower group inside the air tricks, so a plain kickflip is
        // not one of them.
        Assert.True(actions.IsSpecialAirTrick(SkaterAction.Air_MethodFlip));
        Assert.False(actions.IsSpecialAirTrick(SkaterAction.Air_Kickflip));
    }

    [Fact]
    public void StartedFlagsAndTheRecentActionAreReadOnce()
    {
        ActionTracker actions = Skater.Instance.GetComponent<ActionTracker>();
        // A started flag is true for only one read after the action is added.
        actions.AddAction(SkaterAction.Air_Kickflip);
        Assert.True(actions.StartedNewAirTrick());
        Assert.False(actions.StartedNewAirTrick());

        // Reading any flag clears them all, and the recent action with them.
        actions.AddAction(SkaterAction.Air_Kickflip);
        Assert.False(actions.StartedNewGrind());
        Assert.False(actions.StartedNewAirTrick());
        Assert.Equal(SkaterAction.None, actions.GetRecentAction());

        // Only the newest action counts; None leaves the last action as it was.
        actions.AddAction(SkaterAction.Grind_5050);
        actions.AddAction(SkaterAction.Manual);
        Assert.Equal(SkaterAction.Manual, actions.GetRecentAction());
        Assert.Equal(SkaterAction.None, actions.GetRecentAction());
        Assert.False(actions.StartedNewGrind());
        actions.AddAction(SkaterAction.Manual);
        // Adding None leaves the last action at Manual.
        actions.AddAction(SkaterAction.None);
        Assert.False(actions.StartedNewManual());
        Assert.Equal(SkaterAction.Manual, actions.GetLastAction());
    }

    // ------------------------------------------------------------------ swipe input

    [Fact]
    public void SwipesOnTheHudGiveTrickDirectionsAndAShortTouchGivesAnOllie()
    {
        StartRun();
        SkaterInput input = Skater.Instance.GetComponent<SkaterInput>();
        // The probe has to exist before the touches so that it samples ollie input during the
        // frame in which it is raised.
        OllieProbe probe = new GameObject("probe").AddComponent<OllieProbe>();
        // Every swipe starts on the HUD's start-touch button, taken as a screen point.
        Vector2 start = Scene.ScreenPoint(Open<GameplayMenu>().btn_starttouch);

        Engine.TouchDown(0, start);
        Engine.Step();
        Engine.TouchMove(0, start + new Vector2(200, 0));
        Engine.Step();
        // While the finger stays down the direction is still Neutral, and it is only given after
        // release plus two frames.
        Assert.Equal(InputDirection.Neutral, input.GetAirTrickInputDirection());
        Engine.TouchUp(0);
        Engine.Run(2 / 60f);
        Assert.Equal(InputDirection.Right, input.GetAirTrickInputDirection());

        Engine.TouchDown(0, start);
        // A second finger held during the upward swipe turns it into DoubleUp and keeps the tap
        // from counting as an ollie.
        Engine.TouchDown(1, start + new Vector2(100, 0));
        Engine.Step();
        Engine.TouchMove(0, start + new Vector2(0, 200));
        Engine.Step();
        Engine.TouchUp(0);
        Engine.TouchUp(1);
        Engine.Run(2 / 60f);
        Assert.Equal(InputDirection.DoubleUp, input.GetAirTrickInputDirection());
        Assert.False(probe.ollie);

        Engine.TouchDown(0, start);
        Engine.Step();
        // A move of 20 by 20, about 28 pixels, is short enough to count as a tap, so it gives an
        // ollie and no direction.
        Engine.TouchMove(0, start + new Vector2(20, 20));
        Engine.Step();
        Engine.TouchUp(0);
        Engine.Run(2 / 60f);
        Assert.True(probe.ollie);
        Assert.Equal(InputDirection.Neutral, input.GetAirTrickInputDirection());
    }

    [Fact]
    public void SwipeAnglesMapToEightOneFingerAndFourTwoFingerSectors()
    {
        StartRun();
        SkaterInputTouch input = Skater.Instance.GetComponent<SkaterInputTouch>();
        Vector2 start = Scene.ScreenPoint(Open<GameplayMenu>().btn_starttouch);
        Engine.TouchDown(0, start);
        Engine.Step();
        // Builds an end point at the given angle and length from the start touch and asks the
        // touch component which direction it maps to.
        Func<float, float, bool, InputDirection> swipe = (degrees, length, twoFingers) =>
            input.GetSwipeDirection(start + new Vector2(Mathf.Cos(degrees * Mathf.Deg2Rad), Mathf.Sin(degrees * Mathf.Deg2Rad)) * length, twoFingers);

        // Each sector is centred on its direction, so the first one wraps around 360 degrees.
        for (int i = 0; i < 8; i++)
        {
            // One-finger sectors are 45 degrees wide and centred on 45 times i, so 20 degrees
            // either side stays inside; for i = 0 the -20 case is 340 degrees, which shows the
            // wrap, and the results are enum values 1 to 8.
            Assert.Equal((InputDirection)(i + 1), swipe(45 * i - 20, 200, false));
            Assert.Equal((InputDirection)(i + 1), swipe(45 * i + 20, 200, false));
        }
        for (int i = 0; i < 4; i++)
        {
            // Two-finger sectors are 90 degrees wide with results 9 to 12, so 40 degrees either
            // side of the centre still stays inside.
            Assert.Equal((InputDirection)(i + 9), swipe(90 * i - 40, 200, true));
            Assert.Equal((InputDirection)(i + 9), swipe(90 * i + 40, 200, true));
        }
        // At 40 pixels a straight upward swipe is too short to count, while the 200 pixel swipes
        // above do count.
        Assert.Equal(InputDirection.Neutral, swipe(90, 40, true));
    }

    [Fact]
    public void HoldingStillAfterALeftSwipeGivesManualInputAfterTheDelay()
    {
        StartRun();
        SkaterInput input = Skater.Instance.GetComponent<SkaterInput>();
        Vector2 start = Scene.ScreenPoint(Open<GameplayMenu>().btn_starttouch);
        Engine.TouchDown(0, start);
        Engine.Step();
        Engine.TouchMove(0, start + new Vector2(-200, 0));
        Engine.Run(2 / 60f);
        Assert.False(input.HasManualInput());

        // Two frames after the left swipe are not enough, but after 0.2 seconds more of holding
        // still the input becomes a plain manual, not a nose manual.
        Engine.Run(0.2f);
        Assert.True(input.HasManualInput());
        Assert.False(input.HasNoseManualInput());
    }

    // ------------------------------------------------------------------ world triggers

    [Fact]
    public void ThePlayerEnteringWorldTriggersBailsUnlocksAndSpillsGarbage()
    {
        // All three trigger boxes share one spot, so a single entry tests them together.
        Vector3 spot = new Vector3(5, 0, 0);
        TriggerBox("wall", spot).AddComponent<TriggerBail>();
        TriggerBox("billboard", spot).AddComponent<TriggerAchievement>().achievementName = AchievementName.Beefcake;
        GarbageFx bin = TriggerBox("bin", spot).AddComponent<GarbageFx>();
        bin.garbageFx = bin.gameObject.AddComponent<ParticleSystem>();
        // A ball with a plain collider entering the boxes sets off none of them, which shows that
        // they react only to the skater.
        GameObject ball = new GameObject("ball");
        ball.AddComponent<Collider>();

        ball.transform.position = spot;
        Engine.Step();
        Assert.NotEqual(SkateState.Bailed, Skater.Instance.skateState);
        Assert.False(AchievementManager.Instance.IsUnlocked(AchievementName.Beefcake));
        Assert.False(bin.garbageFx.isPlaying);

        // The skater's entry sets off all three at once: the bail, the Beefcake unlock and the
        // garbage particles.
        Scene.Skater.transform.position = spot;
        Engine.Step();
        Assert.Equal(SkateState.Bailed, Skater.Instance.skateState);
        Assert.True(AchievementManager.Instance.IsUnlocked(AchievementName.Beefcake));
        Assert.True(bin.garbageFx.isPlaying);
    }

    // ------------------------------------------------------------------ helpers

    static GameObject TriggerBox(string name, Vector3 position)
    {
        GameObject box = new GameObject(name);
        box.transform.position = position;
        // Scale 2 makes the box a 2 by 2 by 2 volume centred on the position.
        box.transform.localScale = new Vector3(2, 2, 2);
        // Marking the collider as a trigger makes it report entries instead of blocking bodies.
        box.AddComponent<Collider>().isTrigger = true;
        return box;
    }

    /// <summary>
    /// Sees the skater's ollie input during the frame it is raised, before LateUpdate clears it.
    /// </summary>
    class OllieProbe : MonoBehaviour
    {
        /// <summary>
        /// The flag is latched with an OR so that it stays true after LateUpdate clears the ollie
        /// input.
        /// </summary>
        public bool ollie;

        void Update()
        {
            ollie |= Skater.Instance.GetComponent<SkaterInput>().HasOllieInput();
        }
    }
}
