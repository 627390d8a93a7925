/*
 * Assembles the whole playable scene in code and gives the driver two helpers to act on it. Build
 * hangs cameras, the skater, the world spots and the manager components under one root, and hands
 * MenuManager a table pairing each MenuState with a prefab made by the screen builders further
 * down. Each screen builder starts from ScreenPrefab, adds children through Node, Button, Font,
 * Sprite and Fx, and stores them in the screen script's public fields. Tap turns an object's
 * position into a screen point through the GUI camera, and Open finds a screen by its class name.
 * Prefab names, child names and the GUI layout therefore have to stay in step with those lookups.
 */
using System;
using UnityEngine;

/// <summary>
/// The engine's part that a scene file plays in Unity: the cameras, the managers, the skater and
/// the world, and one prefab per screen for MenuManager. The objects are built under an inactive
/// root and then activated, so every script wakes with its fields set, as when a scene loads. The
/// art is blank: sprites and sounds are placeholders named as the scripts look them up.
/// </summary>
public static class Scene
{
    /// <summary>
    /// The GUI camera looks at this point; the screens are laid out around it, in front of the
    /// world so that taps never reach the world's colliders.
    /// </summary>
    public static readonly Vector3 GuiOrigin = new Vector3(0, 100, 0);

    /// <summary>
    /// Set by Build from BuildSkater and handed to GameController; it stays null until Build has
    /// run.
    /// </summary>
    public static GameObject Skater;

    /// <summary>
    /// Program calls this once, before its first Engine.Run; a second call would make a second root
    /// with its own cameras, skater and managers.
    /// </summary>
    public static void Build()
    {
        GameObject root = new GameObject("Scene");
        // Because the root is inactive before anything is added, no component added below runs
        // Awake or OnEnable until the root is activated at the end. A field assigned after that
        // activation is not yet set when its component wakes.
        root.SetActive(false);

        // The GUI camera sits 10 units in front of GuiOrigin, at (0, 100, -10). With the far plane
        // at 100 it takes in screens at z 0 and sub menus at z -2.
        GameObject guiCamera = Node("GUI Camera", root, GuiOrigin + Vector3.back * 10);
        Camera gui = guiCamera.AddComponent<Camera>();
        gui.orthographic = true;
        gui.farClipPlane = 100;
        guiCamera.AddComponent<GUICamera>();
        GameObject mainCamera = Node("Main Camera", root, new Vector3(0, 2, -10));
        // The MainCamera tag is what Unity's Camera.main looks for.
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<SkaterCamera>();
        // Built disabled, so it renders nothing until some script enables it; GameController
        // receives it as bailcam.
        Camera bailCamera = Node("Ragdoll Camera", root, new Vector3(0, 2, -10)).AddComponent<Camera>();
        bailCamera.enabled = false;

        Skater = BuildSkater(root);
        GameObject onScreenError = Node("OnScreenError", root, GuiOrigin + new Vector3(0, 4.5f, -3));
        onScreenError.AddComponent<exSpriteFont>();
        onScreenError.AddComponent<OnScreenError>();
        // The fps label is a child half a unit below the error text.
        onScreenError.AddComponent<HUDFPS>().fpsText = Font("fps", onScreenError, 0, -0.5f);

        GameObject managers = Node("Managers", root, Vector3.zero);
        managers.AddComponent<FingerGestures>();
        managers.AddComponent<FPSTracker>();
        managers.AddComponent<TimeManager>();
        managers.AddComponent<Profile>();
        managers.AddComponent<PlayerStats>();
        managers.AddComponent<PerkManager>();
        managers.AddComponent<AchievementManager>();
        // Clips makes one clip per enum member, named after the member, in the order the enums are
        // passed: all UISound names first, then HUDSound, VOSound, SFXSound and SPFXSound. A
        // member added to one of these enums gets its clip here with no further change.
        managers.AddComponent<SoundManager>().clips = Clips(typeof(UISound), typeof(HUDSound), typeof(VOSound), typeof(SFXSound), typeof(SPFXSound));
        MusicManager music = Node("Music", root, Vector3.zero).AddComponent<MusicManager>();
        music.songs = Clips(typeof(SongName));
        // 22050 samples at 44100 Hz in one channel make a half-second clip, the same length Clips
        // uses.
        music.ambienceClip = AudioClip.Create("ambience", 22050, 1, 44100, false);
        managers.AddComponent<EveryplayManager>();
        managers.AddComponent<MenuManager>().menuPrefabs = MenuPrefabs();
        managers.AddComponent<AppManager>();
        managers.AddComponent<SessionManager>();
        // ShortRunSpots parents its nine spots to root as well, so they wake together with the
        // managers.
        managers.AddComponent<ShortRunManager>().shortRunList = ShortRunSpots(root);
        managers.AddComponent<TutorialManager>();
        managers.AddComponent<GoalManager>().goalSets = GoalSets();
        managers.AddComponent<SponsorPay.SponsorPayPluginMonoBehaviour>();
        AdManager adManager = managers.AddComponent<AdManager>();
        adManager.btn_ad_free_reminder = Engine.Asset("btn_ad_free_reminder");
        CasManager casManager = managers.AddComponent<CasManager>();
        // Only two outfits and two boards exist. The first of each leaves every cost at its
        // default, while the second is priced in coins for the outfit and in sodas for the board,
        // so each currency has something to buy.
        casManager.outfits = new[]
        {
            new Outfits { description = "dude", isAvailableToPlayers = true },
            new Outfits { description = "punk", coinCost = 2500, isAvailableToPlayers = true, perkType = PerkType.OllieChargeTimeMultiplier, perkAmount = 0.8f },
        };
        casManager.boards = new[]
        {
            new Boards { description = "dude", isAvailableToPlayers = true },
            new Boards { description = "flame", sodaCost = 10, isAvailableToPlayers = true, perkType = PerkType.SetAllStatsPct, perkAmount = 0.3f },
        };
        managers.AddComponent<PowerUpScript>();
        managers.AddComponent<StatCalculations>();
        // GameController gets the same Camera the GUICamera component sits on, the Skater built
        // above and the disabled ragdoll camera; all three are assigned before the root is
        // activated.
        GameController gameController = managers.AddComponent<GameController>();
        gameController.guiCamera = gui;
        gameController.m_skater = Skater;
        gameController.bailcam = bailCamera;

        root.SetActive(true);
    }

