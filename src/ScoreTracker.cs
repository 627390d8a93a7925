/*
 * Holds the run score and one bonus level per BonusType, indexed by the enum's int value.
 * Set_Up_Bonuses fills the levels from PowerUpScript's three slots, and Reset_Bonuses sets them
 * all back to zero.
 */
using System;
using UnityEngine;

/// <summary>
/// The run's total score and the bonus level of each BonusType, which BonusData turns into
/// multipliers.
/// </summary>
public class ScoreTracker : MonoBehaviour
{
    public int levelMultiplier = 1;

    private int totalScore;
    /// <summary>
    /// One entry per enum member, so every BonusType value must lie in 0 to count - 1 for the
    /// indexing to work.
    /// </summary>
    private int[] bonusLevels = new int[Enum.GetValues(typeof(BonusType)).Length];

    public int GetTotalScore()
    {
        return totalScore;
    }

    public int GetBonusLevel(BonusType bonusType)
    {
        return bonusLevels[(int)bonusType];
    }

    public void SetBonusLevel(BonusType bonusType, int level)
    {
        bonusLevels[(int)bonusType] = level;
    }

    public void Reset_Bonuses()
    {
        Array.Clear(bonusLevels, 0, bonusLevels.Length);
    }

    /// <summary>
    /// Turns PowerUpScript's picks into bonus levels: a 15% pick is level 1 and a 25% pick level 2.
    /// </summary>
    public void Set_Up_Bonuses()
    {
        PowerUpScript powerUps = PowerUpScript.Instance;
        // Each slot can set several bonus types; a later slot overwrites a type an earlier one
        // set, and levels from earlier calls stay unless Reset_Bonuses runs first.
        for (int i = 0; i < 3; i++)
        {
            if (powerUps.bonus[i] <= 0)
            {
                continue;
            }
            // Any positive value below 0.25 gives level 1, for example 0.2 gives 1.
            int level = powerUps.bonus[i] >= .25f ? 2 : 1;
            if (powerUps.airBonusOn[i]) SetBonusLevel(BonusType.AirTrick, level);
            if (powerUps.distanceBonusOn[i]) SetBonusLevel(BonusType.DistancePoints, level);
            if (powerUps.doubleCoinBonusOn[i]) SetBonusLevel(BonusType.Coin, level);
            if (powerUps.gapBonusOn[i]) SetBonusLevel(BonusType.Gap, level);
            if (powerUps.getUpBonusOn[i]) SetBonusLevel(BonusType.SodaCost, level);
            if (powerUps.grindBonusOn[i]) SetBonusLevel(BonusType.GrindTrick, level);
            if (powerUps.manualBonusOn[i]) SetBonusLevel(BonusType.ManualTrick, level);
            if (powerUps.multiplierBonusOn[i]) SetBonusLevel(BonusType.TotalScore, level);
        }
    }
}
