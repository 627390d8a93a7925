/*
 * Turns an integer bonus level into stateless score, coin and cost modifiers. Trick, distance and
 * gap multipliers step through 1.0, 1.15 and 1.25; coin and total score multipliers grow as level
 * plus one; soda cost falls by one per level.
 */
using UnityEngine;

public static class BonusData
{
	public static float GetAirTrickMultiplier(int bonusLevel)
	{
		if(bonusLevel == 0)
			return 1.0f;
		else if(bonusLevel == 1)
			return 1.15f;
		else
			return 1.25f;
	}
	
	public static float GetCoinMultiplier(int bonusLevel)
	{
		// Level 2 gives 3.0, with no upper cap.
		return bonusLevel+1;
	}
	
	public static float GetDistancePointsMultiplier(int bonusLevel)
	{
		if(bonusLevel == 0)
			return 1.0f;
		else if(bonusLevel == 1)
			return 1.15f;
		else
			return 1.25f;
	}
	
	public static float GetGapPointsMultiplier(int bonusLevel)
	{
		if(bonusLevel == 0)
			return 1.0f;
		else if(bonusLevel == 1)
			return 1.15f;
		else
			return 1.25f;
	}
	
	public static float GetGrindTrickMultiplier(int bonusLevel)
	{
		if(bonusLevel == 0)
			return 1.0f;
		else if(bonusLevel == 1)
			return 1.15f;
		else
			return 1.25f;
	}
	
	public static float GetManualTrickMultiplier(int bonusLevel)
	{
		if(bonusLevel == 0)
			return 1.0f;
		else if(bonusLevel == 1)
			return 1.15f;
		else
			return 1.25f;
	}
	
	public static float GetTotalScoreMultiplier(int bonusLevel)
	{
		return bonusLevel+1;
	}
	
	public static float GetSodaCostModifier(int bonusLevel)
	{
		// Level 2 yields -2.
		return bonusLevel * -1;
	}
}