    /// <summary>
    /// The screen point a finger touches to hit the object, through the GUI camera.
    /// </summary>
    public static Vector2 ScreenPoint(GameObject target)
    {
        Camera camera = GUICamera.Instance.camera;
        // The offset is taken from the camera's own position rather than from GuiOrigin. Only x
        // and y are used, because depth does not change where an object appears in an orthographic
        // view.
        Vector3 offset = target.transform.position - camera.transform.position;
        float halfHeight = camera.orthographicSize;
        // Multiplying before dividing keeps the sum in float; Screen.width / Screen.height on its
        // own would be integer division, giving 1 for 800 / 600.
        float halfWidth = halfHeight * Screen.width / Screen.height;
        // Maps -half to +half on each axis onto 0 to the screen size, counted from the
        // bottom-left. With orthographicSize 5 on an 800 by 600 screen, halfWidth is 6.667.
        // SlotMachine's btnSpin, at local (0, -3.5) from GuiOrigin, then gives x = (0 + 1) / 2 *
        // 800 = 400 and y = (-3.5 / 5 + 1) / 2 * 600 = 90.
        return new Vector2((offset.x / halfWidth + 1) / 2 * Screen.width, (offset.y / halfHeight + 1) / 2 * Screen.height);
    }

    public static void Tap(GameObject target)
    {
        // Only the object's centre is aimed at; the size of its collider plays no part in where
        // the finger lands.
        Engine.Tap(ScreenPoint(target));
    }

    /// <summary>
    /// The open screen of the given class, if any.
    /// </summary>
    public static T Open<T>() where T : Component
    {
        // Unity appends "(Clone)" to the name of an object made by Instantiate, so an opened
        // screen is first looked for under its class name plus that suffix, and then under the
        // plain class name. GameObject.Find only sees active objects, so a screen that is closed
        // or deactivated yields null. If two objects match, either may come back.
        GameObject menu = GameObject.Find(typeof(T).Name + "(Clone)") ?? GameObject.Find(typeof(T).Name);
        // The component is looked up on the found object itself, not on its children.
        return menu != null ? menu.GetComponent<T>() : null;
    }

    // ------------------------------------------------------------------ world

    static GameObject BuildSkater(GameObject root)
    {
        GameObject skater = Node("Skater", root, Vector3.zero);
        skater.tag = "Player";
        SkaterData data = skater.AddComponent<SkaterData>();
        // Four tiers, each 4 faster at level 0 and 6 faster at level 10 than the one before. Tier
        // 0 caps push speed at 14 and 20 and overall speed at 18 and 26, while tier 3 caps them at
        // 26 and 38, and 30 and 44. In every tier the overall cap exceeds the push cap by 4 at
        // level 0 and by 6 at level 10.
        data.speedTiers = new SpeedTier[4];
        for (int i = 0; i < data.speedTiers.Length; i++)
        {
            data.speedTiers[i] = new SpeedTier { maxPushSpeedLvl00 = 14 + 4 * i, maxPushSpeedLvl10 = 20 + 6 * i, maxOverallSpeedLvl00 = 18 + 4 * i, maxOverallSpeedLvl10 = 26 + 6 * i };
        }
        skater.AddComponent<ScoreTracker>();
        skater.AddComponent<SkaterInputTouch>();
        skater.AddComponent<ActionTracker>();
        TrickTracker trickTracker = skater.AddComponent<TrickTracker>();
        trickTracker.trickDegradationTimeout = 2;
        trickTracker.grindDegradationTimeout = 3;
        trickTracker.manualDegradationTimeout = 3;
        // The degradation tiers fall by a quarter per step, from full value down to 0.25.
        trickTracker.trickDegradationTier = new[] { 1f, 0.75f, 0.5f, 0.25f };
        skater.AddComponent<Skater>();
        skater.AddComponent<Collider>();
        return skater;
    }

    static GameObject[] ShortRunSpots(GameObject root)
    {
        // Nine spots give three cities of three spots, matching the three city and three spot
        // buttons of the ShortRunMenu built below. They stand 1000 units apart on x, from 1000 to
        // 9000.
        GameObject[] spots = new GameObject[9];
        for (int i = 0; i < spots.Length; i++)
        {
            spots[i] = Node("short_run_" + i, root, new Vector3(1000 * (i + 1), 0, 0));
            ShortRun shortRun = spots[i].AddComponent<ShortRun>();
            // Integer division and remainder split the index: i = 4 gives "City 2 Spot 2", and i =
            // 8 gives "City 3 Spot 3".
            shortRun.menuButtonTitle = "City " + (i / 3 + 1) + " Spot " + (i % 3 + 1);
            // Each material is named after its spot, from short_run_0 to short_run_8.
            shortRun.menuButtonMaterial = new Material { name = "short_run_" + i };
        }
        return spots;
    }

