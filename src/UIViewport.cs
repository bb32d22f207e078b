using UnityEngine;

/// <summary>
/// Attaching this script to an object encompassing the whole scene lets you create a viewport target-like effect.
/// Simply place two objects in your game world and link them to this script. They will mark the edges of the viewport.
/// The camera keeps its aspect ratio by using the 'Fit' method as opposed to 'Fill'.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// Linked camera for the anchor. Falls back to the main camera if not set.
	/// </summary>

	public Camera sourceCamera;

	/// <summary>
	/// Transforms used as top-left and bottom-right points for the viewport rectangle.
	/// </summary>

	public Transform topLeft;
	public Transform bottomRight;
	
	public float fullSize = 1f;
	
	// Final camera
	Camera mCam;
	
	void Start ()
	{
		mCam = camera;
		// sourceCamera is only filled in when left unset in the inspector.
		if (sourceCamera == null) sourceCamera = Camera.main;
	}
	
	/// Update the anchor.
	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 min = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 max = sourceCamera.WorldToScreenPoint(bottomRight.position);
			
			// Screen y grows upward, so topLeft gives the left edge and bottomRight the bottom
			// edge, and the height is min.y minus max.y. For example, on a 1000-pixel-high screen,
			// min.y 800 and max.y 200 give y 0.2 and height 0.6.
			Rect rect = new Rect(min.x / Screen.width, max.y / Screen.height,
				(max.x - min.x) / Screen.width, (min.y - max.y) / Screen.height);
			
			// Scaling the orthographic size by the rect height keeps world units per pixel the
			// same as a full-screen camera of size fullSize.
			float size = fullSize * rect.height;
			
			// The camera is only written when a value changed, so an unchanged frame sets nothing.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
