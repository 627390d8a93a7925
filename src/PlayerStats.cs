using System;
using UnityEngine;

/// <summary>
/// Saved counters and records per Stat, plus the six upgrade stats (0 to 10) bought in the career
/// menu.
/// </summary>
public class PlayerStats : MonoBehaviour
{
    public const int MaxUpgradeStat = 10;

    public static readonly Stat[] UpgradeStats = { Stat.StatGrind, Stat.StatManual, Stat.StatOllie, Stat.StatSpeed, Stat.StatSpin, Stat.StatTrick };

    public static PlayerStats Instance;
    public static bool isAirTrickBonus, isAirTrickBonus25, isDistanceBonus, isDistanceBonus25, isDoubleCoins, isDoubleCoins25,
        isGapBonus, isGapBonus25, isGetUpCostDeduction, isGetUpCostDeduction25, isGrindBonus, isGrindBonus25,
        isManualBonus, isManualBonus25, isMultiplier2x, isMultiplier2x25;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// An upgrade stat is raised to the worn SetAllStatsPct perk: a perk of 0.5 makes it at least 5.
    /// </summary>
    public int GetStat(Stat stat)
    {
        int value = GetUnmodifiedPlayerStat(stat);
        if (Array.IndexOf(UpgradeStats, stat) < 0)
        {
            return value;
        }
        int perkFloor = (int)Math.Floor(PerkManager.Instance.GetPerkAmount(PerkType.SetAllStatsPct) * MaxUpgradeStat);
        return Math.Min(MaxUpgradeStat, Math.Max(value, perkFloor));
    }

    public int GetUnmodifiedPlayerStat(Stat stat)
    {
        return SaveData.GetInt(Key(stat));
    }

    public void SetStat(Stat stat, int value)
    {
        SaveData.SetInt(Key(stat), value);
    }

    public void AddToStat(Stat stat, int amount)
    {
        SetStat(stat, GetUnmodifiedPlayerStat(stat) + amount);
    }

    private static string Key(Stat stat)
    {
        return "Stat." + stat;
    }
}
