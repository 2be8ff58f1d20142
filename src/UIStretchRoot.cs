using UnityEngine;

/// <summary>
/// NGUI offers all sorts of possiblities, but trying to wrap your head around them all can sometimes
/// be a little overwhelming. If you don't need all that functionality, consider using this UIStretchRoot
/// script instead of UIRoot. UIStretchRoot will maintain its 2D size in 2D mode, while also stretching
/// it to match the current aspect ratio, maintaining proportions properly on any device.
/// 
/// To use this script:
/// - Create a new 2D project
/// - Import all assets from the NGUI project, including folders for Editor and Resources into your 2D project
/// - Create an empty game object and attach this script to it
/// - Set the manual height to specify the default height for your 2D scene (it will automatically adjust the width to match the screen's aspect)
/// - Make your scene using an atlas you can create via NGUI's Editor
/// - Run the scene
/// </summary>

[AddComponentMenu("NGUI/JALVOVEX/UI/Stretch Root")]
[ExecuteInEditMode]
public class UIStretchRoot : MonoBehaviour
{
	Transform mTrans;

	/// <summary>
	/// Update scales so manualHeight pixels span 2 world units, the view height of an orthographic
	/// camera of size 1 (set in Start). Both sizes must be nonzero.
	/// </summary>
	public int manualHeight = 640;
	public int manualWidth = 960;
	
	void Start ()
	{
		mTrans = transform;
		
		UIOrthoCamera ortho = GetComponentInChildren<UIOrthoCamera>();
		
		if (ortho != null)
		{
			Debug.LogWarning("UIRoot should not be active at the same time as UIOrthoCamera. Disabling UIOrthoCamera." + ortho);
			Camera cam = ortho.gameObject.GetComponent<Camera>();
			ortho.enabled = false;
			if (cam != null) cam.orthographicSize = 1f;
		}
	}
	
	void Update ()
	{
		float newHeight = 2f / manualHeight;
		
		Vector3 ls = mTrans.localScale;
		
		// This follows the screen aspect. With the defaults on a 960x640 screen, 2/960 * 1.5 =
		// 0.003125 = 2/640, so x equals y.
		float width = (2f / manualWidth) * Screen.width / Screen.height;
		
		// Writing only on change leaves the transform untouched on most frames, edit mode
		// included.
		if (!Mathf.Approximately(ls.x, width) ||
			!Mathf.Approximately(ls.y, newHeight) ||
			!Mathf.Approximately(ls.z, newHeight))
		{
			mTrans.localScale = new Vector3(width, newHeight, newHeight);
		}
	}
}
