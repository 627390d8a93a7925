using UnityEngine;
using System.Collections;

/// <summary>
/// Checks if a shuriken system is alive or not and auto destroys the game object
/// </summary>
[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{

    // Add a check at the start of a scene
    // to see if a particle system is alive
    // and if not, we'll go ahead and
    // destroy the game object
    public bool OnlyDeactivate;

    /// <summary>
    /// Runs on every enable, so an object that was only deactivated starts checking again when it
    /// is reused.
    /// </summary>
    void OnEnable()
    {
        StartCoroutine("CheckIfAlive");
    }

    /// <summary>
    /// Polls every half second. IsAlive(true) also counts child systems, so the object waits until
    /// every child has finished.
    /// </summary>
    IEnumerator CheckIfAlive ()
    {
        while (true) {
            yield return new WaitForSeconds(0.5f);
            if (GetComponent<ParticleSystem>().IsAlive(true) == false)
            {
                if (OnlyDeactivate)
                {
                    gameObject.SetActive(false);
                }
                else
                    GameObject.Destroy(gameObject);
                break;
            }
        }
    }
}
