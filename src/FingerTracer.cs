/*
 * Draws a two-point line between screen positions on the object's LineRenderer, then has iTween
 * fade it out over one second and destroys the object once fully faded.
 */
using UnityEngine;
using System.Collections;

public class FingerTracer : MonoBehaviour {
	
	private LineRenderer lineRenderer;

	void Start () {
	
	}

	public void DrawFingerTracer(Transform parent, Camera cam, Vector3 start, Vector3 end) {
		transform.parent = cam.transform;
		lineRenderer = gameObject.GetComponent<LineRenderer>();
		if (lineRenderer) {
			lineRenderer.SetVertexCount(2);

			// ScreenToWorldPoint reads z as distance from the camera, so the point is projected
			// onto the near clip plane; world z is then forced to 0.01.
			start.z = cam.nearClipPlane;
			Vector3 lineStart = cam.ScreenToWorldPoint(start);
			lineStart.z = .01f;
			lineRenderer.SetPosition(0, lineStart);

			end.z = cam.nearClipPlane;
			Vector3 lineEnd = cam.ScreenToWorldPoint(end);
			lineEnd.z = .01f;
			lineRenderer.SetPosition(1, lineEnd);
			
			Hashtable fadeArgs = new Hashtable();
			fadeArgs.Add("from", 1);
			fadeArgs.Add ("to", 0);
			fadeArgs.Add ("time", 1);
			fadeArgs.Add ("onupdate", "updateAlpha");
			iTween.ValueTo(gameObject, fadeArgs);
		}

	}

	public void updateAlpha(float alpha) {
		Color color = lineRenderer.material.GetColor("_TintColor");
		color.a = alpha;
		lineRenderer.material.SetColor("_TintColor", color);

		if (alpha <= 0f) {
			DestroyImmediate(gameObject);
		}
	}
}
