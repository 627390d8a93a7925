using System;
using UnityEngine;

/// <summary>
/// One speed tier: each value at stat level 0 and 10, and the session value StatCalculations
/// works out between them.
/// </summary>
[Serializable]
public class SpeedTier
{
    public float maxPushSpeedLvl00;
    public float maxPushSpeedLvl10;
    public float maxPushSpeedMod;
    public float maxOverallSpeedLvl00;
    public float maxOverallSpeedLvl10;
    public float maxOverallSpeedMod;
}

/// <summary>
/// The skater's tuning: every upgradeable value at stat level 0 and 10 (Lvl00 and Lvl10), the
/// session values StatCalculations writes (Mod), and the coin price of each upgrade step.
/// </summary>
public class SkaterData : MonoBehaviour
{
    public SpeedTier[] speedTiers = new SpeedTier[0];

    public float minOllieForceLvl00 = 3000f;
    public float minOllieForceLvl10 = 3500f;
    public float minOllieMod;
    public float maxOllieForceLvl00 = 4500f;
    public float maxOllieForceLvl10 = 6000f;
    public float maxOllieMod;
    public float timeToReachMaxOllieLvl00 = 4f;
    public float timeToReachMaxOllieLvl10 = 2f;
    public float __timeToReachMaxOllie;

    public float timeToSpin360Lvl00 = 1f;
    public float timeToSpin360Lvl10 = 0.5f;
    public float timeToSpin360Mod;
    public float spinRotationLeewayLvl00 = 20f;
    public float spinRotationLeewayLvl10 = 45f;
    public float spinRotationLeewayMod;

    public float onRailDragLvl00 = 50f;
    public float onRailDragLvl10 = 10f;
    public float onRailDragMod;
    public float inManualDragLvl00 = 50f;
    public float inManualDragLvl10 = 10f;
    public float inManualDragMod;

    public float trickSpeedLevel0 = 1f;
    public float trickSpeedLevel10 = 2f;
    public float trickSpeed;

    /// <summary>
    /// The price of the step up from each level, 0 to 10; entry 10 is read but never charged.
    /// </summary>
    public int[] statUpgradeCost = { 100, 200, 300, 500, 750, 1000, 1500, 2000, 3000, 5000, 0 };
}
