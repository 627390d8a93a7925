/*
 * Drives the scene through the player's progress features the way a player would. Each test
 * presets profile values, stats or save data, then opens a menu by a state change or through the
 * app's flow. It advances simulated time with Engine.Run or Engine.Step and taps buttons reached
 * by field or by child name. Results are read back from coins and sodas, the saved stats, the
 * current menu state and which named clip is playing. The asserts assume each test begins on an
 * empty profile, with no coins and reward index 0. The slot machine and stats menu ignore taps
 * just after they open, so their helpers wait before returning the menu.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The player's progress between runs: daily rewards, the dev panel, the bonus slot machine, stat
/// upgrades, the short-run picker and the outfits and boards.
/// </summary>
public class ProgressTests : SceneTest
{
    static int Coins
    {
        get { return Profile.Instance.GetCoins(); }
    }

    /// <summary>
    /// Saved value of a stat, without what the worn outfit and board add: wearing flame and punk
    /// makes GetStat give grind 3 while this still gives 0.
    /// </summary>
    static int StatOf(Stat stat)
    {
        return PlayerStats.Instance.GetUnmodifiedPlayerStat(stat);
    }

    /// <summary>
    /// True only while some audio source under SoundManager is playing a clip of that name, so
    /// these checks come right after the tap that should start the sound.
    /// </summary>
    static bool Playing(string clip)
    {
        return SoundManager.Instance.GetComponentsInChildren<AudioSource>().Any(s => s.isPlaying && s.clip.name == clip);
    }

    // ------------------------------------------------------------------ daily rewards

    static DailyRewardManager OpenDailyRewards(int nextIndex, TimeSpan sinceLastReward)
    {
        // Both values are set before the state change, and the one Engine.Step that follows lets
        // the screen open and lay out its days from them.
        Profile.Instance.SetNextDailyRewardIndex(nextIndex);
        Profile.Instance.SetLastDailyRewardDateTime(DateTime.Now - sinceLastReward);
        MenuManager.Instance.ChangeState(MenuState.DailyRewardsMenu);
        Engine.Step();
        return Open<DailyRewardManager>();
    }

    static GameObject Day(DailyRewardManager screen, int day, string part)
    {
        return screen.transform.Find("dayblocks/dayblock" + day + "/" + part).gameObject;
    }

    static GameObject CollectButton(DailyRewardManager screen, int day)
    {
        // Days count from 1 while the reward index counts from 0: index 2 offers day 3's button.
        return Day(screen, day, "btn_collect" + day);
    }

    [Fact]
    public void CollectingDayOneAddsFiftyEarnedCoinsAndReturnsToTheMainMenuTwoSecondsLater()
    {
        DailyRewardManager screen = Open<DailyRewardManager>();
        Engine.Run(0.5f);
        Tap(CollectButton(screen, 1));

        // Day 1 pays 50 coins, added both to the balance and to the CoinsEarned stat.
        Assert.Equal(50, Coins);
        Assert.Equal(50, StatOf(Stat.CoinsEarned));
        Assert.True(Playing("UIStoreCoins01"));
        // The collect moves the index from 0 to 1 and stamps now as the last reward time.
        Assert.Equal(1, Profile.Instance.GetNextDailyRewardIndex());
        Assert.InRange(Profile.Instance.GetTimeSpanSinceLastDailyReward().TotalMinutes, 0, 1);
        Assert.False(CollectButton(screen, 1).activeSelf);

        // Escape sets QuitRequested but does not leave the screen; the move to the main menu comes
        // 1.5 + 0.5 = 2 s after the collect tap.
        Engine.PressKey(KeyCode.Escape);
        Engine.Run(1.5f);
        Assert.True(Engine.QuitRequested);
        Assert.Equal(MenuState.DailyRewardsMenu, Screen);
        Engine.Run(0.5f);
        Assert.Equal(MenuState.MainMenu, Screen);
    }

    [Fact]
    public void TheStreakHoldsForADayBreaksAfterTwoWaitsAfterTodaysRewardAndDayFiveGivesADrink()
    {
        // 25 hours after the last reward the streak holds: index 2 stays, day 3 is offered as
        // today and earlier days are closed.
        DailyRewardManager screen = OpenDailyRewards(2, TimeSpan.FromHours(25));
        Assert.Equal(2, Profile.Instance.GetNextDailyRewardIndex());
        Assert.True(CollectButton(screen, 3).activeSelf);
        Assert.Equal("Today", Day(screen, 3, "day").GetComponent<exSpriteFont>().text);
        Assert.False(CollectButton(screen, 1).activeSelf);

        // Two days after, the streak is broken: index 3 is reset to 0, so day 1 opens and day 4
        // does not.
        screen = OpenDailyRewards(3, TimeSpan.FromDays(2));
        Assert.Equal(0, Profile.Instance.GetNextDailyRewardIndex());
        Assert.True(CollectButton(screen, 1).activeSelf);
        Assert.False(CollectButton(screen, 4).activeSelf);

        // One hour after, today's reward is already taken: day 3 shows Tomorrow and no day can be
        // collected.
        screen = OpenDailyRewards(2, TimeSpan.FromHours(1));
        Assert.Equal("Tomorrow", Day(screen, 3, "day").GetComponent<exSpriteFont>().text);
        Assert.All(Enumerable.Range(1, 5), day => Assert.False(CollectButton(screen, day).activeSelf));
        // With nothing to collect the screen closes by itself about five seconds after opening:
        // still up at 4.9 s, main menu by 5.1 s.
        Engine.Run(4.9f);
        Assert.Equal(MenuState.DailyRewardsMenu, Screen);
        Engine.Run(0.2f);
        Assert.Equal(MenuState.MainMenu, Screen);

        // Four soda rewards are already counted; from that count this day 5 collect also unlocks
        // Skateboarding_Is_Fun.
        SaveData.SetInt("collectedSodaRewardCount", 4);
        screen = OpenDailyRewards(4, TimeSpan.FromHours(30));
        Engine.Run(0.5f);
        Tap(CollectButton(screen, 5));
        Assert.Equal(1, Profile.Instance.GetSodas());
        Assert.Equal(1, StatOf(Stat.SodasEarned));
        Assert.True(Playing("UIStoreCans"));
        Assert.True(AchievementManager.Instance.IsUnlocked(AchievementName.Skateboarding_Is_Fun));
        // After day 5 the index wraps from 4 to 0.
        Assert.Equal(0, Profile.Instance.GetNextDailyRewardIndex());
        Assert.False(CollectButton(screen, 1).activeSelf);

        // Day 1 comes round again tomorrow, not on the day 5 was collected.
        screen = OpenDailyRewards(0, TimeSpan.Zero);
        Assert.Equal("Tomorrow", Day(screen, 1, "day").GetComponent<exSpriteFont>().text);
        Engine.Run(5.1f);
        Assert.Equal(MenuState.MainMenu, Screen);
    }

    // ------------------------------------------------------------------ dev panel

    DevPanel OpenDevPanel()
    {
        // Debug options are switched on before the run starts; the panel is then reached from the
        // pause menu.
        AppManager.Instance.AllowDebugOptions = true;
        StartRun();
        Tap(Open<GameplayMenu>().btn_pause);
        Tap(Open<PauseMenu>().btn_devpanel);
        return Open<DevPanel>();
    }

    static void Press(DevPanel panel, string button)
    {
        Tap(panel.transform.Find(button).gameObject);
    }

    [Fact]
    public void TheDevPanelOpensFromThePauseMenuChangesCoinsAndDrinksAndCloses()
    {
        Profile.Instance.AddCoins(500, true);
        Profile.Instance.AddSodas(5, true);
        DevPanel panel = OpenDevPanel();
        PauseMenu pause = Open<PauseMenu>();
        // While the panel is open the pause menu hides its resume button; exit shows it again.
        Assert.False(pause.btn_resume.activeSelf);

        Press(panel, "btn_dev_coins_add");
        // Each coin press moves 1000: 500 + 1000 = 1500, then 1500 − 1000 = 500, and 500 − 1000
        // stops at 0, not −500.
        Assert.Equal(1500, Coins);
        Press(panel, "btn_dev_coins_sub");
        Assert.Equal(500, Coins);
        Press(panel, "btn_dev_coins_sub");
        Assert.Equal(0, Coins);
        Press(panel, "btn_dev_sodas_add");
        // Drink presses move 10: 5 + 10 = 15, 15 − 10 = 5, then 5 − 10 stops at 0.
        Assert.Equal(15, Profile.Instance.GetSodas());
        Press(panel, "btn_dev_sodas_sub");
        Press(panel, "btn_dev_sodas_sub");
        Assert.Equal(0, Profile.Instance.GetSodas());

        Press(panel, "btn_dev_exit");
        Assert.Null(Open<DevPanel>());
        Assert.True(pause.btn_resume.activeSelf);
        Assert.True(pause.btn_devpanel.activeSelf);
        Tap(pause.btn_resume);
        Assert.Equal(MenuState.Playing, Screen);
    }

    [Fact]
    public void TheDevLevelStaysBetweenOneAndTheTopLevelAndIsSavedOnApply()
    {
        int top = XPData.GetMaxLevel();
        Profile.Instance.SetLevel(top - 1);
        DevPanel panel = OpenDevPanel();
        // The level field starts at the saved level.
        Assert.Equal((top - 1).ToString(), panel.value_skiplvl.text);

        Press(panel, "btn_dev_skiplvl_plus");
        Press(panel, "btn_dev_skiplvl_plus");
        // Two presses from top − 1 stop at top, not top + 1, and the profile keeps its old level
        // until apply.
        Assert.Equal(top.ToString(), panel.value_skiplvl.text);
        Assert.Equal(top - 1, Profile.Instance.GetLevel());
        Press(panel, "btn_dev_skiplvl_apply");
        Assert.Equal(top, Profile.Instance.GetLevel());

        for (int i = 0; i < top; i++)
        {
            Press(panel, "btn_dev_skiplvl_minus");
        }
        // Pressing minus top times from top stops at 1, never 0.
        Assert.Equal("1", panel.value_skiplvl.text);
        Press(panel, "btn_dev_skiplvl_apply");
        Assert.Equal(1, Profile.Instance.GetLevel());
    }

    [Fact]
    public void DevButtonsMaxAndClearTheStatsToggleTheFpsAndDeleteTheSave()
    {
        DevPanel panel = OpenDevPanel();
        Press(panel, "btn_dev_maxstats_on");
        // On sets every upgrade stat to 10 and off sets each back to 0.
        Assert.All(PlayerStats.UpgradeStats, stat => Assert.Equal(10, StatOf(stat)));
        Press(panel, "btn_dev_maxstats_off");
        Assert.All(PlayerStats.UpgradeStats, stat => Assert.Equal(0, StatOf(stat)));

        exSpriteFont fps = GameObject.Find("OnScreenError").GetComponent<HUDFPS>().fpsText;
        Press(panel, "btn_dev_fps");
        // The button toggles the HUDFPS text between an FPS reading and an empty string.
        Assert.StartsWith("FPS", fps.text);
        Press(panel, "btn_dev_fps");
        Assert.Equal(string.Empty, fps.text);

        Profile.Instance.AddCoins(300, true);
        // This is 1 because OpenDevPanel started a run, which counted a game.
        Assert.Equal(1, StatOf(Stat.TotalGamesPlayed));
        Press(panel, "btn_dev_playerprefs");
        // btn_dev_playerprefs wipes the save: the 300 coins and the games-played count both go
        // back to 0.
        Assert.Equal(0, Coins);
        Assert.Equal(0, StatOf(Stat.TotalGamesPlayed));
    }

    // ------------------------------------------------------------------ slot machine

    static SlotMachine OpenSlots()
    {
        AppManager.Instance.GoTo(AppState.Endless);
        // 0.8 s is past the half second after opening in which Go Skate is ignored.
        Engine.Run(0.8f);
        return Open<SlotMachine>();
    }

    static BonusType[] Bonuses(SlotMachine slots)
    {
        return slots.slotReels.Select(reel => reel.bonusItem.bonusType).ToArray();
    }

    [Fact]
    public void AFreeSpinGivesThreeBonusesReSpinsDoubleInPriceAndAnUpgradeEndsThem()
    {
        ScoreTracker score = Skater.Instance.GetComponent<ScoreTracker>();
        SlotMachine slots = OpenSlots();
        Tap(slots.btnSpin);
        // The first spin on an empty profile is free: the balance stays 0, the spin time is
        // stamped as now and Go Skate is hidden while the reels run.
        Assert.Equal(0, Coins);
        Assert.InRange((DateTime.Now - Profile.Instance.GetLastSpinDateTime()).TotalMinutes, 0, 1);
        Assert.False(slots.btnGoSkate.activeSelf);

        Engine.Run(2.5f);
        // Once the reels stop, the next spin is priced 100, since the free spin was just used.
        Assert.Equal("100", slots.spinBtnMsg.text);
        BonusType[] bonuses = Bonuses(slots);
        Assert.Equal(3, bonuses.Distinct().Count());
        // Each of the three drawn bonuses is at level 1 and every other bonus type at 0.
        Assert.All(Enum.GetValues<BonusType>(), bonus => Assert.Equal(bonuses.Contains(bonus) ? 1 : 0, score.GetBonusLevel(bonus)));
        Assert.True(slots.btnReSpin.activeSelf);

        Profile.Instance.AddCoins(100, true);
        Engine.Run(0.5f);
        Tap(slots.btnReSpin);
        // Re-spins double in price: 100 − 25 = 75 with 50 shown next, then 75 − 50 = 25 with 100
        // shown next.
        Assert.Equal(75, Coins);
        Assert.Equal("50", slots.lbl_respin_cost.text);
        Engine.Run(3f);
        Tap(slots.btnReSpin);
        Assert.Equal(25, Coins);
        Assert.Equal("100", slots.lbl_respin_cost.text);
        Engine.Run(3f);
        Tap(slots.btnReSpin);
        // A 100-coin re-spin with 25 coins fails: the error clip plays, nothing is charged and Go
        // Skate comes back.
        Assert.True(Playing("UIMenuError"));
        Assert.Equal(25, Coins);
        Assert.True(slots.btnGoSkate.activeSelf);

        // Upgrading reel 2 takes the last 25 coins, raises its bonus to level 2, disables that
        // button's collider and ends re-spins.
        Tap(slots.btnUpgrade2.parent);
        BonusType upgraded = slots.slotReels[1].bonusItem.bonusType;
        Assert.Equal(2, score.GetBonusLevel(upgraded));
        Assert.Equal(0, Coins);
        Assert.Equal("UPGRADED!", slots.btnUpgrade2.label.text);
        Assert.False(slots.btnUpgrade2.parent.collider.enabled);
        Assert.False(slots.btnReSpin.activeSelf);

        Tap(slots.btnGoSkate);
        Assert.Equal(MenuState.Playing, Screen);
    }

    [Fact]
    public void WithinFifteenMinutesOfTheFreeSpinASpinCostsAHundredAndTheLabelCountsDown()
    {
        Profile.Instance.SetLastSpinDateTime(DateTime.Now - new TimeSpan(0, 0, 3, 20, 100));
        Profile.Instance.AddCoins(60, true);
        SlotMachine slots = OpenSlots();
        // 3 min 20.1 s after the free spin the countdown reads 15:00 − 3:20.1 = 11:39.9, shown as
        // 11:39.
        Assert.Equal("11:39", slots.nextTimeMsg.text);
        Assert.Equal("100", slots.spinBtnMsg.text);

        Tap(slots.btnSpin);
        // 60 coins are short of 100: the error clip plays, no coins go and Go Skate stays shown.
        Assert.True(Playing("UIMenuError"));
        Assert.Equal(60, Coins);
        Assert.True(slots.btnGoSkate.activeSelf);

        // A double tap spins once.
        Profile.Instance.AddCoins(140, true);
        Scene.Tap(slots.btnSpin);
        Tap(slots.btnSpin);
        // 200 − 100 = 100: the two taps charge a single spin.
        Assert.Equal(100, Coins);
        Assert.False(slots.btnGoSkate.activeSelf);
    }

    [Fact]
    public void TheManualBonusIsNeverDrawnWhileManualIsLocked()
    {
        Profile.Instance.AddCoins(10000, true);
        SlotMachine slots = OpenSlots();
        Tap(slots.btnSpin);
        // Eight re-spins cost 25 + 50 + … + 3200 = 6375, within the 10000 coins, and each 3 s wait
        // lets the reels stop before the bonuses are read.
        for (int spin = 0; spin < 8; spin++)
        {
            Engine.Run(3f);
            Assert.DoesNotContain(BonusType.ManualTrick, Bonuses(slots));
            Tap(slots.btnReSpin);
        }
    }

    [Fact]
    public void GoSkateIsIgnoredForHalfASecondAndCloseGoesToTheMainMenu()
    {
        AppManager.Instance.GoTo(AppState.Endless);
        Engine.Run(0.25f);
        SlotMachine slots = Open<SlotMachine>();
        // 0.25 s after the endless start Go Skate does nothing, while Close still works.
        Tap(slots.btnGoSkate);
        Assert.Equal(MenuState.SlotsMenu, Screen);
        Tap(slots.btnClose);
        Assert.Equal(MenuState.MainMenu, Screen);
    }

    // ------------------------------------------------------------------ stat upgrades

    static StatsMenu OpenStats()
    {
        MenuManager.Instance.ChangeState(MenuState.StatsMenu);
        // 0.7 s is past the time after opening in which a plus tap is ignored: a tap at 0.35 s is
        // dropped and one at 0.65 s counts.
        Engine.Run(0.7f);
        return Open<StatsMenu>();
    }

    [Fact]
    public void BuyingUpgradesChargesEachRowsPriceAndOkCommitsThem()
    {
        Profile.Instance.AddCoins(350, true);
        MenuManager.Instance.ChangeState(MenuState.StatsMenu);
        Engine.Run(0.35f);
        StatsMenu stats = Open<StatsMenu>();
        // At 0.35 s this tap is ignored and nothing is charged.
        Tap(stats.ollieStat.plus_button);
        Assert.Equal(350, Coins);

        Engine.Run(0.3f);
        Tap(stats.ollieStat.plus_button);
        // At 0.65 s the tap counts: ollie level 1 costs 100 and level 2 will cost 200, and the
        // saved stat changes at once, before OK.
        Assert.Equal(250, Coins);
        Assert.Equal(1, StatOf(Stat.StatOllie));
        Assert.Equal("200", stats.ollieStat.price.text);
        // Speed level 1 also costs 100: 250 − 100 = 150.
        Tap(stats.speedStat.plus_button);
        Assert.Equal(150, Coins);
        Assert.Equal(1, StatOf(Stat.StatSpeed));

        Engine.Run(0.5f);
        // Speed level 2 costs 200, more than the 150 left, so the error clip plays and nothing
        // changes.
        Tap(stats.speedStat.plus_button);
        Assert.True(Playing("UIMenuError"));
        Assert.Equal(150, Coins);
        Assert.Equal(1, StatOf(Stat.StatSpeed));

        // Minus refunds the 100 and, back at the saved value 0, hides itself.
        Tap(stats.ollieStat.minus_button);
        Assert.Equal(250, Coins);
        Assert.Equal(0, StatOf(Stat.StatOllie));
        Assert.False(stats.ollieStat.minus_button.activeSelf);

        // OK commits: the pending purchase count is cleared, the photo clip plays and Beefcake is
        // unlocked.
        Tap(stats.transform.Find("btn_OK").gameObject);
        Assert.Equal(0, stats.speedStat.GetPurchaseAmount());
        Assert.True(Playing("HUDPhoto"));
        Assert.True(AchievementManager.Instance.IsUnlocked(AchievementName.Beefcake));
    }

    [Fact]
    public void ARowStaysBetweenItsSavedValueAndTen()
    {
        PlayerStats.Instance.SetStat(Stat.StatTrick, 10);
        PlayerStats.Instance.SetStat(Stat.StatOllie, 3);
        Profile.Instance.AddCoins(1000, true);
        StatsMenu stats = OpenStats();
        // A stat at 10 shows Maxed! and refuses plus with the error clip.
        Assert.Equal("Maxed!", stats.trickStat.price.text);
        Tap(stats.trickStat.plus_button);
        Assert.True(Playing("UIMenuError"));
        Assert.Equal(1000, Coins);
        Assert.Equal(10, StatOf(Stat.StatTrick));

        // Minus is hidden at the saved value 3; ollie level 4 costs 500, so 1000 − 500 = 500.
        Assert.False(stats.ollieStat.minus_button.activeSelf);
        Tap(stats.ollieStat.plus_button);
        Assert.Equal(500, Coins);
        Scene.Tap(stats.ollieStat.minus_button); // a double tap: both land before the first is handled
        Tap(stats.ollieStat.minus_button);
        // The double minus refunds once: back to 1000 coins and the saved 3, not 2.
        Assert.Equal(1000, Coins);
        Assert.Equal(3, StatOf(Stat.StatOllie));
        Assert.False(stats.ollieStat.minus_button.activeSelf);
    }

    [Theory]
    [InlineData("btn_exitmain", MenuState.MainMenu)]
    [InlineData("btn_retry", MenuState.SlotsMenu)]
    public void LeavingTheStatsMenuCommitsThePurchaseAndMovesOn(string button, MenuState next)
    {
        Profile.Instance.AddCoins(100, true);
        StatsMenu stats = OpenStats();
        Tap(stats.grindStat.plus_button);
        // Either exit button commits the grind level bought with the 100 coins before changing
        // menus.
        Tap(stats.transform.Find(button).gameObject);
        Assert.Equal(next, Screen);
        Assert.Equal(1, StatOf(Stat.StatGrind));
        Assert.Equal(0, stats.grindStat.GetPurchaseAmount());
    }

    [Fact]
    public void ThePerkAlertShowsForThreeSecondsOnlyWhenAllStatsAreMaxed()
    {
        PlayerStats.Instance.SetStat(Stat.StatOllie, 10);
        StatsMenu stats = OpenStats();
        // One maxed stat is not enough for the alert.
        Assert.False(stats.box_perk_alert.activeSelf);

        foreach (Stat stat in PlayerStats.UpgradeStats)
        {
            PlayerStats.Instance.SetStat(stat, 10);
        }
        stats = OpenStats();
        Engine.Run(2.2f);
        // OpenStats already waited 0.7 s, so the alert is up 2.9 s after opening and gone by 3.1
        // s.
        Assert.True(stats.box_perk_alert.activeSelf);
        Engine.Run(0.2f);
        Assert.False(stats.box_perk_alert.activeSelf);
    }

    // ------------------------------------------------------------------ short runs

    static ShortRunMenu OpenShortRuns()
    {
        MenuManager.Instance.ChangeState(MenuState.ShortRunMenu);
        Engine.Step();
        return Open<ShortRunMenu>();
    }

    static string[] Spots(ShortRunMenu menu, Func<GameObject, string> read)
    {
        return new[] { menu.btnSpot0, menu.btnSpot1, menu.btnSpot2 }.Select(read).ToArray();
    }

    static string Title(GameObject spot)
    {
        return spot.transform.Find("title").GetComponent<exSpriteFont>().text;
    }

    static string Picture(GameObject spot)
    {
        // A spot's picture is read as the name of its icon renderer's material.
        return spot.transform.Find("icon").renderer.material.name;
    }

    [Fact]
    public void AShortRunStartsAtTheChosenSpotAndRecordsTheDistanceSkated()
    {
        ShortRunMenu menu = OpenShortRuns();
        // City 1 is shown first, its spots titled 1 to 3 with pictures short_run_0 to short_run_2.
        Assert.Equal(new[] { "City 1 Spot 1", "City 1 Spot 2", "City 1 Spot 3" }, Spots(menu, Title));
        Assert.Equal(new[] { "short_run_0", "short_run_1", "short_run_2" }, Spots(menu, Picture));
        // The player picks a city first, from the city list on screen.
        Assert.Equal(menu.onScreenLocation.transform.position, menu.citiesSubMenu.transform.position);
        // btnCity2 picks the third city, whose pictures run 6 to 8 at three spots per city, and
        // its spots list slides onto the screen.
        Tap(menu.btnCity2);
        Assert.Equal(new[] { "City 3 Spot 1", "City 3 Spot 2", "City 3 Spot 3" }, Spots(menu, Title));
        Assert.Equal(new[] { "short_run_6", "short_run_7", "short_run_8" }, Spots(menu, Picture));
        Assert.Equal(menu.onScreenLocation.transform.position, menu.spotsSubMenu.transform.position);

        Tap(menu.btnSpot1);
        // City index 2 and spot index 1 give run 2 × 3 + 1 = 7.
        Assert.Equal(7, ShortRunManager.Instance.currentShortRunID);
        Assert.Equal(MenuState.SlotsMenu, Screen);
        Engine.Run(0.5f);
        Tap(Open<SlotMachine>().btnGoSkate);
        Assert.Equal(MenuState.Playing, Screen);
        Assert.NotNull(Open<GameplayMenu>());
        Assert.True(ShortRunManager.Instance.enabled);
        // The short-run manager is on and the skater starts at run 7's position.
        Assert.Equal(ShortRunManager.Instance.shortRunList[7].transform.position, Skater.Instance.transform.position);

        Skater.Instance.transform.position += Vector3.right * 120; // as if skated
        Tap(Open<GameplayMenu>().btn_pause);
        Tap(Open<PauseMenu>().btnExitToMain.gameObject);
        Engine.Run(1f);
        Tap(Open<PauseMenu>().btnYesMain.gameObject);
        Assert.Equal(MenuState.MainMenu, Screen);
        // Moving the skater 120 units right is recorded as 120 distance once the run ends, and
        // leaving turns the short-run manager off.
        Assert.Equal(120, StatOf(Stat.TotalDistance));
        Assert.False(ShortRunManager.Instance.enabled);
    }

    [Fact]
    public void BackFromACitysSpotsReturnsToTheCities()
    {
        ShortRunMenu menu = OpenShortRuns();
        Tap(menu.btnCity1);
        Tap(menu.btnBack);
        Assert.Equal(MenuState.ShortRunMenu, Screen);
        // Back from a city's spots stays in ShortRunMenu and brings the cities list back on
        // screen, with the select clip.
        Assert.Equal(menu.onScreenLocation.transform.position, menu.citiesSubMenu.transform.position);
        Assert.True(Playing("UISelect"));
    }

    [Theory]
    [InlineData(0, MenuState.ShopSubMenu)]
    [InlineData(1, MenuState.FreeCoinsMenu)]
    [InlineData(2, MenuState.MainMenu)]
    public void TheShortRunMenusShopFreeAndBackButtonsLeaveIt(int button, MenuState next)
    {
        ShortRunMenu menu = OpenShortRuns();
        // The index picks shop, free coins or back, matching the InlineData rows.
        Tap(new[] { menu.btnShop, menu.btnFree, menu.btnBack }[button]);
        Assert.Equal(next, Screen);
    }

    // ------------------------------------------------------------------ outfits and boards

    [Fact]
    public void WearingAnItemAppliesItsPerkAndAnUnknownNameChangesNoPerk()
    {
        CasManager cas = CasManager.Instance;
        PlayerStats.Instance.SetStat(Stat.StatSpeed, 5);
        cas.SetCurrentBoard("flame");
        cas.SetCurrentOutfit("punk");
        // Flame and punk together raise grind to 3 above the saved 0, leave speed at its 5 and set
        // the ollie charge time multiplier to 0.8.
        Assert.Equal(3, PlayerStats.Instance.GetStat(Stat.StatGrind));
        Assert.Equal(5, PlayerStats.Instance.GetStat(Stat.StatSpeed));
        Assert.Equal(0, StatOf(Stat.StatGrind));
        Assert.Equal(0.8f, PerkManager.Instance.GetOllieChargeTimeMultiplier());
        Assert.Equal("punk", cas.GetCurrentOutfitStruct().description);
        Assert.Equal("flame", cas.GetCurrentBoardStruct().description);

        // An unknown outfit name is still stored, but its struct falls back to dude's entry and
        // the perk set by punk stays.
        cas.SetCurrentOutfit("ghost");
        Assert.Equal("ghost", cas.GetCurrentOutfit());
        Assert.Equal(0.8f, PerkManager.Instance.GetOllieChargeTimeMultiplier());
        Assert.Equal("dude", cas.GetCurrentOutfitStruct().description);

        cas.SetCurrentBoard("dude");
        cas.SetCurrentOutfit("dude");
        // Dude on both removes the perks: grind 0 and charge multiplier 1.
        Assert.Equal(0, PlayerStats.Instance.GetStat(Stat.StatGrind));
        Assert.Equal(1f, PerkManager.Instance.GetOllieChargeTimeMultiplier());
    }

    [Fact]
    public void FreeItemsAreOwnedAndOthersOnlyOnceBought()
    {
        CasManager cas = CasManager.Instance;
        // Dude outfit and board are owned from the start; punk and flame are not.
        Assert.True(cas.IsOutfitOwned("dude"));
        Assert.True(cas.IsBoardOwned("dude"));
        Assert.False(cas.IsOutfitOwned("punk"));
        Assert.False(cas.IsBoardOwned("flame"));

        // Buying an outfit and setting the bought boards list both make those items owned and
        // leave others unowned.
        cas.PurchaseOutfit("punk");
        cas.SetPurchasedBoards(new[] { "flame" });
        Assert.True(cas.IsOutfitOwned("punk"));
        Assert.True(cas.IsBoardOwned("flame"));
        Assert.False(cas.IsOutfitOwned("ghost"));
    }

    [Fact]
    public void TheStartChecksKeepOnlyAvailableItems()
    {
        CasManager cas = CasManager.Instance;
        // An outfit named retired is worn, and flame, boards[1], is made unavailable before the
        // check.
        cas.SetCurrentOutfit("retired");
        cas.SetCurrentBoard("flame");
        cas.boards[1].isAvailableToPlayers = false;
        cas.CheckForObsoleteOutfitAndBoard();
        // Both fall back to dude, and the grind bonus is gone.
        Assert.Equal("dude", cas.GetCurrentOutfit());
        Assert.Equal("dude", cas.GetCurrentBoard());
        Assert.Equal(0, PlayerStats.Instance.GetStat(Stat.StatGrind));

        cas.CustomOutfitOnStart = "punk";
        cas.CustomBoardOnStart = "flame";
        // Custom start items are taken only when available: punk is worn with its 0.8 multiplier,
        // while flame, still unavailable, leaves the board at dude.
        cas.CheckForCustomOutfitAndBoard();
        Assert.Equal("punk", cas.GetCurrentOutfit());
        Assert.Equal(0.8f, PerkManager.Instance.GetOllieChargeTimeMultiplier());
        Assert.Equal("dude", cas.GetCurrentBoard());
    }
}
