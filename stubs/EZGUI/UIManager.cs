// Stand-in for the UI kit's UIManager (the scene's UI input lock and UI cameras).
using UnityEngine;

public class UIManager : MonoBehaviour
{
	static UIManager s_instance;

	public bool blockInput;
	public EZCameraSettings[] uiCameras;

	int inputLocks;

	/// <summary>The scene's UIManager; made on first use, and made anew in each scene.</summary>
	public static UIManager instance
	{
		get
		{
			if (!s_instance)
				s_instance = new GameObject("UIManager").AddComponent<UIManager>();
			return s_instance;
		}
	}

	void Awake()
	{
		s_instance = this;
		uiCameras = new EZCameraSettings[] { new EZCameraSettings() };
		uiCameras[0].camera = gameObject.AddComponent<Camera>();
	}

	/// <summary>Locks nest: each LockInput needs its UnlockInput, ClearInputLock drops them all.</summary>
	public void LockInput()
	{
		inputLocks++;
		blockInput = true;
	}

	public void UnlockInput(bool clearAll = false)
	{
		if (clearAll)
			inputLocks = 0;
		else if (inputLocks > 0)
			inputLocks--;
		blockInput = inputLocks > 0;
	}

	public void ClearInputLock()
	{
		inputLocks = 0;
		blockInput = false;
	}
}
