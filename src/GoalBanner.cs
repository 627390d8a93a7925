using UnityEngine;

/// <summary>
/// Shows one goal: its description, and a check mark once it is done.
/// </summary>
public class GoalBanner : MonoBehaviour
{
    public exSpriteFont description;
    public GameObject checkmark;

    public void UpdateBanner(GoalData goal)
    {
        description.text = goal.description;
        checkmark.SetActive(goal.isComplete);
    }
}