    static GoalSet[] GoalSets()
    {
        // A shorthand so that each goal fits on one line; it fills two sets of three goals.
        Func<string, SpecialGoalType, int, GoalData> goal = (text, type, amount) => new GoalData { description = text, goalType = type, amount = amount };
        return new[]
        {
            new GoalSet { goals = new[] { goal("Score 5,000 points", SpecialGoalType.Score, 5000), goal("Collect 50 coins", SpecialGoalType.CoinsCollected, 50), goal("Skate 500 m", SpecialGoalType.TotalDistance, 500) } },
            new GoalSet { goals = new[] { goal("Grind 50 m", SpecialGoalType.GrindDistance, 50), goal("Land a 540", SpecialGoalType.Spin540, 1), goal("Jump 3 gaps", SpecialGoalType.GapCount, 3) } },
        };
    }

    static AudioClip[] Clips(params Type[] enums)
    {
        System.Collections.Generic.List<AudioClip> clips = new System.Collections.Generic.List<AudioClip>();
        foreach (Type e in enums)
        {
            foreach (string name in Enum.GetNames(e))
            {
                clips.Add(AudioClip.Create(name, 22050, 1, 44100, false));
            }
        }
        return clips.ToArray();
    }

    // ------------------------------------------------------------------ screens

    static MenuManager.MenuPrefab[] MenuPrefabs()
    {
        // PopupMenu and TipMenu map to this one prefab object, so both states share the same
        // PopupMenu script and children, and a change to one is a change to both.
        GameObject popup = PopupMenuPrefab();
        return new[]
        {
            Prefab(MenuState.DailyRewardsMenu, DailyRewardPrefab()),
            Prefab(MenuState.SlotsMenu, SlotMachinePrefab()),
            Prefab(MenuState.Playing, GameplayPrefab()),
            Prefab(MenuState.PracticeMenu, PracticePrefab()),
            Prefab(MenuState.PauseSubMenu, PausePrefab()),
            Prefab(MenuState.SettingsMenu, SettingsPrefab()),
            Prefab(MenuState.CreditsMenu, CreditsPrefab()),
            Prefab(MenuState.EndGameMenu, EndGamePrefab()),
            Prefab(MenuState.ShopMenu, ShopPrefab()),
            Prefab(MenuState.ShopSubMenu, ShopSubMenuPrefab()),
            Prefab(MenuState.FreeCoinsMenu, FreeCoinsPrefab()),
            Prefab(MenuState.VideoAd, VideoAdPrefab()),
            Prefab(MenuState.DevPanel, DevPanelPrefab()),
            Prefab(MenuState.StatsMenu, StatsPrefab()),
            Prefab(MenuState.ShortRunMenu, ShortRunPrefab()),
            Prefab(MenuState.PopupMenu, popup),
            Prefab(MenuState.TipMenu, popup),
        };
    }

    static MenuManager.MenuPrefab Prefab(MenuState state, GameObject prefab)
    {
        return new MenuManager.MenuPrefab { state = state, prefab = prefab };
    }

    /// <summary>
    /// A screen's prefab; sub menus lie nearer the camera than the screen they open over.
    /// </summary>
    static GameObject ScreenPrefab(string name, bool isSubMenu = false)
    {
        // The names passed here, such as DailyRewardManager and SlotMachine, are the class names
        // Scene.Open searches for.
        GameObject screen = Engine.Asset(name);
        // A sub menu moves 2 units toward the GUI camera, to z -2, while an ordinary screen stays
        // at z 0.
        screen.transform.position = GuiOrigin + (isSubMenu ? Vector3.back * 2 : Vector3.zero);
        return screen;
    }

    static GameObject DailyRewardPrefab()
    {
        // Program reaches the first collect button through the path
        // dayblocks/dayblock1/btn_collect1, so these names and this nesting must stay as they are.
        GameObject screen = ScreenPrefab("DailyRewardManager");
        Node("lbl_heyskater", screen, 0, 4);
        Node("lbl_playeveryday", screen, 0, 3.5f);
        GameObject blocks = Node("dayblocks", screen, 0, 0);
        for (int i = 1; i <= 5; i++)
        {
            // The blocks stand 3 units apart from x -6 to 6: day 1 at -6, day 3 at 0 and day 5 at
            // 6.
            GameObject block = Node("dayblock" + i, blocks, -6 + 3 * (i - 1), 0);
            Font("amount", block, 0, 0);
            Node("checkbox", block, 0, 0.5f);
            Button("btn_collect" + i, block, 0, -1.5f);
            Font("day", block, 0, 1.5f);
            Node("collect_null", block, 0, -1.5f);
            Fx("CFXM3_Hit_Misc_C_coin", block);
        }
        screen.AddComponent<DailyRewardManager>();
        return screen;
    }

