/*
 * Records skater actions and sorts each one into air, grind or manual categories by its position
 * in the SkaterAction enum. AddAction stores the action and recomputes all three "started new"
 * flags from it. Readers consume that state. GetRecentAction clears the recent action. Each
 * StartedNew* call clears the recent action and all three flags at once, so only the first of
 * these calls after an AddAction sees its flag. GetLastAction keeps the last non-None action, and
 * no reset clears it.
 */
using UnityEngine;

public class ActionTracker : MonoBehaviour
{
    /// <summary>
    /// Holds the action from the latest AddAction until it is read or reset, after which it is
    /// None.
    /// </summary>
    private SkaterAction recentSkaterAction;

    /// <summary>
    /// Changes only for non-None actions, so a None update keeps the previous trick here.
    /// </summary>
    private SkaterAction lastSkaterAction;

    private bool startedNewAirTrick;

    private bool startedNewGrind;

    private bool startedNewManual;

    public void AddAction(SkaterAction skaterAction)
    {
        recentSkaterAction = skaterAction;
        if (skaterAction != SkaterAction.None)
        {
            lastSkaterAction = skaterAction;
        }
        // The air range is inclusive at both ends and depends on the declaration order of the
        // enum.
        if (skaterAction >= SkaterAction.Air_360Flip && skaterAction <= SkaterAction.Air_PopShoveIt)
        {
            startedNewAirTrick = true;
        }
        else
        {
            startedNewAirTrick = false;
        }
        // Every enum value from Grind_5050 onward counts as a grind, so grind actions must stay
        // last in the enum.
        if (skaterAction >= SkaterAction.Grind_5050)
        {
            startedNewGrind = true;
        }
        else
        {
            startedNewGrind = false;
        }
        if (skaterAction == SkaterAction.Manual || skaterAction == SkaterAction.NoseManual)
        {
            startedNewManual = true;
        }
        else
        {
            startedNewManual = false;
        }
    }

    public bool IsAirTrick(SkaterAction skaterAction)
    {
        if (skaterAction >= SkaterAction.Air_360Flip && skaterAction <= SkaterAction.Air_PopShoveIt)
        {
            return true;
        }
        return false;
    }

    public bool IsSpecialAirTrick(SkaterAction skaterAction)
    {
        if (skaterAction == SkaterAction.Air_Backflip)
        {
            return true;
        }
        if (skaterAction == SkaterAction.Air_FrontFlip)
        {
            return true;
        }
        if (skaterAction == SkaterAction.Air_GazelleUnderflip)
        {
            return true;
        }
        if (skaterAction == SkaterAction.Air_MethodFlip)
        {
            return true;
        }
        return false;
    }

    public bool IsGrindTrick(SkaterAction skaterAction)
    {
        if (skaterAction >= SkaterAction.Grind_5050)
        {
            return true;
        }
        return false;
    }

    public bool IsManualTrick(SkaterAction skaterAction)
    {
        if (skaterAction == SkaterAction.Manual || skaterAction == SkaterAction.NoseManual)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true if any one category matches. The special air check runs last and only matters
    /// for values outside the air range.
    /// </summary>
    public bool IsAnyTrick(SkaterAction skaterAction)
    {
        if (IsManualTrick(skaterAction))
        {
            return true;
        }
        if (IsAirTrick(skaterAction))
        {
            return true;
        }
        if (IsGrindTrick(skaterAction))
        {
            return true;
        }
        if (IsSpecialAirTrick(skaterAction))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reads once: a second call without a new AddAction returns None.
    /// </summary>
    public SkaterAction GetRecentAction()
    {
        SkaterAction result = recentSkaterAction;
        recentSkaterAction = SkaterAction.None;
        return result;
    }

    public SkaterAction GetLastAction()
    {
        return lastSkaterAction;
    }

    /// <summary>
    /// Clears the grind and manual flags as well, so callers that need more than one flag must read
    /// them from a single snapshot.
    /// </summary>
    public bool StartedNewAirTrick()
    {
        bool result = startedNewAirTrick;
        ResetActionTracker();
        return result;
    }

    public bool StartedNewGrind()
    {
        bool result = startedNewGrind;
        ResetActionTracker();
        return result;
    }

    public bool StartedNewManual()
    {
        bool result = startedNewManual;
        ResetActionTracker();
        return result;
    }

    public void ResetActionTracker()
    {
        recentSkaterAction = SkaterAction.None;
        startedNewAirTrick = false;
        startedNewGrind = false;
        startedNewManual = false;
    }
}
