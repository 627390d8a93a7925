/*
 * Turns the player's stat levels into skater tuning values and writes them back into the skater
 * data. Each value comes from linear interpolation between a Lvl00 and a Lvl10 value: the span is
 * divided by numStatModifiers, multiplied by the stat, and added to Lvl00. For example, with Lvl00
 * 10, Lvl10 20, numStatModifiers 10 and stat 3, the span 10 becomes 1 per step, so the result is 3
 * + 10 = 13. Awake publishes the instance through sc. CalculateStats runs every calculation, and
 * each one reads the PlayerStats and Skater singletons fresh on every call.
 */
using UnityEngine;

public class StatCalculations : MonoBehaviour
{
	/// <summary>
	/// Static handle to the component, assigned in Awake. It stays null until one instance has
	/// awoken, and only the most recently awoken instance is kept.
	/// </summary>
	public static StatCalculations sc {
		get;
		private set;
	}

	private float _tier1MaxPush { get { return 14 + PlayerStats.Instance.GetStat(Stat.StatSpeed) * 0.2f;} }
	private float _tier2MaxPush { get { return 18 + PlayerStats.Instance.GetStat(Stat.StatSpeed) * 0.6f;} }
	private float _tier3MaxPush { get { return 22 + PlayerStats.Instance.GetStat(Stat.StatSpeed) * 0.6f;} }
	private float _tier4MaxPush { get { return 29 + PlayerStats.Instance.GetStat(Stat.StatSpeed) * 0.6f;} }

	private float _tier1MaxOverallPush { get { return 18 + PlayerStats.Instance.GetStat(Stat.StatSpeed) * 0.4f;} }
	private float _tier2MaxOverallPush { get { return 22 + PlayerStats.Instance.GetStat(Stat.StatSpeed) * 0.8f;} }
	private float _tier3MaxOverallPush { get { return 25 + PlayerStats.Instance.GetStat(Stat.StatSpeed) * 0.8f;} }
	private float _tier4MaxOverallPush { get { return 25 + PlayerStats.Instance.GetStat(Stat.StatSpeed) * 0.6f;} }

    private float _maxSpin { get { return 2 + PlayerStats.Instance.GetStat(Stat.StatSpin) * 0.2f;} }

	private float _maxGrind { get { return 15 - PlayerStats.Instance.GetStat(Stat.StatGrind) * 1.5f;} }
	private float _maxManual { get { return 15 - PlayerStats.Instance.GetStat(Stat.StatManual) * 1.5f;} }
	
	private float _maxOllie { get { return _maxOllie;} }
	private float _minimumOllie { get { return 3000 + PlayerStats.Instance.GetStat(Stat.StatOllie) * 50;} }
	private float _timeToReachMaxOllie { get { return 4 + PlayerStats.Instance.GetStat(Stat.StatOllie)/2; } }

	private float _maxTrick { get { return 0.2f - PlayerStats.Instance.GetStat(Stat.StatTrick) * 0.02f;} }
	
	/// <summary>
	/// Number of stat steps between the Lvl00 and Lvl10 data values. Every interpolation divides by
	/// it, so it sets how far one stat point moves each value.
	/// </summary>
	private int numStatModifiers = PlayerStats.MaxUpgradeStat;
	
	public float tier1MaxPush { get; set; }
	public float tier2MaxPush { get; set; }
	public float tier3MaxPush { get; set; }
	public float tier4MaxPush { get; set; }

	public float tier1MaxOverallPush { get; set; }
	public float tier2MaxOverallPush { get; set; }
	public float tier3MaxOverallPush { get; set; }
	public float tier4MaxOverallPush { get; set; }

    public float maxSpin { get; set; }

	public float maxGrind { get; set; }
	public float maxOllie { get; set; }
	
	public float minOllie { get; set; }
	
	public float timeToReachMaxOllie { get; set; }

	public float maxManual { get; set; }

	public float maxTrick { get; set; }

	/// <summary>
	/// Publishes this instance through sc. If another instance awakes later, it replaces this one.
	/// </summary>
	void Awake()
	{
		sc = this;	
	}

	/// <summary>
	/// Sets both maxPushSpeedMod and maxOverallSpeedMod on every speed tier. Each tier uses its own
	/// Lvl00 and Lvl10 values, so the tiers scale independently for the same speed stat.
	/// </summary>
	public void CalculateSpeed() {
		for (int i = 0; i < Skater.Instance.GetSkaterData().speedTiers.Length; i++) {
			float val = ( Skater.Instance.GetSkaterData().speedTiers[i].maxPushSpeedLvl10 - Skater.Instance.GetSkaterData().speedTiers[i].maxPushSpeedLvl00 );
			val /= numStatModifiers;
			val = (PlayerStats.Instance.GetStat(Stat.StatSpeed) * val) + Skater.Instance.GetSkaterData().speedTiers[i].maxPushSpeedLvl00;
			Skater.Instance.GetSkaterData().speedTiers[i].maxPushSpeedMod = val;
		}
		for (int i = 0; i < Skater.Instance.GetSkaterData().speedTiers.Length; i++) {
			float val = ( Skater.Instance.GetSkaterData().speedTiers[i].maxOverallSpeedLvl10 - Skater.Instance.GetSkaterData().speedTiers[i].maxOverallSpeedLvl00 );
			val /= numStatModifiers;
			val = (PlayerStats.Instance.GetStat(Stat.StatSpeed) * val) + Skater.Instance.GetSkaterData().speedTiers[i].maxOverallSpeedLvl00;
			Skater.Instance.GetSkaterData().speedTiers[i].maxOverallSpeedMod = val;
		}
	}

