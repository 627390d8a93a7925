/// <summary>
/// Declares the game's shared enumerations: app, menu, skate and tutorial states, skater actions
/// and input directions, scoring, stats, goals and leaderboards, store items and perks, sounds and
/// music, plus GP-, GAD- and Google-prefixed codes and a JSON value kind. Most take implicit values
/// counting up from 0 in declaration order, so inserting or reordering a member changes the value
/// of every later one. The sound enums mostly use separate hundred blocks: SEQUSound starts at 100,
/// VOSound 200, HUDSound 300, UISound 400, SFXSound 500 and ExtSound 600. In each, None sits at the
/// base and members count up by one, so no integer belongs to two of them.
/// </summary>
public enum AchievementName
{
    Beefcake,
    Skateboarding_Is_Fun
}

public enum AppState
{
    MainMenu,
    Endless,
    ShortRun,
    Tutorial,
    Practice,
    Challenge
}

/// <summary>
/// Unknown is 0, so it is the value of a field that was never assigned a reason.
/// </summary>
public enum BailReason
{
    Unknown,
    Failed_Airtrick,
    Hit_Obstacle,
    Landed_Sideways
}

public enum BoardSoundState
{
    Idle,
    Running,
    Rolling,
    RollingManual,
    Airborne,
    Grinding,
    Sliding
}

public enum BoardSparksPosition
{
    TrucksRear,
    TrucksForward,
    BoardCenter
}

public enum BonusType
{
    AirTrick,
    Coin,
    DistancePoints,
    Gap,
    GrindTrick,
    ManualTrick,
    TotalScore,
    SodaCost
}

public enum EndSessionReason
{
    Unknown,
    Bail,
    Exit_To_Menu,
    Restart,
    Tutorial_Complete
}

/// <summary>
/// Unset is 0, the value an unassigned field holds before any setting is chosen.
/// </summary>
public enum EveryplayCommentarySetting
{
    Unset,
    NotAvailable,
    Off,
    Mic,
    Cam
}

/// <summary>
/// Members match SFXSound's names one for one, each exactly 100 higher: SFXBodyFall is 0x259 = 601
/// here and 0x1f5 = 501 there.
/// </summary>
public enum ExtSound
{
    None = 0x258,
    SFXBodyFall = 0x259,
    SFXBodyHit1 = 0x25a,
    SFXBodyHit2 = 0x25b,
    SFXBodyHit3 = 0x25c,
    SFXBodyHit4 = 0x25d,
    SFXPlayerHitLp = 0x25e,
    SFXPlayerSplash = 0x25f
}

public enum FacebookProfileImageSize
{
    large,
    normal,
    small,
    square
}

/// <summary>
/// Numbering starts at 1, so default(GADBannerSize), which is 0, is not a named size;
/// GPGameRequestType below works the same way.
/// </summary>
public enum GADBannerSize
{
    BANNER = 1,
    SMART_BANNER = 2,
    FULL_BANNER = 3,
    LEADERBOARD = 4,
    MEDIUM_RECTANGLE = 5
}

public enum GADInAppResolution
{
    RESOLUTION_SUCCESS,
    RESOLUTION_FAILURE,
    RESOLUTION_INVALID_PRODUCT,
    RESOLUTION_CANCELLED
}

public enum GPAchievementState
{
    STATE_UNLOCKED,
    STATE_REVEALED,
    STATE_HIDDEN
}

public enum GPAchievementType
{
    TYPE_STANDARD,
    TYPE_INCREMENTAL
}

/// <summary>
/// Values are explicit, so the reversed declaration order does not matter: TODAY 0, WEEK 1 and
/// ALL_TIME 2 rise with the span's length.
/// </summary>
public enum GPBoardTimeSpan
{
    ALL_TIME = 2,
    WEEK = 1,
    TODAY = 0
}

public enum GPCollectionType
{
    GLOBAL,
    FRIENDS
}

public enum GPConnectionState
{
    STATE_UNCONFIGURED,
    STATE_DISCONNECTED,
    STATE_CONNECTING,
    STATE_CONNECTED
}

public enum GPGameRequestType
{
    TYPE_GIFT = 1,
    TYPE_WISH = 2
}

/// <summary>
/// Levels rise with severity from VERBOSE 0 to ERROR 3, so an ordered comparison such as level
/// &gt;= WARNING selects warnings and errors.
/// </summary>
public enum GPLogLevel
{
    VERBOSE,
    INFO,
    WARNING,
    ERROR
}

