// Stand-in for Unity's Behaviour (engine stand-in).
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool enabledField = true;

		/// <summary>Switching it on an active object calls OnEnable/OnDisable.</summary>
		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (enabledField == value)
					return;
				enabledField = value;
				EnabledChanged();
			}
		}

		internal virtual void EnabledChanged() { }
	}
}