	/// <summary>
	/// Stores the minimum and maximum ollie force both on this component and in the skater data. It
	/// then sets the charge time in the skater data.
	/// </summary>
	public void CalculateOllie() {
		float val = Skater.Instance.GetSkaterData().minOllieForceLvl10 - Skater.Instance.GetSkaterData().minOllieForceLvl00;
		val /= numStatModifiers;
		val *= PlayerStats.Instance.GetStat(Stat.StatOllie);
		minOllie = Skater.Instance.GetSkaterData().minOllieForceLvl00 + val;
		Skater.Instance.GetSkaterData().minOllieMod = minOllie;
		
		val = Skater.Instance.GetSkaterData().maxOllieForceLvl10 - Skater.Instance.GetSkaterData().maxOllieForceLvl00;
		val /= numStatModifiers;
		val *= PlayerStats.Instance.GetStat(Stat.StatOllie);
		maxOllie = Skater.Instance.GetSkaterData().maxOllieForceLvl00 + val;
		Skater.Instance.GetSkaterData().maxOllieMod = maxOllie;

		val = (Skater.Instance.GetSkaterData().timeToReachMaxOllieLvl10 - Skater.Instance.GetSkaterData().timeToReachMaxOllieLvl00);
		// The float cast keeps the division fractional even if both operands are integers.
		float statFraction = PlayerStats.Instance.GetStat(Stat.StatOllie) / (float)numStatModifiers;
		// Interpolates from Lvl00 toward Lvl10, e.g. Lvl00 4, Lvl10 2, stat 5: 4 + 0.5 * (2 - 4) =
		// 3.
		Skater.Instance.GetSkaterData().__timeToReachMaxOllie = (Skater.Instance.GetSkaterData().timeToReachMaxOllieLvl00) + (statFraction * val);
		// The perk multiplier applies after interpolation. For example, an interpolated 3 with a
		// multiplier of 0.8 stores 2.4.
		Skater.Instance.GetSkaterData().__timeToReachMaxOllie *= PerkManager.Instance.GetOllieChargeTimeMultiplier();
	}
	
	/// <summary>
	/// Uses the player's spin stat. SetSessionSpinValue can be called directly to apply some other
	/// value without changing PlayerStats.
	/// </summary>
	public void CalculateSpin() {
		SetSessionSpinValue(PlayerStats.Instance.GetStat(Stat.StatSpin));
	}

	/// <summary>
	/// The stat value is not clamped. A value outside 0 to numStatModifiers extrapolates past the
	/// Lvl00 to Lvl10 range for both the spin time and the leeway.
	/// </summary>
	public void SetSessionSpinValue(float spinStatValue) {
		// Set the time to spin
		float val = (Skater.Instance.GetSkaterData().timeToSpin360Lvl10 - Skater.Instance.GetSkaterData().timeToSpin360Lvl00);
		val /= numStatModifiers;
		val = (spinStatValue * val) + Skater.Instance.GetSkaterData().timeToSpin360Lvl00;
		Skater.Instance.GetSkaterData().timeToSpin360Mod = val;

		// Set the leeway
		val = Skater.Instance.GetSkaterData().spinRotationLeewayLvl10 - Skater.Instance.GetSkaterData().spinRotationLeewayLvl00;
		val /= numStatModifiers;
		val = (spinStatValue * val) + Skater.Instance.GetSkaterData().spinRotationLeewayLvl00;
		Skater.Instance.GetSkaterData().spinRotationLeewayMod = val;
	}

	/// <summary>
	/// Interpolates on-rail drag from the grind stat and then divides by 100. For example, an
	/// interpolated 5 is stored as 0.05.
	/// </summary>
	public void CalculateGrind() {
		float val = Skater.Instance.GetSkaterData().onRailDragLvl10 - Skater.Instance.GetSkaterData().onRailDragLvl00;
		val /= numStatModifiers;
		val = (PlayerStats.Instance.GetStat(Stat.StatGrind) * val) + Skater.Instance.GetSkaterData().onRailDragLvl00;
		val /= 100; // Scaled down so the data values don't need to be so low
		Skater.Instance.GetSkaterData().onRailDragMod = val;
	}
	
	/// <summary>
	/// Works like the grind calculation but uses the manual stat. An interpolated 8 is stored as
	/// 0.08.
	/// </summary>
	public void CalculateManual() {
		float val = Skater.Instance.GetSkaterData().inManualDragLvl10 - Skater.Instance.GetSkaterData().inManualDragLvl00;
		val /= numStatModifiers;
		val = (PlayerStats.Instance.GetStat(Stat.StatManual) * val) + Skater.Instance.GetSkaterData().inManualDragLvl00;
		val /= 100; // Scaled down so the data values don't need to be so low
		Skater.Instance.GetSkaterData().inManualDragMod = val;
	}
	
	/// <summary>
	/// Uses the fraction form, Lvl0 + span × stat / numStatModifiers, which gives the same result
	/// as the divide-then-multiply form used elsewhere.
	/// </summary>
	public void CalculateTrick() {
		float val = (Skater.Instance.GetSkaterData().trickSpeedLevel10 - Skater.Instance.GetSkaterData().trickSpeedLevel0);
		float statFraction = PlayerStats.Instance.GetStat(Stat.StatTrick) / (float)numStatModifiers;
		Skater.Instance.GetSkaterData().trickSpeed = (Skater.Instance.GetSkaterData().trickSpeedLevel0) + (val * statFraction);
	}

	/// <summary>
	/// Each calculation writes only its own fields and reads none of the others' results, so the
	/// call order does not change the outcome.
	/// </summary>
	public void CalculateStats() {
		CalculateSpeed();
		CalculateSpin();
		CalculateGrind();
		CalculateOllie();
		CalculateManual();
		CalculateTrick();
	}
}
