using UnityEngine;

public static class GameObjectExtensions
{
    /// <summary>
    /// Calls SetActive only when the state changes; with includeChildren the children are set too.
    /// </summary>
    public static void SetActiveLite(this GameObject target, bool isActive, bool includeChildren = false)
    {
        if (target.activeSelf != isActive)
        {
            target.SetActive(isActive);
        }
        if (includeChildren)
        {
            foreach (Transform child in target.transform)
            {
                child.gameObject.SetActiveLite(isActive, true);
            }
        }
    }
}
