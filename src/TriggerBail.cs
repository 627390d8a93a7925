/*
 * Makes the skater bail with the obstacle-hit reason when a Player-tagged collider enters.
 */
using UnityEngine;

public class TriggerBail : MonoBehaviour
{
    private void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag.Equals("Player"))
        {
            Skater.Instance.Bail(BailReason.Hit_Obstacle);
        }
    }
}
