/*
 * Fits this camera's viewport to the screen rectangle between two world anchors as seen by
 * sourceCamera, scales its orthographic size with that rectangle's height, and disables the camera
 * while topLeft is inactive.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;
	
	Camera mCam;

	// Use this for initialization
	void Start ()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	// Update is called once per frame
	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			if (topLeft.gameObject.activeInHierarchy)
			{
				Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
				Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
				// Screen points become 0..1 viewport units; anchors at x 100 and 500 on an
				// 800-wide screen give x 0.125 and width 0.5.
				Rect uvRect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
				float size = fullSize * uvRect.height;

				if (uvRect != mCam.rect)
					mCam.rect = uvRect;

				if (mCam.orthographicSize != size)
					mCam.orthographicSize = size;

				mCam.enabled = true;
			}
			else
			{
				mCam.enabled = false;
			}
		}
	}
}
