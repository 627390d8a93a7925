/*
 * Reports one unit of progress toward the configured achievement whenever a Player-tagged collider
 * enters this trigger.
 */
using UnityEngine;

public class TriggerAchievement : MonoBehaviour
{
	public AchievementName achievementName;

	private void OnTriggerEnter(Collider collider)
	{
		if (collider.gameObject.tag.Equals("Player"))
		{
			AchievementManager.Instance.CheckAchievement(achievementName, 1);
		}
	}
}
