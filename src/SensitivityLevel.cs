namespace EldaDor
{
	/// <summary>Steering sensitivity, five levels.</summary>
	public enum SensitivityLevel { LOWEST, LOW, MEDIUM, HIGH, HIGHEST }
}
