/*
 * Holds an integer index and a string label; no behavior.
 */
using UnityEngine;

public class ReelItems
{

	public int index;
	public string label;

}