    static GameObject SlotMachinePrefab()
    {
        GameObject screen = ScreenPrefab("SlotMachine");
        SlotMachine slots = screen.AddComponent<SlotMachine>();
        slots.guiAtlas = Atlas("ui_btn_spinner_buy", "ui_btn_spinner_buy_grey", "ui_slotItems_doubleCoins", "ui_slotItem_grindBonus",
            "ui_slotItem_airBonus", "ui_slotItem_gapBonus", "ui_slotItem_distanceBonus", "ui_slotItem_manualBonus",
            "ui_slotItem_scoreMultplier", "ui_slotItem_minus1GetUp", "ui_slotItem_questionMark");
        slots.spinBanner = Node("spin_banner", screen, 0, 4);
        // The drink button sits three levels down, in slots_border/money_bar/btn_drink_add. Both
        // parents are at the screen's origin with scale 1, so its place on the screen is just (7,
        // 4.2).
        slots.btn_drink_add = Button("btn_drink_add", Node("money_bar", Node("slots_border", screen, 0, 0), 0, 0), 7, 4.2f);
        slots.btnGoSkate = Button("btn_goskate", screen, 5, -3.5f);
        slots.btnSpin = Button("btn_spin", screen, 0, -3.5f);
        slots.btnReSpin = Button("btn_respin", screen, -2.5f, -3.5f);
        slots.btnClose = Button("btn_close", screen, -7, 4.2f);
        slots.bonusMessage = Node("bonus_message", screen, 0, 3);
        slots.spinCoin = Node("spin_coin", screen, 0, -2.8f);
        slots.btn_free = FreeCoinsButton(screen, 7, 3);
        // These labels are children of their buttons, so they inherit each button's 1.6 by 0.8
        // scale.
        slots.lbl_respin_cost = Font("lbl_respin_cost", slots.btnReSpin, 0, 0);
        slots.spinBtnMsg = Font("spin_msg", slots.btnSpin, 0, 0);
        slots.nextTimeMsg = Font("next_time_msg", screen, 0, -4.4f);
        slots.slotReels = new SlotReel[3];
        UpgradeButton[] upgrades = new UpgradeButton[3];
        for (int i = 0; i < 3; i++)
        {
            // Reels stand at x -4, 0 and 4, each with its upgrade button 2.5 units lower, at y
            // -1.5.
            GameObject reel = Node("reel" + (i + 1), screen, -4 + 4 * i, 1);
            slots.slotReels[i] = new SlotReel { parent = reel, item = Sprite("item", reel, 0, 0), label = Font("label", reel, 0, -1), fx = Fx("fx", reel) };
            GameObject upgrade = Button("btn_upgrade" + (i + 1), screen, -4 + 4 * i, -1.5f);
            // Unlike the plain buttons, each upgrade button carries an exSprite of its own,
            // besides its item sprite child.
            upgrade.AddComponent<exSprite>();
            upgrades[i] = new UpgradeButton { parent = upgrade, item = Sprite("item", upgrade, 0, 0), label = Font("label", upgrade, 0, 0), fx = Fx("fx", upgrade), btnFx = Fx("btn_fx", upgrade) };
        }
        slots.btnUpgrade1 = upgrades[0];
        slots.btnUpgrade2 = upgrades[1];
        slots.btnUpgrade3 = upgrades[2];
        return screen;
    }

    static GameObject GameplayPrefab()
    {
        GameObject screen = ScreenPrefab("GameplayMenu");
        GameplayMenu hud = screen.AddComponent<GameplayMenu>();
        HudManager hudManager = screen.AddComponent<HudManager>();
        hud.score_hud = Node("score_hud", screen, -5, 4);
        Font("gui_distance", hud.score_hud, 0, 0);
        hudManager.guiSmallStar = Sprite("small_star", hud.score_hud, 1, 0);
        hudManager.guiSmallStar2 = Sprite("small_star2", hud.score_hud, 1.5f, 0);
        hudManager.guiSmallStarDist = Sprite("small_star_dist", hud.score_hud, 1, -0.5f);
        hud.totalScoreHUD = Font("total_score", hud.score_hud, 0, -0.5f);
        GameObject moneyBar = Node("money_bar", screen, 4, 4.3f);
        hud.guiCoins = Font("coins", moneyBar, 0, 0);
        // The coin label carries DisplayCoins, and the burst is set to spawn at the label itself;
        // the soda label below is set up the same way.
        DisplayCoins coins = hud.guiCoins.gameObject.AddComponent<DisplayCoins>();
        coins.coinEffectObject = PickupEffect("coin_effect");
        coins.coinEffectSpawnPositionObject = coins.gameObject;
        hud.guiSodaSprite = Sprite("lbl_energy", moneyBar, 1.5f, 0);
        DisplayDrinks sodas = Font("sodas", moneyBar, 2, 0).gameObject.AddComponent<DisplayDrinks>();
        sodas.sodaEffectObject = PickupEffect("soda_effect");
        sodas.sodaEffectSpawnPositionObject = sodas.gameObject;
        Font("level", moneyBar, -2, 0).gameObject.AddComponent<DisplayLevel>();
        hud.btn_drink_add = Button("btn_drink_add", moneyBar, 3.5f, 0, 0.8f);
        hud.btn_spin = Button("btn_spin", screen, 6.5f, -3.5f);
        hud.guiSpinButton = hud.btn_spin.AddComponent<exSprite>();
        hud.btn_pause = Button("btn_pause", screen, -7.5f, 4.2f, 0.8f);
        // The start-touch area spans 16 by 6 units, x -8 to 8 and y -4 to 2 around the screen's
        // origin. It sits one unit farther from the GUI camera than the other buttons at z 0.
        hud.btn_starttouch = Button("btn_starttouch", screen, 0, -1, 16, 6, 1);
        hud.lbl_gap = Node("lbl_gap", screen, 0, 2);
        hud.goal_notice = Node("goal_notice", screen, 0, 3);
        Font("goal_notice_text", hud.goal_notice, 0, 0);
        hud.xp_blue_stars_particleSystem = Fx("xp_blue_stars", screen);
        GameObject xpBar = Node("gui_xpbar", screen, -2, 3.6f);
        xpBar.AddComponent<SetXPBarLength>().ScaleXForFullBar = 1.7f;
        hud.gui_xpbarTransform = xpBar.transform;
        hud.levelMultiplierHUD = Font("level_multiplier", screen, -7, 3);
        hud.trickStringHUD = Font("trick_string", screen, 0, 1);
        hud.trickScoreHUD = Font("trick_score", screen, 0, 0.5f);
        // The trick popup comes from Engine.Asset rather than Node, so it gets no parent or
        // position here.
        hud.trickPopupHUD = Engine.Asset("trick_popup");
        hud.trickPopupHUD.AddComponent<exSpriteFont>();
        hud.trickPopupHUD.AddComponent<HugeNumber>();
        hud.LevelUpStar = Fx("level_up_star", screen);
        hud._lvlStar = Sprite("lvl_star", screen, -3, 3.6f);
        hud._level = Font("lvl", hud._lvlStar.gameObject, 0, 0);
        return screen;
    }

