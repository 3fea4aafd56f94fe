// Stand-in for the UI kit's UIButton (a push button).
using UnityEngine;

public class UIButton : EZControl
{
	public enum CONTROL_STATE { NORMAL, OVER }

	public Vector3 touchScaleFactor;
	public float width;
	public float height;

	public Vector3 GetCenterPoint()
	{
		return transform.position;
	}
}
