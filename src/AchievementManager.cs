using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the best progress reported per achievement and unlocks it once that reaches the goal.
/// Progress and unlocks are saved.
/// </summary>
public class AchievementManager : MonoBehaviour
{
    private static readonly Dictionary<AchievementName, int> Goals = new Dictionary<AchievementName, int>
    {
        { AchievementName.Beefcake, 1 },
        { AchievementName.Skateboarding_Is_Fun, 5 }
    };

    public static AchievementManager Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// progress is the caller's absolute count, not an increment; a lower value than before changes
    /// nothing.
    /// </summary>
    public void CheckAchievement(AchievementName achievementName, int progress = 1)
    {
        string progressKey = ProgressKey(achievementName);
        if (progress > SaveData.GetInt(progressKey))
        {
            SaveData.SetInt(progressKey, progress);
        }
        if (!IsUnlocked(achievementName) && SaveData.GetInt(progressKey) >= Goals[achievementName])
        {
            SaveData.SetBool(UnlockedKey(achievementName), true);
            Debug.Log("AchievementManager: unlocked " + achievementName);
        }
    }

    public bool IsUnlocked(AchievementName name)
    {
        return SaveData.GetBool(UnlockedKey(name));
    }

    private static string ProgressKey(AchievementName name)
    {
        return "Achievement." + name + ".Progress";
    }

    private static string UnlockedKey(AchievementName name)
    {
        return "Achievement." + name + ".Unlocked";
    }
}