/// <summary>
/// Implicit values run from STATUS_OK 0 to STATUS_DEVELOPER_ERROR 7, then members are pinned at 14,
/// 15 and 0x7d0 to 0x7d3 (2000 to 2003), leaving gaps that no name covers.
/// </summary>
public enum GP_AppStateStatusCodes
{
    STATUS_OK,
    STATUS_INTERNAL_ERROR,
    STATUS_CLIENT_RECONNECT_REQUIRED,
    STATUS_NETWORK_ERROR_STALE_DATA,
    STATUS_NETWORK_ERROR_NO_DATA,
    STATUS_NETWORK_ERROR_OPERATION_DEFERRED,
    STATUS_NETWORK_ERROR_OPERATION_FAILED,
    STATUS_DEVELOPER_ERROR,
    STATUS_INTERRUPTED = 14,
    STATUS_TIMEOUT = 15,
    STATUS_WRITE_OUT_OF_DATE_VERSION = 0x7d0,
    STATUS_WRITE_SIZE_EXCEEDED = 0x7d1,
    STATUS_STATE_KEY_NOT_FOUND = 0x7d2,
    STATUS_STATE_KEY_LIMIT_EXCEEDED = 0x7d3
}

/// <summary>
/// RESULT_OK is -1, so default(GP_GamesActivityResultCodes) is RESULT_CANCELED (0), not success;
/// the last eight run 0x2711 to 0x2718, that is 10001 to 10008.
/// </summary>
public enum GP_GamesActivityResultCodes
{
    RESULT_OK = -1,
    RESULT_CANCELED = 0,
    RESULT_FIRST_USER = 1,
    RESULT_RECONNECT_REQUIRED = 0x2711,
    RESULT_SIGN_IN_FAILED = 0x2712,
    RESULT_LICENSE_FAILED = 0x2713,
    RESULT_APP_MISCONFIGURED = 0x2714,
    RESULT_LEFT_ROOM = 0x2715,
    RESULT_NETWORK_FAILURE = 0x2716,
    RESULT_SEND_REQUEST_FAILED = 0x2717,
    RESULT_INVALID_ROOM = 0x2718
}

/// <summary>
/// This enum and GP_RTM_PackageType both give 0 to the reliable member and 1 to the unreliable one,
/// so an int cast between them lands on the same-named member.
/// </summary>
public enum GP_RTM_MessageType
{
    Reliable,
    Unreliable
}

public enum GP_RTM_PackageType
{
    RELIABLE,
    UNRELIABLE
}

public enum GP_RTM_ParticipantStatus
{
    STATUS_NOT_INVITED_YET,
    STATUS_INVITED,
    STATUS_JOINED,
    STATUS_DECLINED,
    STATUS_LEFT,
    STATUS_FINISHED,
    STATUS_UNRESPONSIVE
}

/// <summary>
/// Only the first member is explicit and the rest count up from it, so ROOM_STATUS_INVITING is 0
/// and ROOM_STATUS_ACTIVE is 3.
/// </summary>
public enum GP_RTM_RoomStatus
{
    ROOM_VARIANT_DEFAULT = -1,
    ROOM_STATUS_INVITING,
    ROOM_STATUS_AUTO_MATCHING,
    ROOM_STATUS_CONNECTING,
    ROOM_STATUS_ACTIVE
}

/// <summary>
/// Values are explicit and run in reverse, Female 0, Male 1, Unknown 2, so a default value reads as
/// Female rather than Unknown.
/// </summary>
public enum GoogleGenger
{
    Unknown = 2,
    Male = 1,
    Female = 0
}

public enum GooglePurchaseState
{
    PURCHASED,
    CANCELED,
    REFUNDED
}

public enum GroundSoundType
{
    Brick,
    Concrete,
    Sidewalk,
    Wood,
    Dumpster
}

/// <summary>
/// Decimal and hex literals are mixed, but the run stays consecutive: 0x135 = 309, then 310, then
/// 0x137 = 311.
/// </summary>
public enum HUDSound
{
    None = 300,
    HUDCoinPickup = 0x12d,
    HUDFireworksUp01 = 0x12e,
    HUDFireworksUp02 = 0x12f,
    HUDFireworksUp03 = 0x130,
    HUDFireworksExplode01 = 0x131,
    HUDFireworksExplode02 = 0x132,
    HUDFireworksExplode03 = 0x133,
    HUDGapAlarm = 0x134,
    HUDGoalComplete = 0x135,
    HUDMechanicUnlock = 310,
    HUDPhoto = 0x137,
    HUDTrickIn = 0x138,
    HUDTrickOut = 0x139,
    HUDTrickPointAccLp = 0x13a,
    HUDTrickStinger = 0x13b
}

