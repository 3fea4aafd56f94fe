namespace EldaDor
{
	/// <summary>The screen class the UI layouts were made for.</summary>
	public enum UIType { UIIphone, UIRetina, UIIpad, UIIpadRetina, UIStandard }
}
