// SKELETON
using System;
using UnityEngine;

public class Profile : MonoBehaviour
{
    public const string SoundEffectsOffKey = "SoundEffectsOff";
    public const string MusicOffKey = "MusicOff";
    public const string AmbienceOffKey = "AmbienceOff";
    public static Profile Instance;
    public int GetCoins() { throw new System.NotImplementedException(); }
    public void AddCoins(int amount, bool isEarned) { throw new System.NotImplementedException(); }
    public void UseCoins(int amount) { throw new System.NotImplementedException(); }
    public int GetSodas() { throw new System.NotImplementedException(); }
    public void SetSodas(int amount) { throw new System.NotImplementedException(); }
    public void AddSodas(int amount, bool isEarned) { throw new System.NotImplementedException(); }
    public int GetLevel() { throw new System.NotImplementedException(); }
    public void SetLevel(int level) { throw new System.NotImplementedException(); }
    public void AddXP(int xp) { throw new System.NotImplementedException(); }
    public float GetPercentageProgressToNextLevel() { throw new System.NotImplementedException(); }
    public bool HasUnlockedManual() { throw new System.NotImplementedException(); }
    public bool HasUnlockedSpin() { throw new System.NotImplementedException(); }
    public bool HasUnlockedSpecialTricks() { throw new System.NotImplementedException(); }
    public bool AreSoundEffectsEnabled() { throw new System.NotImplementedException(); }
    public void SetSoundEffectsEnabled(bool enabled) { throw new System.NotImplementedException(); }
    public bool IsMusicEnabled() { throw new System.NotImplementedException(); }
    public bool IsAmbienceEnabled() { throw new System.NotImplementedException(); }
    public bool PurchasedBundle() { throw new System.NotImplementedException(); }
    public void SetPurchasedBundle(bool value) { throw new System.NotImplementedException(); }
    public bool HasPurchasedItem() { throw new System.NotImplementedException(); }
    public void SetHasPurchasedItem(bool value) { throw new System.NotImplementedException(); }
    public int GetNextDailyRewardIndex() { throw new System.NotImplementedException(); }
    public void SetNextDailyRewardIndex(int index) { throw new System.NotImplementedException(); }
    public void SetLastDailyRewardDateTime(DateTime dateTime) { throw new System.NotImplementedException(); }
    public TimeSpan GetTimeSpanSinceLastDailyReward() { throw new System.NotImplementedException(); }
    public DateTime GetLastSpinDateTime() { throw new System.NotImplementedException(); }
    public void SetLastSpinDateTime(DateTime dateTime) { throw new System.NotImplementedException(); }
    public void SetVideoAdReward(int amount) { throw new System.NotImplementedException(); }
    public void SetVideoAdRewardType(int type) { throw new System.NotImplementedException(); }
    public void WatchedVideoAd() { throw new System.NotImplementedException(); }
    public void GiveCurrencyAwardForVideoAd(bool success) { throw new System.NotImplementedException(); }
    public string GetUniqueIDForThisInstall() { throw new System.NotImplementedException(); }
    public int GetSessionsCompletedCount() { throw new System.NotImplementedException(); }
    public void AddSessionCompleted() { throw new System.NotImplementedException(); }
    public void ResetPlayerProfile() { throw new System.NotImplementedException(); }
}
