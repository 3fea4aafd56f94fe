// Stand-in for the UI kit's EZCameraSettings (a camera the UI is drawn with).
using UnityEngine;

public class EZCameraSettings
{
	public Camera camera;
}