    static GameObject PracticePrefab()
    {
        GameObject screen = ScreenPrefab("PracticeMenu");
        PracticeMenu practice = screen.AddComponent<PracticeMenu>();
        practice.btn_spin = Button("btn_spin", screen, 6.5f, -3.5f);
        practice.btn_pause = Button("btn_pause", screen, -7.5f, 4.2f, 0.8f);
        practice.btn_starttouch = Button("btn_starttouch", screen, 0, -1, 16, 6, 1);
        practice.trickStringHUD = Font("trick_string", screen, 0, 1);
        practice.trickScoreHUD = Font("trick_score", screen, 0, 0.5f);
        practice.GetUpHintTouch = Engine.Asset("get_up_hint_touch");
        practice.GetUpHintKeyboard = Engine.Asset("get_up_hint_keyboard");
        return screen;
    }

    static GameObject PausePrefab()
    {
        GameObject screen = ScreenPrefab("PauseMenu");
        PauseMenu pause = screen.AddComponent<PauseMenu>();
        // The pause screen's atlas lists no element names.
        pause.guiAtlas = Atlas();
        GameObject menu = Node("ingame_menu", screen, 0, 0);
        // The exit, settings, yes and no controls are made with Sprite rather than Button. Each
        // therefore gets its Collider added by hand, and each keeps a scale of 1.
        pause.btnExitToMain = Sprite("btn_exit", menu, -3, -3);
        pause.btnExitToMain.gameObject.AddComponent<Collider>();
        pause.btnSettings = Sprite("btn_settings", menu, 3, -3);
        pause.btnSettings.gameObject.AddComponent<Collider>();
        Node("txt_paused", menu, 0, 4);
        pause.btn_resume = Button("btn_resume", screen, 0, -1.5f);
        // The confirmation box sits one unit nearer the camera than the rest of the pause screen,
        // with yes and no 1.5 units to either side of its centre.
        pause.confirmationBox = Node("confirmation_box", screen, 0, 0, -1);
        pause.btnYesMain = Sprite("btn_yes", pause.confirmationBox, -1.5f, 0);
        pause.btnYesMain.gameObject.AddComponent<Collider>();
        pause.btnNoMain = Sprite("btn_no", pause.confirmationBox, 1.5f, 0);
        pause.btnNoMain.gameObject.AddComponent<Collider>();
        pause.btn_devpanel = Button("btn_devpanel", screen, 7.5f, 4.4f);
        pause.btn_next = Button("btn_next", screen, 7.5f, 3.4f);
        pause.btn_prev = Button("btn_prev", screen, 7.5f, 2.4f);
        pause.howToPlay = Node("how_to_play", screen, 0, 1.5f);
        // The six how-to-play buttons stand 2.4 units apart, from x -6 to 6.
        pause.btn_grinds = Button("btn_grinds", pause.howToPlay, -6, 0);
        pause.btn_manuals = Button("btn_manuals", pause.howToPlay, -3.6f, 0);
        pause.btn_ollie = Button("btn_ollie", pause.howToPlay, -1.2f, 0);
        pause.btn_specials = Button("btn_specials", pause.howToPlay, 1.2f, 0);
        pause.btn_spins = Button("btn_spins", pause.howToPlay, 3.6f, 0);
        pause.btn_tricks = Button("btn_tricks", pause.howToPlay, 6, 0);
        // Only the manuals, specials and spins buttons get a locked child.
        foreach (GameObject lockable in new[] { pause.btn_manuals, pause.btn_specials, pause.btn_spins })
        {
            Node("locked", lockable, 0, 0);
        }
        GoalBanner[] banners = new GoalBanner[3];
        for (int i = 0; i < 3; i++)
        {
            // Banners stack downward at y 3, 2 and 1, with each check mark 3 units left of its
            // description.
            GameObject banner = Node("goal_banner_" + (i + 1), screen, 0, 3 - i);
            banners[i] = banner.AddComponent<GoalBanner>();
            banners[i].description = Font("description", banner, 0, 0);
            banners[i].checkmark = Node("checkmark", banner, -3, 0);
        }
        pause.goal_banner_1 = banners[0];
        pause.goal_banner_2 = banners[1];
        pause.goal_banner_3 = banners[2];
        return screen;
    }

    static GameObject SettingsPrefab()
    {
        // Settings, video ad, dev panel and popup are the four screens built as sub menus.
        GameObject screen = ScreenPrefab("SettingsMenu", true);
        SettingsMenu settings = screen.AddComponent<SettingsMenu>();
        settings.guiAtlas = Atlas("ui_btn_170x50_green", "ui_btn_170x50_red");
        // The toggles stand at x -4, from y 3 down to -1.8 in steps of 1.2.
        settings.btnSound = Toggle("btn_sound", screen, 3);
        settings.btnMusic = Toggle("btn_music", screen, 1.8f);
        settings.btnAmbience = Toggle("btn_ambience", screen, 0.6f);
        settings.btnEveryplay = Toggle("btn_everyplay", screen, -0.6f);
        settings.btnBattery = Toggle("btn_battery", screen, -1.8f);
        settings.btnAbout = Button("btn_about", screen, 4, -3.5f);
        settings.btnSettingsExit = Button("btn_exit", screen, 7, 4);
        settings.lbl_everyplay = Node("lbl_everyplay", screen, -6, -0.6f);
        settings.txt_main_menu_adjust = Node("txt_main_menu_adjust", screen, 3, 2);
        GameObject commentary = Node("everyplay_commentary", screen, 3, 0);
        EveryplayCommentaryMenu commentaryMenu = commentary.AddComponent<EveryplayCommentaryMenu>();
        commentaryMenu.descriptionText = Font("description", commentary, 0, -1);
        // These three SpriteSheet components are handed to the commentary menu, and their objects
        // also go to SettingsMenu's btn_everyplay fields below.
        commentaryMenu.btn_toggle_cam_spritesheet = SpriteSheetButton("btn_everyplay_cam", commentary, -1.8f);
        commentaryMenu.btn_toggle_mic_spritesheet = SpriteSheetButton("btn_everyplay_mic", commentary, 0);
        commentaryMenu.btn_toggle_off_spritesheet = SpriteSheetButton("btn_everyplay_off", commentary, 1.8f);
        settings.everyplayCommentaryMenu = commentaryMenu;
        settings.btn_everyplay_cam = commentaryMenu.btn_toggle_cam_spritesheet.gameObject;
        settings.btn_everyplay_mic = commentaryMenu.btn_toggle_mic_spritesheet.gameObject;
        settings.btn_everyplay_off = commentaryMenu.btn_toggle_off_spritesheet.gameObject;
        return screen;
    }

