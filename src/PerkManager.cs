using System;
using UnityEngine;

/// <summary>
/// The perks of the worn outfit and the worn board. CasManager sets them when an item is put on;
/// they are saved, so they hold across restarts.
/// </summary>
public class PerkManager : MonoBehaviour
{
    private static readonly ItemCategory[] WornCategories = { ItemCategory.Outfits, ItemCategory.Boards };

    public static PerkManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void SetPerkDataForItemCategory(ItemCategory category, PerkType perkType, float perkAmount)
    {
        SaveData.SetInt(TypeKey(category), (int)perkType);
        SaveData.SetInt(AmountKey(category), BitConverter.SingleToInt32Bits(perkAmount));
    }

    /// <summary>
    /// The sum over the worn items with this perk, 0 if none has it.
    /// </summary>
    public float GetPerkAmount(PerkType perkType)
    {
        float total = 0f;
        foreach (ItemCategory category in WornCategories)
        {
            if (GetPerkType(category) == perkType)
            {
                total += GetAmount(category);
            }
        }
        return total;
    }

    /// <summary>
    /// The product over the worn items with this perk, 1 if none has it.
    /// </summary>
    public float GetOllieChargeTimeMultiplier()
    {
        float multiplier = 1f;
        foreach (ItemCategory category in WornCategories)
        {
            if (GetPerkType(category) == PerkType.OllieChargeTimeMultiplier)
            {
                multiplier *= GetAmount(category);
            }
        }
        return multiplier;
    }

    public bool AreAllStatsMaxed()
    {
        foreach (Stat stat in PlayerStats.UpgradeStats)
        {
            if (PlayerStats.Instance.GetStat(stat) < PlayerStats.MaxUpgradeStat)
            {
                return false;
            }
        }
        return true;
    }

    private static PerkType GetPerkType(ItemCategory category)
    {
        return (PerkType)SaveData.GetInt(TypeKey(category));
    }

    /// <summary>
    /// The float is saved as its bits in an int, so it comes back exactly.
    /// </summary>
    private static float GetAmount(ItemCategory category)
    {
        return BitConverter.Int32BitsToSingle(SaveData.GetInt(AmountKey(category)));
    }

    private static string TypeKey(ItemCategory category)
    {
        return "Perk." + category + ".Type";
    }

    private static string AmountKey(ItemCategory category)
    {
        return "Perk." + category + ".Amount";
    }
}
