namespace EldaDor
{
	/// <summary>Music and sound effect volume: OFF and four levels (SnowboardConst.SOUNDFX_FACTOR has one factor each).</summary>
	public enum AudioLevel { OFF, LOW, MEDIUM, HIGH, MAX }
}
