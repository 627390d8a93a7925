using UnityEngine;
using System.Collections;

/// <summary>
/// Restarts a shuriken system on the next frame
/// </summary>
public class CFX_ShurikenThreadFix : MonoBehaviour
{

    // Shuriken systems have a problem when instantiated at startup via Awake(). So this script will reset it at the next frame
    // This is also a problem in the latest Unity 4.0.1f update

    ParticleSystem[] systems;

    /// <summary>
    /// Emission is switched off on each enable for this system and all its children, then restored
    /// one frame later.
    /// </summary>
    void OnEnable ()
    {
        systems = GetComponentsInChildren<ParticleSystem> ();
        foreach (ParticleSystem ps in systems)
            ps.enableEmission = false;
        StartCoroutine("WaitFrame");
    }

    IEnumerator WaitFrame ()
    {
        // Waits exactly one frame; Play(true) restarts the children as well.
        yield return null;
        foreach (ParticleSystem ps in systems) {
            ps.enableEmission = true;
            ps.Play (true);
        }
    }
}
