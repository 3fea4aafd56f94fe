using UnityEngine;

namespace EldaDor.LegacyInput
{
	/// <summary>
	/// The remote's and gamepad's input, kept across scenes: each frame it reads the keys and the connected
	/// gamepads and raises the events the screens bind. The handlers of one event share its eInputEvent, so the
	/// first one bound (the popups) can mark it used before the screen sees it.
	/// </summary>
	public class RRInput_Old : MonoBehaviour
	{
		public enum eInputNavigation { Up, Down, Left, Right }

		public static RRInput_Old Instance { get; private set; }

		/// <summary>A gamepad was connected (open) or the last one disconnected (close).</summary>
		public event RRControllerBase.RRControllerBaiscEvent onGamePadOpen;
		public event RRControllerBase.RRControllerBaiscEvent onGamePadClose;

		RRControllerBase.RRControllerNavEvent navigateEvent;
		RRControllerBase.RRControllerEvent okEvent;
		RRControllerBase.RRControllerEvent cancelEvent;
		RRControllerBase.RRControllerEvent deviceBackEvent;
		RRControllerBase.RRControllerBaiscEvent updateEvent;
		bool gamePadConnected;

		/// <summary>True while a gamepad is connected.</summary>
		public static bool AnyActiveController()
		{
			foreach (string name in Input.GetJoystickNames())
			{
				if (!string.IsNullOrEmpty(name))
					return true;
			}
			return false;
		}

		void Awake()
		{
			Instance = this;
			gamePadConnected = AnyActiveController();
		}

		void Update()
		{
			if (gamePadConnected != AnyActiveController())
			{
				gamePadConnected = !gamePadConnected;
				RRControllerBase.RRControllerBaiscEvent changed = gamePadConnected ? onGamePadOpen : onGamePadClose;
				if (changed != null)
					changed();
			}

			if (Input.GetKeyDown("up"))
				Navigate(eInputNavigation.Up);
			if (Input.GetKeyDown("down"))
				Navigate(eInputNavigation.Down);
			if (Input.GetKeyDown("left"))
				Navigate(eInputNavigation.Left);
			if (Input.GetKeyDown("right"))
				Navigate(eInputNavigation.Right);
			if (Input.GetKeyDown("return"))
				Raise(okEvent);
			// Back is the gamepad's cancel while a gamepad is connected, else the device's back key.
			if (Input.GetKeyDown("escape"))
				Raise(gamePadConnected ? cancelEvent : deviceBackEvent);

			if (updateEvent != null)
				updateEvent();
		}

		void Navigate(eInputNavigation direction)
		{
			eInputEvent evt = new eInputEvent();
			if (navigateEvent != null)
				navigateEvent(direction, ref evt);
		}

		static void Raise(RRControllerBase.RRControllerEvent e)
		{
			eInputEvent evt = new eInputEvent();
			if (e != null)
				e(ref evt);
		}

		public void BindNavigateEvent(RRControllerBase.RRControllerNavEvent e) { navigateEvent += e; }
		public void UnbindNavigateEvent(RRControllerBase.RRControllerNavEvent e) { navigateEvent -= e; }
		public void BindOkEvent(RRControllerBase.RRControllerEvent e) { okEvent += e; }
		public void UnbindOkEvent(RRControllerBase.RRControllerEvent e) { okEvent -= e; }
		public void BindCancelEvent(RRControllerBase.RRControllerEvent e) { cancelEvent += e; }
		public void UnbindCancelEvent(RRControllerBase.RRControllerEvent e) { cancelEvent -= e; }
		public void BindDeviceBackEvent(RRControllerBase.RRControllerEvent e) { deviceBackEvent += e; }
		public void UnbindDeviceBackEvent(RRControllerBase.RRControllerEvent e) { deviceBackEvent -= e; }
		public void BindUpdateEvent(RRControllerBase.RRControllerBaiscEvent e) { updateEvent += e; }
		public void UnbindUpdateEvent(RRControllerBase.RRControllerBaiscEvent e) { updateEvent -= e; }
	}
}
