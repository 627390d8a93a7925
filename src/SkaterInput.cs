/*
 * Defines the contract that the skater code uses to query input: crouch, ollie, manual and nose
 * manual states, swipe directions, and touch lifecycle calls. In the touch implementation, Process
 * updates state each frame and Cleanup ends the frame.
 */
using UnityEngine;

public abstract class SkaterInput : MonoBehaviour
{
	public abstract bool IsTouchController();

	public abstract void Process();

	public abstract void Cleanup();

	public abstract bool HasCrouchInput();

	public abstract bool HasOllieInput();

	public abstract bool HasManualInput();

	public abstract bool HasNoseManualInput();

	public abstract InputDirection GetAirTrickInputDirection();

	public abstract InputDirection GetCurrentInputDirection();

	public abstract void ResetTouch();

	public abstract void StartTouch();

	public abstract void AddTouch(int fingerIndex);
}
