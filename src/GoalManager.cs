using UnityEngine;

/// <summary>
/// The goal sets the scene gives, three goals each; the current set is saved.
/// </summary>
public class GoalManager : MonoBehaviour
{
    private const string currentGoalSetKey = "CurrentGoalSet";

    public static GoalManager Instance;

    public GoalSet[] goalSets = new GoalSet[0];

    void Awake()
    {
        Instance = this;
    }

    public GoalData GetGoalData(int index)
    {
        return goalSets[SaveData.GetInt(currentGoalSetKey)].goals[index];
    }

    /// <summary>
    /// Stops at the last set.
    /// </summary>
    public void LoadNextGoalSet()
    {
        SaveData.SetInt(currentGoalSetKey, Mathf.Clamp(SaveData.GetInt(currentGoalSetKey) + 1, 0, goalSets.Length - 1));
    }

    /// <summary>
    /// Stops at the first set.
    /// </summary>
    public void LoadPreviousGoalSet()
    {
        SaveData.SetInt(currentGoalSetKey, Mathf.Clamp(SaveData.GetInt(currentGoalSetKey) - 1, 0, goalSets.Length - 1));
    }
}
