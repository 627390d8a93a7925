/*
 * Shows fingerPointObject at a screen point given through SetPlacement, moving it every frame
 * while drawing is on and hiding it otherwise.
 */
using UnityEngine;

public class FingerPlacement : MonoBehaviour {
	public GameObject fingerPointObject;
	
	private bool shouldDraw;
	private Vector3 fingerObjectPosition;
	private Camera camera;

	void Start () {
		fingerPointObject.SetActive (false);
	}
	
	void Update () {
		if (shouldDraw) {
			fingerPointObject.SetActive(true);
			Vector3 touchPosition = camera.ScreenToWorldPoint(fingerObjectPosition);
			// Pins the marker's z to the near clip distance after conversion.
			touchPosition.z = camera.nearClipPlane;
			fingerPointObject.transform.position = touchPosition;
		} else {
			fingerPointObject.SetActive(false);
		}
	}

	public void SetPlacement(Vector3 point, Camera cam, bool draw) {
		fingerObjectPosition = point;
		camera = cam;
		shouldDraw = draw;
	}
}
