/*
 * Keeps the player's lasting progress as direct reads and writes of named SaveData keys with no
 * cached copy, so each getter sees the latest write. Currency changes also add to PlayerStats,
 * split by whether the amount was earned or purchased. Only total XP is stored, and XPData maps it
 * to a level in both directions. A video ad reward is staged through two setters and paid later by
 * GiveCurrencyAwardForVideoAd.
 */
using System;
using UnityEngine;

/// <summary>
/// The player's saved profile: currencies, level, settings, purchases and reward timers. Everything
/// lives in SaveData, so nothing is lost between runs.
/// </summary>
public class Profile : MonoBehaviour
{
    /// <summary>
    /// Settings are stored inverted as "Off" flags, so an unset key reads as false and means the
    /// setting is on.
    /// </summary>
    public const string SoundEffectsOffKey = "SoundEffectsOff";
    public const string MusicOffKey = "MusicOff";
    public const string AmbienceOffKey = "AmbienceOff";

    private const string CoinsKey = "Coins";
    private const string SodasKey = "Sodas";
    private const string XPKey = "XP";
    private const string PurchasedBundleKey = "PurchasedBundle";
    private const string HasPurchasedItemKey = "HasPurchasedItem";
    private const string NextDailyRewardIndexKey = "NextDailyRewardIndex";
    private const string LastDailyRewardDateTimeKey = "LastDailyRewardDateTime";
    private const string LastSpinDateTimeKey = "LastSpinDateTime";
    private const string VideoAdRewardKey = "VideoAdReward";
    private const string VideoAdRewardTypeKey = "VideoAdRewardType";
    private const string VideoAdsWatchedKey = "VideoAdsWatched";
    private const string UniqueIDKey = "UniqueID";
    private const string SessionsCompletedKey = "SessionsCompleted";

    /// <summary>
    /// Set by Awake, so the most recent Profile to wake replaces it, and it is null until one has.
    /// </summary>
    public static Profile Instance;

    void Awake()
    {
        Instance = this;
    }

    public int GetCoins()
    {
        return SaveData.GetInt(CoinsKey);
    }

    public void AddCoins(int amount, bool isEarned)
    {
        SaveData.SetInt(CoinsKey, GetCoins() + amount);
        // isEarned only picks which PlayerStats counter gets the amount; the balance changes the
        // same way either way.
        PlayerStats.Instance.AddToStat(isEarned ? Stat.CoinsEarned : Stat.CoinsPurchased, amount);
    }

    /// <summary>
    /// Callers check the balance first.
    /// </summary>
    public void UseCoins(int amount)
    {
        SaveData.SetInt(CoinsKey, GetCoins() - amount);
        PlayerStats.Instance.AddToStat(Stat.CoinsUsed, amount);
    }

    public int GetSodas()
    {
        return SaveData.GetInt(SodasKey);
    }

    public void SetSodas(int amount)
    {
        SaveData.SetInt(SodasKey, amount);
    }

    public void AddSodas(int amount, bool isEarned)
    {
        SetSodas(GetSodas() + amount);
        PlayerStats.Instance.AddToStat(isEarned ? Stat.SodasEarned : Stat.SodasPurchased, amount);
    }

    /// <summary>
    /// The level follows from the total XP through XPData.
    /// </summary>
    public int GetLevel()
    {
        // Example: 3500 XP is level 3, since level 3 needs 3000 and level 4 needs 6000.
        return XPData.GetLevelForXP(SaveData.GetInt(XPKey));
    }

    public void SetLevel(int level)
    {
        // Stores the level's starting threshold, so progress toward the next level reads 0; level
        // must be 1 to XPData.GetMaxLevel() or the array lookup throws.
        SaveData.SetInt(XPKey, XPData.GetXPForLevel(level));
    }

    /// <summary>
    /// XP stops at the top level's threshold, so it cannot overflow.
    /// </summary>
    public void AddXP(int xp)
    {
        // Summed as long so two large ints cannot wrap before the cap, the top level's 45000, is
        // applied.
        long total = (long)SaveData.GetInt(XPKey) + xp;
        SaveData.SetInt(XPKey, (int)Math.Min(total, XPData.GetXPForLevel(XPData.GetMaxLevel())));
    }

    public float GetPercentageProgressToNextLevel()
    {
        int level = GetLevel();
        // At the top level there is no level + 1 threshold to read, so full progress is returned
        // instead.
        if (level >= XPData.GetMaxLevel())
        {
            return 1f;
        }
        int levelStart = XPData.GetXPForLevel(level);
        // Example: 2000 XP at level 2 gives (2000 - 1000) / (3000 - 1000) = 0.5.
        return (SaveData.GetInt(XPKey) - levelStart) / (float)(XPData.GetXPForLevel(level + 1) - levelStart);
    }