    static GameObject CreditsPrefab()
    {
        GameObject screen = ScreenPrefab("CreditsMenu");
        CreditsMenu credits = screen.AddComponent<CreditsMenu>();
        // The black fade lies one unit behind the pages, which sit at z 0.
        credits.img_blackfade = Node("img_blackfade", screen, 0, 0, 1);
        credits.btn_ok = Button("btn_ok", screen, 7, -4);
        credits.pages = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            credits.pages[i] = Node("page" + (i + 1), screen, 0, 0);
        }
        return screen;
    }

    static GameObject EndGamePrefab()
    {
        GameObject screen = ScreenPrefab("EndGameMenu");
        EndGameMenu end = screen.AddComponent<EndGameMenu>();
        end.lbl_distance_value = Font("lbl_distance_value", screen, -4, 2);
        end.lbl_score_value = Font("lbl_score_value", screen, -4, 1);
        end.lbl_combo_value = Font("lbl_combo_value", screen, -4, 0);
        end.m_gameover_coins = Font("m_gameover_coins", screen, -4, -1);
        end.wingsHighScore = Node("wings_high_score", screen, -4, 3.5f);
        end.btnExitNext = Button("btn_next", screen, 5, -4);
        end.btnExitRetry = Button("btn_retry", screen, -5, -4);
        end.btn_drink_add = Button("btn_drink_add", screen, 7.5f, 4.2f, 0.8f);
        end.btn_watch_replay = Button("btn_watch_replay", screen, 0, -4);
        end.btn_score = Button("btn_score", screen, 1, 3);
        end.btn_distance = Button("btn_distance", screen, 3, 3);
        end.btn_combo = Button("btn_combo", screen, 5, 3);
        // The three tab buttons also carry an exSpriteFont besides their colliders.
        foreach (GameObject tab in new[] { end.btn_score, end.btn_distance, end.btn_combo })
        {
            tab.AddComponent<exSpriteFont>();
        }
        end.particleFx = Fx("particle_fx", screen);
        GameObject totals = Node("global_totals", Node("end_screen", screen, 0, 0), 3, 0);
        // Rows line1 to line3 sit at y 1, 0 and -1 inside global_totals, which is shifted 3 units
        // right within end_screen.
        for (int i = 1; i <= 3; i++)
        {
            GameObject line = Node("line" + i, totals, 0, 2 - i);
            Font("lbl_friend_name", line, -1, 0);
            Font("lbl_friend_score", line, 1, 0);
        }
        return screen;
    }

    static GameObject ShopPrefab()
    {
        GameObject screen = ScreenPrefab("ShopMenu");
        ShopMenu shop = screen.AddComponent<ShopMenu>();
        shop.btnCoinsSmall = PriceButton("btn_coins_small", screen, -5, 2);
        shop.btnCoinsMedium = PriceButton("btn_coins_medium", screen, 0, 2);
        shop.btnCoinsLarge = PriceButton("btn_coins_large", screen, 5, 2);
        shop.btnDrinksSmall = PriceButton("btn_drinks_small", screen, -5, 0);
        shop.btnDrinksMedium = PriceButton("btn_drinks_medium", screen, 0, 0);
        shop.btnDrinksLarge = PriceButton("btn_drinks_large", screen, 5, 0);
        shop.combo_deal = Node("combo_deal", screen, 0, -2);
        shop.btn_combo = PriceButton("btn_combo", shop.combo_deal, 0, 0);
        shop.btn_free = FreeCoinsButton(screen, 5, -4);
        shop.btn_back = Button("btn_back", screen, -7, 4.2f);
        // The verifying effect and label sit one unit nearer the camera than the price buttons,
        // and the dimming background sits one unit behind them.
        shop.fx_verifying = Node("fx_verifying", screen, 0, 0, -1);
        shop.lbl_verifying = Node("lbl_verifying", screen, 0, 0, -1);
        shop.bg_transparentBlack = Node("bg_transparentBlack", screen, 0, 0, 1);
        return screen;
    }

    static GameObject ShopSubMenuPrefab()
    {
        GameObject screen = ScreenPrefab("ShopSubMenu");
        ShopSubMenu hub = screen.AddComponent<ShopSubMenu>();
        hub.btn_shop = Button("btn_shop", screen, -3, 0);
        hub.btn_skateShop = Button("btn_skateShop", screen, 3, 0);
        hub.btn_free = FreeCoinsButton(screen, 0, -3);
        hub.btn_back = Button("btn_back", screen, -7, 4.2f);
        hub.btn_drink_add = Button("btn_drink_add", screen, 7.5f, 4.2f, 0.8f);
        return screen;
    }

    static GameObject FreeCoinsPrefab()
    {
        GameObject screen = ScreenPrefab("FreeCoinsMenu");
        FreeCoinsMenu free = screen.AddComponent<FreeCoinsMenu>();
        free.btn_back = Button("btn_back", screen, -7, 4.2f);
        free.btn_offers_icon = Button("btn_offers_icon", screen, -3, 1);
        free.btn_offers_text = Button("btn_offers_text", screen, -3, -1);
        free.btn_video_icon = Button("btn_video_icon", screen, 3, 1);
        free.btn_video_text = Button("btn_video_text", screen, 3, -1);
        return screen;
    }

    static GameObject VideoAdPrefab()
    {
        GameObject screen = ScreenPrefab("VideoAdMenu", true);
        VideoAdMenu video = screen.AddComponent<VideoAdMenu>();
        video.message = Font("message", screen, 0, 1);
        video.btn_back = Button("btn_back", screen, 0, -3);
        return screen;
    }

    static GameObject DevPanelPrefab()
    {
        GameObject screen = ScreenPrefab("DevPanel", true);
        string[] buttons =
        {
            "btn_dev_up", "btn_dev_down", "btn_dev_playerprefs", "btn_dev_maxstats_on", "btn_dev_maxstats_off",
            "btn_dev_exit", "btn_dev_skiplvl_apply", "btn_dev_skiplvl_plus", "btn_dev_skiplvl_minus", "btn_dev_sodas_add",
            "btn_dev_sodas_sub", "btn_dev_fps", "btn_dev_coins_add", "btn_dev_coins_sub",
        };
        for (int i = 0; i < buttons.Length; i++)
        {
            // Five buttons go to a row, 3 units apart. Index 7 lands in column 2 of row 1, so x =
            // -6 + 6 = 0 and y = 3 - 2 = 1. The fourteen buttons fill rows at y 3, 1 and -1.
            Button(buttons[i], screen, -6 + 3 * (i % 5), 3 - 2 * (i / 5));
        }
        // The buttons are only named children; value_skiplvl is the one object handed to a
        // DevPanel field.
        screen.AddComponent<DevPanel>().value_skiplvl = Font("value_skiplvl", screen, 0, -3.5f);
        return screen;
    }

    static GameObject StatsPrefab()
    {
        GameObject screen = ScreenPrefab("StatsMenu");
        StatsMenu stats = screen.AddComponent<StatsMenu>();
        GameObject statsScreen = Node("stats_screen", screen, 0, 0);
        foreach (string part in new[] { "banner", "bg", "end_wings", "fx_Clouds" })
        {
            Node(part, statsScreen, 0, 0);
        }
        stats.btnExitMain = Button("btn_exitmain", screen, -5, -4);
        stats.btnRetry = Button("btn_retry", screen, 5, -4);
        Button("btn_OK", screen, 0, -4);
        stats.btn_drink_add = Button("btn_drink_add", screen, 7.5f, 4.2f, 0.8f);
        stats.btn_free = FreeCoinsButton(screen, 5.5f, 4.2f);
        stats.guiDescription = Font("description", screen, 0, -3);
        stats.ollieStat = Row("ollie_stat", Stat.StatOllie, screen, 3);
        stats.speedStat = Row("speed_stat", Stat.StatSpeed, screen, 2);
        stats.trickStat = Row("trick_stat", Stat.StatTrick, screen, 1);
        stats.grindStat = Row("grind_stat", Stat.StatGrind, screen, 0);
        stats.manualStat = Row("manual_stat", Stat.StatManual, screen, -1);
        stats.spinStat = Row("spin_stat", Stat.StatSpin, screen, -2);
        // The two locks sit half a unit in front of the manual and spin rows, at y -1 and -2.
        stats.manualLock = Node("manual_lock", screen, 0, -1, -0.5f);
        stats.spinLock = Node("spin_lock", screen, 0, -2, -0.5f);
        stats.box_perk_alert = Node("box_perk_alert", screen, 0, 4);
        return screen;
    }

    static StatRow Row(string name, Stat stat, GameObject screen, float y)
    {
        GameObject parent = Node(name, screen, 0, y);
        // The description drops the first four characters of the Stat name and lowercases the
        // rest, so StatOllie gives "Upgrades ollie". Every Stat passed needs a name of at least
        // four characters, or Substring throws ArgumentOutOfRangeException.
        StatRow row = new StatRow
        {
            parent = parent,
            name = Font("name", parent, -6, 0),
            info_button = Button("btn_info", parent, -4.5f, 0, 0.6f, 0.6f),
            minus_button = Button("btn_minus", parent, 3.5f, 0, 0.6f, 0.6f),
            plus_button = Button("btn_plus", parent, 4.5f, 0, 0.6f, 0.6f),
            price = Font("price", parent, 6, 0),
            rowStat = stat,
            description = "Upgrades " + stat.ToString().Substring(4).ToLower(),
            particleFx = Fx("fx", parent),
            particleFxSparkle = Fx("fx_sparkle", parent),
            nuggets = new exSprite[10],
            nuggets2 = new exSprite[10],
        };
        // Ten nuggets per row, 0.6 units apart from x -3 to 2.4; each nugget2 sits at the same
        // position as the nugget of the same index.
        for (int i = 0; i < 10; i++)
        {
            row.nuggets[i] = Sprite("nugget" + i, parent, -3 + 0.6f * i, 0);
            row.nuggets2[i] = Sprite("nugget2_" + i, parent, -3 + 0.6f * i, 0);
        }
        return row;
    }

    static GameObject ShortRunPrefab()
    {
        GameObject screen = ScreenPrefab("ShortRunMenu");
        ShortRunMenu shortRuns = screen.AddComponent<ShortRunMenu>();
        shortRuns.onScreenLocation = Node("on_screen", screen, 0, 0);
        // off_screen is 50 units below on_screen. The spots sub menu starts at that lower
        // position, while the cities sub menu starts on screen.
        shortRuns.offScreenLocation = Node("off_screen", screen, 0, -50);
        shortRuns.citiesSubMenu = Node("cities", screen, 0, 0);
        shortRuns.btnCity0 = Button("btn_city0", shortRuns.citiesSubMenu, -4, 0);
        shortRuns.btnCity1 = Button("btn_city1", shortRuns.citiesSubMenu, 0, 0);
        shortRuns.btnCity2 = Button("btn_city2", shortRuns.citiesSubMenu, 4, 0);
        shortRuns.spotsSubMenu = Node("spots", screen, 0, -50);
        GameObject[] spots = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            spots[i] = Button("btn_spot" + i, shortRuns.spotsSubMenu, -4 + 4 * i, 0);
            Sprite("icon", spots[i], 0, 0);
            // The title's local -0.6 is scaled by its button's 0.8 height, so it ends 0.48 units
            // below the button's centre.
            Font("title", spots[i], 0, -0.6f);
        }
        shortRuns.btnSpot0 = spots[0];
        shortRuns.btnSpot1 = spots[1];
        shortRuns.btnSpot2 = spots[2];
        shortRuns.btnShop = Button("btn_shop", screen, 7.5f, 4.2f, 0.8f);
        shortRuns.btnBack = Button("btn_back", screen, -7, 4.2f);
        shortRuns.btnFree = FreeCoinsButton(screen, 5.5f, 4.2f);
        return screen;
    }

    static GameObject PopupMenuPrefab()
    {
        GameObject screen = ScreenPrefab("PopupMenu", true);
        PopupMenu popup = screen.AddComponent<PopupMenu>();
        popup.Title = Font("title", screen, 0, 2);
        popup.Discription = Font("discription", screen, 0, 0);
        popup.btnOk = Button("btn_ok", screen, 0, -3);
        return screen;
    }

    // ------------------------------------------------------------------ building blocks

    static GameObject Node(string name, GameObject parent, Vector3 position)
    {
        // This overload sets the world position after parenting, so the parent's placement does
        // not shift the node. Only Build, BuildSkater and ShortRunSpots use it, all with root as
        // the parent.
        GameObject node = new GameObject(name);
        node.transform.parent = parent.transform;
        node.transform.position = position;
        return node;
    }

    static GameObject Node(string name, GameObject parent, float x, float y, float z = 0)
    {
        GameObject node = new GameObject(name);
        node.transform.parent = parent.transform;
        // This overload places the node relative to its parent, so children move with their
        // screen: a node at (0, 4) under a screen at GuiOrigin ends at (0, 104, 0) in the world.
        node.transform.localPosition = new Vector3(x, y, z);
        return node;
    }

    /// <summary>
    /// A tappable object: its collider is a box of the given size in world units (the GUI camera
    /// shows 10 units of height).
    /// </summary>
    static GameObject Button(string name, GameObject parent, float x, float y, float width = 1.6f, float height = 0.8f, float z = 0)
    {
        GameObject button = Node(name, parent, x, y, z);
        // The scale carries on to every child, so children's local offsets are scaled as well;
        // children placed at (0, 0), as labels on buttons are here, are unaffected.
        button.transform.localScale = new Vector3(width, height, 1);
        button.AddComponent<Collider>();
        return button;
    }

    /// <summary>
    /// The free coins button every shop screen carries, labelled by its screen.
    /// </summary>
    static GameObject FreeCoinsButton(GameObject parent, float x, float y)
    {
        // kred, coin and text all sit at the button's centre.
        GameObject button = Button("btn_free", parent, x, y);
        Node("kred", button, 0, 0);
        Node("coin", button, 0, 0);
        Font("text", button, 0, 0);
        return button;
    }

    static GameObject PriceButton(string name, GameObject parent, float x, float y)
    {
        GameObject button = Button(name, parent, x, y);
        Font("price", button, 0, 0);
        return button;
    }

    static ToggleButton Toggle(string name, GameObject parent, float y)
    {
        // A toggle is a sprite made tappable by its own Collider, with its message font as a child
        // at the sprite's centre.
        exSprite texture = Sprite(name, parent, -4, y);
        texture.gameObject.AddComponent<Collider>();
        return new ToggleButton { texture = texture, msg = Font("msg", texture.gameObject, 0, 0) };
    }

    static SpriteSheet SpriteSheetButton(string name, GameObject parent, float x)
    {
        GameObject button = Button(name, parent, x, 0);
        button.AddComponent<Renderer>();
        SpriteSheet sheet = button.AddComponent<SpriteSheet>();
        // Three columns by two rows give six cells per sheet.
        sheet.columns = 3;
        sheet.rows = 2;
        return sheet;
    }

    /// <summary>
    /// The burst shown where coins or sodas arrive; it lasts a second of game time.
    /// </summary>
    static GameObject PickupEffect(string name)
    {
        GameObject effect = Engine.Asset(name);
        effect.AddComponent<PickupCoinEffect>().lifetime = 1f;
        return effect;
    }

    static exSpriteFont Font(string name, GameObject parent, float x, float y)
    {
        return Node(name, parent, x, y).AddComponent<exSpriteFont>();
    }

    static exSprite Sprite(string name, GameObject parent, float x, float y)
    {
        return Node(name, parent, x, y).AddComponent<exSprite>();
    }

    static ParticleSystem Fx(string name, GameObject parent)
    {
        return Node(name, parent, 0, 0).AddComponent<ParticleSystem>();
    }

    static exAtlas Atlas(params string[] names)
    {
        // The atlas holds only element names, which are the names the screens' sprites are looked
        // up by.
        return new exAtlas { elementNames = names };
    }
}
