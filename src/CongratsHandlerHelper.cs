namespace EldaDor.UI
{
	/// <summary>Where the congratulations screen goes on to and the scene that led to it.</summary>
	public class CongratsHandlerHelper
	{
		public string NEXT_SCENE;
		public string PREV_SCENE;
	}
}
