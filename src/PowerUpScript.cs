/*
 * Picks up to three bonuses for a run from PlayerStats flags and stores their sizes in bonus. It
 * also records which bonus type owns each slot in the parallel *BonusOn arrays. Start allocates
 * the arrays. Clear_Bonuses must run before Select_Bonus: it zeroes the slots and sets
 * selectBonus, and without that Select_Bonus does nothing. Add_Bonus fills the next free slot.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class PowerUpScript : MonoBehaviour 
{
	[HideInInspector]
	public float[] bonus;

	public static PowerUpScript Instance;
	
	[HideInInspector]
	public bool selectBonus;

	//Trick Type
	[HideInInspector]
	public bool[] airBonusOn;
	[HideInInspector]
	public bool[] distanceBonusOn;
	[HideInInspector]
	public bool[] doubleCoinBonusOn;
	[HideInInspector]
	public bool[] gapBonusOn;
	[HideInInspector]
	public bool[] getUpBonusOn;
	[HideInInspector]
	public bool[] grindBonusOn;
	[HideInInspector]
	public bool[] manualBonusOn;
	[HideInInspector]
	public bool[] multiplierBonusOn;

	private string bonusDebug = string.Empty;

	/// <summary>
	/// Set by the 25% branches just before Add_Bonus is called. Add_Bonus reads it and clears it.
	/// </summary>
	private bool is25Percent;

	/// <summary>
	/// Names of the bonus types already granted. A type is granted at most once, even if both its
	/// normal and its 25% flag are set.
	/// </summary>
	private List<string> powerList = new List<string>();

	void Awake()
	{
		Instance = this;
	}

	void Start () 
	{
		bonus = new float[4];
		airBonusOn = new bool[4];
		distanceBonusOn = new bool[4];
		doubleCoinBonusOn = new bool[4];
		gapBonusOn = new bool[4];
		getUpBonusOn = new bool[4];
		grindBonusOn = new bool[4];
		manualBonusOn = new bool[4];
		multiplierBonusOn = new bool[4];


	}

	public void Select_Bonus ()
	{
		if (selectBonus)
		{
			// Each pass grants the first eligible type in the fixed order Air, Distance, Double
			// Coins, Gap, Get Up, Grind, Manual, Multiplier. The normal flag is checked before the
			// 25% flag. Example: with isAirTrickBonus and isGrindBonus25 set, pass 0 sets
			// bonus[0]=.15 and airBonusOn[0]. Pass 1 skips Air and sets bonus[1]=.25 and
			// grindBonusOn[1]. Pass 2 reaches the else.
			for (int UpgradeNum = 0; UpgradeNum < 3; UpgradeNum++)
			{
				// The pass index equals the slot Add_Bonus fills, because slots are filled in
				// order starting from cleared state.
				if (PlayerStats.isAirTrickBonus && !powerList.Contains("Air Bonus"))
				{
					powerList.Add("Air Bonus");
					airBonusOn[UpgradeNum] = true;
					bonusDebug = "Air Bonus!";
					Add_Bonus();
				}
				else if (PlayerStats.isAirTrickBonus25 && !powerList.Contains("Air Bonus"))
				{
					powerList.Add("Air Bonus");
					airBonusOn[UpgradeNum] = true;
					bonusDebug = "Air Bonus 25%!";
					is25Percent = true;
					Add_Bonus();
				}
				else if (PlayerStats.isDistanceBonus && !powerList.Contains("Distance Bonus"))
				{
					powerList.Add("Distance Bonus");
					distanceBonusOn[UpgradeNum] = true;
					bonusDebug = "Distance Bonus!";
					Add_Bonus();
				}
				else if (PlayerStats.isDistanceBonus25 && !powerList.Contains("Distance Bonus"))
				{
					powerList.Add("Distance Bonus");
					distanceBonusOn[UpgradeNum] = true;
					bonusDebug = "Distance Bonus 25%!";
					is25Percent = true;
					Add_Bonus();
				}
				else if (PlayerStats.isDoubleCoins && !powerList.Contains("Double Coins"))
				{
					powerList.Add("Double Coins");
					doubleCoinBonusOn[UpgradeNum] = true;
					bonusDebug = "Double Coins Bonus!";
					Add_Bonus();
				}
				else if (PlayerStats.isDoubleCoins25 && !powerList.Contains("Double Coins"))
				{
					powerList.Add("Double Coins");
					doubleCoinBonusOn[UpgradeNum] = true;
					bonusDebug = "Double Coins Bonus 25%!";
					is25Percent = true;
					Add_Bonus();
				}
				else if (PlayerStats.isGapBonus && !powerList.Contains("Gap Bonus"))
				{
					powerList.Add("Gap Bonus");
					gapBonusOn[UpgradeNum] = true;
					bonusDebug = "Gap Bonus!";
					Add_Bonus();
				}
				else if (PlayerStats.isGapBonus25 && !powerList.Contains("Gap Bonus"))
				{
					powerList.Add("Gap Bonus");
					gapBonusOn[UpgradeNum] = true;
					bonusDebug = "Gap Bonus 25%!";
					is25Percent = true;
					Add_Bonus();
				}
				else if (PlayerStats.isGetUpCostDeduction && !powerList.Contains("Get Up Bonus"))
				{
					powerList.Add("Get Up Bonus");
					getUpBonusOn[UpgradeNum] = true;
					bonusDebug = "Get Up Bonus!";
					Add_Bonus();
				}
				else if (PlayerStats.isGetUpCostDeduction25 && !powerList.Contains("Get Up Bonus"))
				{
					powerList.Add("Get Up Bonus");
					getUpBonusOn[UpgradeNum] = true;
					bonusDebug = "Get Up Bonus 25%!";
					is25Percent = true;
					Add_Bonus();
				}
				else if (PlayerStats.isGrindBonus && !powerList.Contains("Grind Bonus"))
				{
					powerList.Add("Grind Bonus");
					grindBonusOn[UpgradeNum] = true;
					bonusDebug = "Grind Bonus!";
					Add_Bonus();
				}
				else if (PlayerStats.isGrindBonus25 && !powerList.Contains("Grind Bonus"))
				{
					powerList.Add("Grind Bonus");
					grindBonusOn[UpgradeNum] = true;
					bonusDebug = "Grind Bonus 25%!";
					is25Percent = true;
					Add_Bonus();
				}
				else if (PlayerStats.isManualBonus && !powerList.Contains("Manual Bonus"))
				{
					powerList.Add("Manual Bonus");
					manualBonusOn[UpgradeNum] = true;
					bonusDebug = "Manual Bonus!";
					Add_Bonus();
				}
				else if (PlayerStats.isManualBonus25 && !powerList.Contains("Manual Bonus"))
				{
					powerList.Add("Manual Bonus");
					manualBonusOn[UpgradeNum] = true;
					bonusDebug = "Manual Bonus 25%!";
					is25Percent = true;
					Add_Bonus();
				}
				else if (PlayerStats.isMultiplier2x && !powerList.Contains("Multiplier Bonus"))
				{
					powerList.Add("Multiplier Bonus");
					multiplierBonusOn[UpgradeNum] = true;
					bonusDebug = "Multiplier Bonus!";
					Add_Bonus();
				}
				else if (PlayerStats.isMultiplier2x25 && !powerList.Contains("Multiplier Bonus"))
				{
					powerList.Add("Multiplier Bonus");
					multiplierBonusOn[UpgradeNum] = true;
					bonusDebug = "Multiplier Bonus 25%!";
					is25Percent = true;
					Add_Bonus();
				}
				else
				{
					// This does not break the loop. Later passes see the same state and also land
					// here.
					selectBonus = false;
				}                
			}   
		}
	}

	private void Add_Bonus()
	{
		// Fills the first slot still at 0. Slot 2 is written when slots 0 and 1 are taken, which
		// ends selection.
		if (is25Percent)
		{
			if (bonus[0] == 0)
			{
				bonus[0] = .25f;
				Debug.Log("Bonus 1: " + bonusDebug);
			}
			else if (bonus[1] == 0)
			{
				bonus[1] = .25f;
				Debug.Log("Bonus 2: " + bonusDebug);
			}
			else
			{
				bonus[2] = .25f;
				Debug.Log("Bonus 3: " + bonusDebug);
				// Filling the third slot turns off selection.
				selectBonus = false;
			}
			is25Percent = false;
		}
		else
		{
			if (bonus[0] == 0)
			{
				bonus[0] = .15f;
				Debug.Log("Bonus 1: " + bonusDebug);
			}
			else if (bonus[1] == 0)
			{
				bonus[1] = .15f;
				Debug.Log("Bonus 2: " + bonusDebug);
			}
			else
			{
				bonus[2] = .15f;
				Debug.Log("Bonus 3: " + bonusDebug);
				selectBonus = false;
			}
		}
	}

	public void Clear_Bonuses()
	{
		// Only indices 0 to 2 are reset, the same ones Select_Bonus writes.
		for (int UpgradeNum = 0; UpgradeNum < 3; UpgradeNum++)
		{
			bonus[UpgradeNum] = 0;
			airBonusOn[UpgradeNum] = false;
			distanceBonusOn[UpgradeNum] = false;
			doubleCoinBonusOn[UpgradeNum] = false;
			gapBonusOn[UpgradeNum] = false;
			getUpBonusOn[UpgradeNum] = false;
			grindBonusOn[UpgradeNum] = false;
			manualBonusOn[UpgradeNum] = false;
			multiplierBonusOn[UpgradeNum] = false;

		}

		// Re-arms Select_Bonus and empties the granted list, so every type can be chosen again.
		selectBonus = true;
		powerList.Clear();
	}
}