/// <summary>
/// Same four names as LeaderboardMenuType, but Distance and Combo swap places: Distance is 1 here
/// and 2 there, so an int cast between the two enums mixes them up.
/// </summary>
public enum HighScoreDataType
{
    Score,
    Distance,
    Combo,
    Coins
}

/// <summary>
/// Values as SkaterInputTouch computes them: Neutral is 0, the eight one-finger directions run
/// counter-clockwise from Right = 1, and the four two-finger directions follow at 9 to 12.
/// </summary>
public enum InputDirection
{
    Neutral,
    Right,
    UpRight,
    Up,
    UpLeft,
    Left,
    DownLeft,
    Down,
    DownRight,
    DoubleRight,
    DoubleUp,
    DoubleLeft,
    DoubleDown
}

public enum ItemCategory
{
    Outfits,
    Boards
}

public enum LeaderboardMenuPlayerScope
{
    Friends,
    City,
    State,
    Nation,
    Globe
}

public enum LeaderboardMenuTimeScope
{
    Local,
    Day,
    Week,
    Alltime
}

public enum LeaderboardMenuType
{
    Score,
    Combo,
    Distance,
    Coins
}

/// <summary>
/// Each _NoSoda member directly follows its plain counterpart, for example High_Score 0 and
/// High_Score_NoSoda 1; the Total_ members have no NoSoda form.
/// </summary>
public enum LeaderboardType
{
    High_Score,
    High_Score_NoSoda,
    Total_Score,
    Top_Distance,
    Top_Distance_NoSoda,
    Total_Distance,
    Best_Combo,
    Best_Combo_NoSoda,
    Most_Coins_Collected,
    Most_Coins_Collected_NoSoda,
    Total_Coins_Collected
}

/// <summary>
/// None is 0, the state of an unassigned MenuState field; values follow declaration order up to
/// ShortRunMenu at 39.
/// </summary>
public enum MenuState
{
    None,
    Init,
    Setup,
    MainMenu,
    ShopMenu,
    DevPanel,
    SettingsMenu,
    OutfitsMenu,
    UpgradesMenu,
    CoinsMenu,
    Wait,
    PrepPlaying,
    Playing,
    Leaderboard,
    Achievements,
    HelmetSubMenu,
    DailyRewardsMenu,
    DoubleSubMenu,
    StatsMenu,
    UnlockMenu,
    PauseSubMenu,
    EndGameMenu,
    SlotsMenu,
    HowToPlayMenu,
    GoalsEndMenu,
    Career,
    VideoAd,
    TipMenu,
    Gameplay,
    GetCoinsMenu,
    PracticeMenu,
    PopupMenu,
    UnsupportedDeviceMenu,
    ContinueMenu,
    CreditsMenu,
    LoadingMenu,
    CasMenu,
    ShopSubMenu,
    FreeCoinsMenu,
    ShortRunMenu
}

public enum Outfit
{
    Shoes,
    Skins,
    Pants,
    Shirts,
    Hats
}

/// <summary>
/// None is 0, so an item struct whose perkType is never set carries no perk.
/// </summary>
public enum PerkType
{
    None,
    CoinMultiplier,
    ScoreBonusPerCoin,
    DistanceScoreMultiplier,
    ExtraDrinksPerSession,
    GetUpCostModifier,
    OllieChargeTimeMultiplier,
    SetAllStatsPct,
    XPMultiplier
}

public enum ProductType
{
    Coin,
    Drink,
    Bundle
}

public enum RailType
{
    Concrete,
    Metal
}

public enum SEQUSound
{
    /// <summary>
    /// None is the block base (100) rather than 0, so a field of this type that is never assigned
    /// holds 0, which matches no member.
    /// </summary>
    None = 100,
    SEQUSchoolBell = 0x65,
    SEQUGetUpDrinkSoda = 0x66,
    SEQUGetUpPushStart = 0x67,
    SEQURunStart = 0x68
}

public enum SFXSound
{
    None = 500,
    SFXBodyFall = 0x1f5,
    SFXBodyHit1 = 0x1f6,
    SFXBodyHit2 = 0x1f7,
    SFXBodyHit3 = 0x1f8,
    SFXBodyHit4 = 0x1f9,
    SFXPlayerHitLp = 0x1fa,
    SFXPlayerSplash = 0x1fb
}

