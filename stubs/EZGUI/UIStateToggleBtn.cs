// Stand-in for the UI kit's UIStateToggleBtn (a button that steps through named states).
using System;

public class UIStateToggleBtn : EZControl
{
	public string[] states = new string[0];

	int curStateIndex;

	public string StateName
	{
		get { return curStateIndex < states.Length ? states[curStateIndex] : ""; }
	}

	public string CurrentState()
	{
		return StateName;
	}

	public bool HasState(string stateName)
	{
		return Array.IndexOf(states, stateName) >= 0;
	}

	public void SetToggleState(string stateName)
	{
		int i = Array.IndexOf(states, stateName);
		if (i >= 0)
			curStateIndex = i;
	}

	/// <summary>A tap steps to the next state, wrapping round.</summary>
	protected override void OnTap()
	{
		if (states.Length > 0)
			curStateIndex = (curStateIndex + 1) % states.Length;
	}
}
