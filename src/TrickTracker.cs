/*
 * Keeps one tier record per SkaterAction and turns how recently each trick was repeated into a
 * value looked up in trickDegradationTier. Awake builds the records, indexed by the action's
 * integer value. AddTrick raises an action's tier on a quick repeat and lowers it by one for each
 * full timeout elapsed. GetTierModifier reads the tier, and ResetAllTrickDegradation clears every
 * record.
 */
using System;
using UnityEngine;

public class TrickTracker : MonoBehaviour 
{
	private class TrickTier
	{
		public int action;
		public DateTime lastTrickTime;
		public int tier;
		
		public TrickTier(SkaterAction skaterAction)
		{
			action = (int)skaterAction;
			Reset();
		}
		
		public void Reset()
		{
			lastTrickTime = DateTime.MinValue;
			tier = 0;
		}
	}
	
	public int trickDegradationTimeout;
	public int manualDegradationTimeout;
	public int grindDegradationTimeout;
	public float[] trickDegradationTier;

	private ActionTracker actionTracker;
	
	private TrickTier[] trickTiers;
	
	private void Awake()
	{
		actionTracker = gameObject.GetComponent<ActionTracker>();
		trickTiers = new TrickTier[Enum.GetValues(typeof(SkaterAction)).Length];
		
		for(int i = 0; i < trickTiers.Length; ++i)
			trickTiers[i] = new TrickTier((SkaterAction)(i));
	}
	
	// Returns number of seconds before the next trick of this kind inccurs a tier penalty
	// E.g. with a value of 2, player needs to wait 2 seconds before continuing without being penalized.
	private int GetDegradationTimeout(SkaterAction action)
	{
		// Actions that are not air, grind or manual tricks fall back to a one-second window.
		if(actionTracker.IsAirTrick(action))
			return trickDegradationTimeout;
		else if(actionTracker.IsGrindTrick(action))
			return grindDegradationTimeout;
		else if(actionTracker.IsManualTrick(action))
			return manualDegradationTimeout;
		else
			return 1;
	}
		
	public void AddTrick(SkaterAction action)
	{
		TrickTier trickTier = trickTiers[(int)action];
		int timeout = GetDegradationTimeout(action);
		TimeSpan since = DateTime.Now.Subtract(trickTier.lastTrickTime);
		// Whole seconds are divided as integers, e.g. timeout 2 and 5 seconds elapsed gives 2
		// tiers lost. On the first trick lastTrickTime is MinValue, so this clamps to the array
		// length and the tier ends at 0.
		float tiersLost = ((long)since.TotalSeconds / timeout) * 1.0f;
		tiersLost = Mathf.Clamp(tiersLost, 0.0f, trickDegradationTier.Length);
		
		// Lost a tier
		if(tiersLost >= 1.0f)
			trickTier.tier = trickTier.tier - (int)tiersLost;
		// Keep tier
		else
			++trickTier.tier;
		
		trickTier.tier = Mathf.Clamp(trickTier.tier, 0, trickDegradationTier.Length);
		
		trickTier.lastTrickTime = DateTime.Now;
	}
	
	public float GetTierModifier(SkaterAction action)
	{
		TrickTier trickTier = trickTiers[(int)action];
		// Tiers 0 and 1 both read entry 0, and because the tier is capped at the array length the
		// index stays within the array.
		int modifierIndex = Mathf.Clamp(trickTier.tier - 1, 0, trickDegradationTier.Length);
		return trickDegradationTier[modifierIndex];
	}
	
	public void ResetAllTrickDegradation()
	{
		for(int i = 0; i < trickTiers.Length; ++i)
			trickTiers[i].Reset();
	}
}
