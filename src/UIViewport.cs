/*
 * After each frame's updates, resizes this camera's viewport to the screen box spanned by topLeft
 * and bottomRight as the source camera sees them. It sets the orthographic size to match and
 * writes only values that changed.
 */
using UnityEngine;


/// <summary>
/// This script will convert the camera into a screen space mask viewport.
/// </summary>

[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	void Start ()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 a = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 b = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Viewport values run 0 to 1 from the bottom left. Example: a at (100,500) and b at
			// (300,200) on a 400x800 screen give x 0.25, y 0.25, width 0.5, height 0.375.
			Rect rect = new Rect(a.x / Screen.width,
				b.y / Screen.height,
				(b.x - a.x) / Screen.width,
				(a.y - b.y) / Screen.height);

			float size = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}

	Camera mCam;
}
