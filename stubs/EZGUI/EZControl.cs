// Stand-in for the UI kit's common control base (what every tappable control shares).
using System;
using System.Reflection;
using UnityEngine;

public class EZControl : MonoBehaviour
{
	public bool controlIsEnabled { get; set; } = true;
	public string methodToInvoke;
	public MonoBehaviour scriptWithMethodToInvoke;

	EZInputDelegate inputDelegate;
	bool hidden;
	Vector3 touchStart;
	bool pressed;

	public void SetControlState(UIButton.CONTROL_STATE s)
	{
	}

	public void SetInputDelegate(EZInputDelegate del)
	{
		inputDelegate = del;
	}

	public void Hide(bool tf)
	{
		hidden = tf;
	}

	public bool IsHidden()
	{
		return hidden;
	}

	/// <summary>
	/// What a finger tap does: the input delegate gets PRESS then TAP, then methodToInvoke is
	/// called on scriptWithMethodToInvoke. Ignored while disabled, inactive or input is locked.
	/// </summary>
	public virtual void Tap()
	{
		if (!controlIsEnabled || !gameObject.activeInHierarchy || UIManager.instance.blockInput)
			return;

		POINTER_INFO ptr = new POINTER_INFO();
		ptr.devicePos = ptr.origPos = transform.position;
		ptr.evt = POINTER_INFO.INPUT_EVENT.PRESS;
		if (inputDelegate != null)
			inputDelegate(ref ptr);
		ptr.evt = POINTER_INFO.INPUT_EVENT.TAP;
		if (inputDelegate != null)
			inputDelegate(ref ptr);

		OnTap();
		InvokeMethod();
	}

	/// <summary>What the control itself does on a tap, before methodToInvoke.</summary>
	protected virtual void OnTap()
	{
	}

	void InvokeMethod()
	{
		if (!scriptWithMethodToInvoke || string.IsNullOrEmpty(methodToInvoke))
			return;

		for (Type t = scriptWithMethodToInvoke.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(methodToInvoke, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
				null, Type.EmptyTypes, null);
			if (m != null)
			{
				m.Invoke(scriptWithMethodToInvoke, BindingFlags.DoNotWrapExceptions, null, null, null);
				return;
			}
		}
		Debug.LogError("Trying to Invoke method: " + scriptWithMethodToInvoke.GetType().Name + "." + methodToInvoke + " couldn't be called.");
	}

	/// <summary>
	/// A finger on the screen reaches the input delegate of a shown control: PRESS when it lands,
	/// RELEASE where it lifts (origPos is where it landed), so a drag reads as a swipe.
	/// </summary>
	protected void Update()
	{
		if (inputDelegate == null || hidden || !controlIsEnabled || Input.touchCount == 0 || UIManager.instance.blockInput)
			return;

		Touch touch = Input.GetTouch(0);
		POINTER_INFO ptr = new POINTER_INFO();
		if (touch.phase == TouchPhase.Began)
		{
			touchStart = touch.position;
			ptr.evt = POINTER_INFO.INPUT_EVENT.PRESS;
		}
		else if (touch.phase == TouchPhase.Ended && pressed)
			ptr.evt = POINTER_INFO.INPUT_EVENT.RELEASE;
		else
			return;
		// Only the control the finger landed on gets the release.
		pressed = touch.phase == TouchPhase.Began;
		ptr.origPos = touchStart;
		ptr.devicePos = touch.position;
		inputDelegate(ref ptr);
	}
}
