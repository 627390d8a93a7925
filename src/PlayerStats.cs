// SKELETON
using UnityEngine;

public class PlayerStats : MonoBehaviour
{
    public static PlayerStats Instance;
    public static bool isAirTrickBonus, isAirTrickBonus25, isDistanceBonus, isDistanceBonus25, isDoubleCoins, isDoubleCoins25,
        isGapBonus, isGapBonus25, isGetUpCostDeduction, isGetUpCostDeduction25, isGrindBonus, isGrindBonus25,
        isManualBonus, isManualBonus25, isMultiplier2x, isMultiplier2x25;
    public int GetStat(Stat stat) { throw new System.NotImplementedException(); }
    public int GetUnmodifiedPlayerStat(Stat stat) { throw new System.NotImplementedException(); }
    public void SetStat(Stat stat, int value) { throw new System.NotImplementedException(); }
    public void AddToStat(Stat stat, int amount) { throw new System.NotImplementedException(); }
}