/// <summary>
/// Unlike the other sound enums, None here is 0 and the members run 1 to 10, outside the
/// hundred-block scheme.
/// </summary>
public enum SPFXSound
{
    None,
    SPFXSlowMoIn,
    SPFXSlowMoOut,
    SPFXSlowMoWind,
    SPFXFlareBig,
    SPFXFlareSmall,
    SPFXHighScore,
    SPFXLandCombo01,
    SPFXLandCombo02,
    SPFXLandCombo03,
    SPFXLevelUp
}

public enum SaveDataKey
{
    EveryplayCommentary,
    EveryplayEnabled
}

/// <summary>
/// Positions form a 3 by 3 grid read row by row, so value = row * 3 + column; LowerMiddle is 2 * 3
/// + 1 = 7.
/// </summary>
public enum ScreenPosition
{
    UpperLeft,
    UpperMiddle,
    UpperRight,
    Left,
    Middle,
    Right,
    LowerLeft,
    LowerMiddle,
    LowerRight
}

public enum SkateState
{
    None,
    AirTrick,
    Bailed,
    Crouching,
    Jump,
    Jumping,
    Grinding,
    Landing,
    Rolling,
    RollingManual,
    RollingNoseManual,
    RunningStart,
    SloppyLanding,
    StandingUpToSkate,
    WaitingAtSchool
}

/// <summary>
/// Members sit in contiguous runs: the ANY_ wildcards at 8 to 10, air tricks at 11 to 23, grinds at
/// 24 to 42 and ANY_Trick last at 43, so inserting a member shifts every later value.
/// </summary>
public enum SkaterAction
{
    None,
    Land,
    Ollie,
    Bail,
    Manual,
    NoseManual,
    Spin_180,
    Spin_360,
    ANY_Air,
    ANY_Grind,
    ANY_Manual,
    Air_360Flip,
    Air_Backflip,
    Air_Fingerflip,
    Air_FFImpossible,
    Air_FrontFlip,
    Air_GazelleUnderflip,
    Air_Hardflip,
    Air_Heelflip,
    Air_Indy,
    Air_Kickflip,
    Air_MethodFlip,
    Air_MistyFlip,
    Air_PopShoveIt,
    Grind_5050,
    Grind_BS5_0,
    Grind_BSBoardslide,
    Grind_BSCrooked,
    Grind_BSFeeble,
    Grind_BSNosegrind,
    Grind_BSNoseslide,
    Grind_BSOvercrook,
    Grind_BSSmith,
    Grind_BSTailslide,
    Grind_FS5_0,
    Grind_FSBoardslide,
    Grind_FSCrooked,
    Grind_FSFeeble,
    Grind_FSNosegrind,
    Grind_FSNoseslide,
    Grind_FSOvercrook,
    Grind_FSSmith,
    Grind_FSTailslide,
    ANY_Trick
}

public enum SkaterAnimsEnum
{
    IdleFidget,
    BoardSelectIdle,
    BoardSelectFlip
}

public enum SongName
{
    None,
    GameplayIntro,
    GameplayLoop,
    ShopLoop,
    TutorialLoop
}

public enum SoundtrackType
{
    Off,
    Music,
    City_Noise
}

public enum SpecialGoalType
{
    None,
    AirDistance,
    BailDistance,
    CoinsCollected,
    GapCount,
    GrindDistance,
    Score,
    TotalDistance,
    UseDrink,
    ManualDistance,
    SpinDegrees,
    NamedGap,
    SpecialAirTrick,
    Spin540
}

public enum Stat
{
    BestCombo,
    BestDistance,
    BestScore,
    CoinsEarned,
    CoinsPurchased,
    CoinsUsed,
    SodasEarned,
    SodasPurchased,
    SodasUsed,
    StatGrind,
    StatManual,
    StatOllie,
    StatSpeed,
    StatSpin,
    StatTrick,
    TotalAirTricks,
    TotalAppStarted,
    TotalBails,
    TotalDistance,
    TotalGamesPlayed,
    TotalGrindTricks,
    TotalManualTricks,
    TotalOllies,
    TotalScore,
    TotalSpins180,
    GoalsCompleted
}

/// <summary>
/// Coin tiers fill 0 to 2, drink tiers 3 to 5 and EpicBundle 6, so dividing a value by 3 gives the
/// ProductType with the matching category: Tasty_Drink is 4, and 4 / 3 = 1 = Drink.
/// </summary>
public enum StoreProduct
{
    Starter_Coins,
    Tasty_Coins,
    Delicious_Coins,
    Starter_Drink,
    Tasty_Drink,
    Delicious_Drink,
    EpicBundle
}

