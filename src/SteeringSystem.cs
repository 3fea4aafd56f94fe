namespace EldaDor
{
	/// <summary>How the rider steers: tilting the device or the on-screen stick.</summary>
	public enum SteeringSystem { TILT, STICK }
}
