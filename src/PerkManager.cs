// SKELETON
using UnityEngine;

public class PerkManager : MonoBehaviour
{
    public static PerkManager Instance;
    public void SetPerkDataForItemCategory(ItemCategory category, PerkType perkType, float perkAmount) { throw new System.NotImplementedException(); }
    public float GetPerkAmount(PerkType perkType) { throw new System.NotImplementedException(); }
    public float GetOllieChargeTimeMultiplier() { throw new System.NotImplementedException(); }
    public bool AreAllStatsMaxed() { throw new System.NotImplementedException(); }
}