public enum SubMenu
{
    None,
    Overall,
    Stats,
    Records,
    Goals
}

public enum TipType
{
    None,
    Crouch,
    Ollie,
    Manual,
    Kickflip,
    Spin,
    Frontflip,
    Grind,
    Practice,
    BackToSchool
}

public enum TutorialStepResult
{
    Bail,
    ContinueAfterBail,
    CorrectAction,
    Exit,
    Failure,
    ForceRestart,
    ShowTip,
    Start,
    Success
}

public enum TutorialType
{
    ollie,
    grind,
    trick,
    manual,
    spin,
    special,
    combo
}

/// <summary>
/// The skill upgrade levels are consecutive, from Lvl1 at 0x199 = 409 to Lvl10 at 0x1a2 = 418, so
/// level n has value 408 + n.
/// </summary>
public enum UISound
{
    None = 400,
    UIStoreCans = 0x191,
    UIStoreCoinsSimple = 0x192,
    UIStoreCoins01 = 0x193,
    UIStoreCoins02 = 0x194,
    UIStoreCoins03 = 0x195,
    UIStoreCoins04 = 0x196,
    UIStoreMenuAppear = 0x197,
    UIMenuSkillFolddown = 0x198,
    UIMenuSkillUpgradeLvl1 = 0x199,
    UIMenuSkillUpgradeLvl2 = 410,
    UIMenuSkillUpgradeLvl3 = 0x19b,
    UIMenuSkillUpgradeLvl4 = 0x19c,
    UIMenuSkillUpgradeLvl5 = 0x19d,
    UIMenuSkillUpgradeLvl6 = 0x19e,
    UIMenuSkillUpgradeLvl7 = 0x19f,
    UIMenuSkillUpgradeLvl8 = 0x1a0,
    UIMenuSkillUpgradeLvl9 = 0x1a1,
    UIMenuSkillUpgradeLvl10 = 0x1a2,
    UIMenuOkButtonAppear = 0x1a3,
    UIMenuError = 420,
    UIMenuGoalStatusCheck = 0x1a5,
    UIMenuGoalStatusCheckLast = 0x1a6,
    UIPauseMenuWhooshIn = 0x1a7,
    UISelect = 0x1a8,
    UISlotMachineAppear = 0x1a9,
    UISlotMachineEndWithMedal = 0x1aa,
    UISlotMachineLp = 0x1ab,
    UISlotMachineResult = 0x1ac,
    UITallyCoinLp = 0x1ad,
    UITallyCoinEnd = 430,
    UITallyDistanceLp = 0x1af,
    UITallyDistanceEnd = 0x1b0,
    UITallyScoreLp = 0x1b1,
    UITallyScoreEnd = 0x1b2
}

public enum UnlockedTrick
{
    None,
    Manual,
    Spin,
    FrontFlip,
    Backflip,
    GazelleFlip,
    MethodFlip
}

public enum VOSound
{
    None = 200,
    VOImpact01 = 0xc9,
    VOImpact02 = 0xca,
    VOLargeJump01 = 0xcb,
    VOLargeJump02 = 0xcc,
    VOLargeJump03 = 0xcd,
    VOLargeJump04 = 0xce,
    VOLargeJump05 = 0xcf,
    VOLargeJump06 = 0xd0,
    VOLargeJump07 = 0xd1,
    VOPostImpactGrumble01 = 210,
    VOSequenceRunstart = 0xd3,
    VOSloppyLanding01 = 0xd4,
    VOSloppyLanding02 = 0xd5,
    VOSloppyLanding03 = 0xd6,
    VOSloppyLanding04 = 0xd7
}

/// <summary>
/// Internal, so only code in the same assembly can use it; COINS is 0 and SODA is 1.
/// </summary>
internal enum rewardType
{
    COINS,
    SODA
}

namespace Boomlagoon.JSON
{
    /// <summary>
    /// String is 0, so an unset JSONValueType reads as String, not Null.
    /// </summary>
    public enum JSONValueType
    {
        String,
        Number,
        Object,
        Array,
        Boolean,
        Null
    }
}

namespace NativeDialogModes
{
    public enum eModes
    {
        WEBVIEW_DIALOG_MODE,
        FAST_APP_SWITCH_SHARE_DIALOG
    }
}
