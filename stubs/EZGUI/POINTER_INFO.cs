// Stand-in for the UI kit's POINTER_INFO (a pointer event handed to input delegates).
using UnityEngine;

public struct POINTER_INFO
{
	public enum INPUT_EVENT { PRESS, RELEASE, TAP }

	public INPUT_EVENT evt;
	public Vector3 devicePos;
	public Vector3 origPos;
}
