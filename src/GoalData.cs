using System;

/// <summary>
/// One goal of a goal set: what to do, how much of it, and whether it has been done.
/// </summary>
[Serializable]
public class GoalData
{
    public string description;
    public SpecialGoalType goalType;
    public int amount;
    public bool isComplete;
}

[Serializable]
public class GoalSet
{
    public GoalData[] goals = new GoalData[0];
}
