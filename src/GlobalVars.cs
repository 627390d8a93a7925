/*
 * Static ragdoll values shared across classes: force factor and stopped flag.
 */
using UnityEngine;

public class GlobalVars
{
	public static float ragdollForceFactor = 4.2f;
	public static bool ragdollStopped;
}
