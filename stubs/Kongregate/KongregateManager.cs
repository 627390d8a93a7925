// Stand-in for the subscription/analytics service's manager (not the service itself): nobody owns
// the subscription, and navigation actions are only logged.
using UnityEngine;

public class KongregateManager
{
    public static readonly KongregateManager Instance = new KongregateManager();

    /// <summary>Whether the player owns the ad-free subscription: never, here.</summary>
    public bool HasKongPlus() { return false; }

    public void NavAction(string category, string subCategory, string target, string action)
    {
        Debug.Log("Analytics nav action: " + category + ", " + subCategory + ", " + target + ", " + action);
    }
}
