namespace EldaDor.UI
{
	/// <summary>The game's languages; each name is the file name of its table and the name of its button in the options.</summary>
	public enum LanguageCode { EN, FR, DE, IT, ES, PT, RU, JA, KO, ZH }
}
