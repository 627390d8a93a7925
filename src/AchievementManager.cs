// SKELETON
using UnityEngine;

public class AchievementManager : MonoBehaviour
{
    public static AchievementManager Instance;
    public void CheckAchievement(AchievementName achievementName, int progress = 1) { throw new System.NotImplementedException(); }
}
