/*
 * Places its transform on screen once, at the first LateUpdate in Playing, then disables itself.
 */
using UnityEngine;

public class ScreenPlacement : MonoBehaviour
{
	public ScreenPosition position;
	public Vector2 pixelOffset;
	public Camera orthoCam;
	private Transform myTransform;

	private void Start()
	{
		myTransform = transform;
	}

	private void Update()
	{
		// Searches each frame for the OrthoCam-tagged object until a camera is found.
		if (!orthoCam)
		{
			GameObject camObject = GameObject.FindGameObjectWithTag("OrthoCam");
			if (camObject)
				orthoCam = camObject.camera;
		}
	}

	void LateUpdate()
	{
		if (GameController.gameState == GameController.State.Playing)
		{
			myTransform.ScreenPlacement(position, pixelOffset, orthoCam);
			// Disabling the component stops both Update and LateUpdate, so placement happens only
			// once.
			GetComponent<ScreenPlacement>().enabled = false;
		}

	}
}
