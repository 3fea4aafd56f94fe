namespace EldaDor
{
	/// <summary>
	/// Multiplayer connection type. The values are the indexes of MultiPlayerUIHandler.SetConnectionType: 0 opens the
	/// join panel, 1 the host panel.
	/// </summary>
	public enum eMMType { Online = 0, Local = 1 }
}