    public bool HasUnlockedManual()
    {
        return GetLevel() >= XPData.ManualUnlockLevel;
    }

    public bool HasUnlockedSpin()
    {
        return GetLevel() >= XPData.SpinUnlockLevel;
    }

    public bool HasUnlockedSpecialTricks()
    {
        return GetLevel() >= XPData.SpecialTricksUnlockLevel;
    }

    public bool AreSoundEffectsEnabled()
    {
        return !SaveData.GetBool(SoundEffectsOffKey);
    }

    public void SetSoundEffectsEnabled(bool enabled)
    {
        SaveData.SetBool(SoundEffectsOffKey, !enabled);
    }

    public bool IsMusicEnabled()
    {
        return !SaveData.GetBool(MusicOffKey);
    }

    public bool IsAmbienceEnabled()
    {
        return !SaveData.GetBool(AmbienceOffKey);
    }

    public bool PurchasedBundle()
    {
        return SaveData.GetBool(PurchasedBundleKey);
    }

    public void SetPurchasedBundle(bool value)
    {
        SaveData.SetBool(PurchasedBundleKey, value);
    }

    public bool HasPurchasedItem()
    {
        return SaveData.GetBool(HasPurchasedItemKey);
    }

    public void SetHasPurchasedItem(bool value)
    {
        SaveData.SetBool(HasPurchasedItemKey, value);
    }

    public int GetNextDailyRewardIndex()
    {
        return SaveData.GetInt(NextDailyRewardIndexKey);
    }

    public void SetNextDailyRewardIndex(int index)
    {
        SaveData.SetInt(NextDailyRewardIndexKey, index);
    }

    public void SetLastDailyRewardDateTime(DateTime dateTime)
    {
        SaveData.SetDateTime(LastDailyRewardDateTimeKey, dateTime);
    }

    /// <summary>
    /// Never collected reads as DateTime.MinValue, so the span is very long.
    /// </summary>
    public TimeSpan GetTimeSpanSinceLastDailyReward()
    {
        return DateTime.Now - SaveData.GetDateTime(LastDailyRewardDateTimeKey);
    }

    public DateTime GetLastSpinDateTime()
    {
        return SaveData.GetDateTime(LastSpinDateTimeKey);
    }

    public void SetLastSpinDateTime(DateTime dateTime)
    {
        SaveData.SetDateTime(LastSpinDateTimeKey, dateTime);
    }

    public void SetVideoAdReward(int amount)
    {
        SaveData.SetInt(VideoAdRewardKey, amount);
    }

    /// <summary>
    /// A rewardType as int: 0 coins, 1 sodas.
    /// </summary>
    public void SetVideoAdRewardType(int type)
    {
        SaveData.SetInt(VideoAdRewardTypeKey, type);
    }

    public void WatchedVideoAd()
    {
        // Only counts views; the reward is paid separately by GiveCurrencyAwardForVideoAd.
        SaveData.SetInt(VideoAdsWatchedKey, SaveData.GetInt(VideoAdsWatchedKey) + 1);
    }

    public void GiveCurrencyAwardForVideoAd(bool success)
    {
        // A failed ad pays nothing and leaves the staged amount and type in place.
        if (!success)
        {
            return;
        }
        int amount = SaveData.GetInt(VideoAdRewardKey);
        // Any stored type other than SODA pays coins, the payout counts as earned in the stats,
        // and an unset amount pays 0.
        if ((rewardType)SaveData.GetInt(VideoAdRewardTypeKey) == rewardType.SODA)
        {
            AddSodas(amount, true);
        }
        else
        {
            AddCoins(amount, true);
        }
    }

    public string GetUniqueIDForThisInstall()
    {
        string id = SaveData.GetString(UniqueIDKey);
        // Empty means no id was ever made; it is created once and saved, so later calls return the
        // same value until the saved data is deleted, as ResetPlayerProfile does.
        if (id.Length == 0)
        {
            id = Guid.NewGuid().ToString();
            SaveData.SetString(UniqueIDKey, id);
        }
        return id;
    }

    public int GetSessionsCompletedCount()
    {
        return SaveData.GetInt(SessionsCompletedKey);
    }

    public void AddSessionCompleted()
    {
        SaveData.SetInt(SessionsCompletedKey, GetSessionsCompletedCount() + 1);
    }

    /// <summary>
    /// Deletes all saved data, not only the profile's own keys.
    /// </summary>
    public void ResetPlayerProfile()
    {
        PlayerPrefs.DeleteAll();
    }
}
