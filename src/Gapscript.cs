/*
 * Holds a public outofgap flag and gapcounter value, with no behaviour.
 */
using UnityEngine;

public class Gapscript : MonoBehaviour {

	public bool outofgap;
	public float gapcounter;
}
