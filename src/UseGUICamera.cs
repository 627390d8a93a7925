/*
 * Places its object at a screen-percentage point from GUICamera plus a Z offset, 0.02 seconds
 * after Start.
 */
using UnityEngine;

public class UseGUICamera : MonoBehaviour
{
	public float pctScreenX;
	public float pctScreenY;
	public float positionZ;

	void Start()
    {
		Invoke("SetPosition",0.02f);
    }
	
	void SetPosition()
    {
		transform.position = GUICamera.Instance.GetScreenPosition(pctScreenX, pctScreenY) + Vector3.forward * positionZ;
    }
}
