namespace EldaDor.UI
{
	/// <summary>What the menu screens hand on to each other across scene loads.</summary>
	public class SnowboardMenuHelper
	{
		static SnowboardMenuHelper instance;

		/// <summary>Made on first use; the start component makes a fresh one.</summary>
		public static SnowboardMenuHelper Instance
		{
			get
			{
				if (instance == null)
					instance = new SnowboardMenuHelper();
				return instance;
			}
			set { instance = value; }
		}

		/// <summary>The scene left by the last UIController.LoadLevelByName.</summary>
		public string KEY_PREV_SCENE;
		/// <summary>Seconds recorded by the video recorder during the last course.</summary>
		public float TotalKamcordRecordingTime;
		public CongratsHandlerHelper CongratsHandlerHelper = new CongratsHandlerHelper();
		public LeaderBoardHandlerHelper LeaderBoardHandlerHelper = new LeaderBoardHandlerHelper();
		public MultiplayerUIHandlerHelper MultiplayerUIHandlerHelper = new MultiplayerUIHandlerHelper();
		public TrackSelectionHandlerHelper TrackSelectionHandlerHelper = new TrackSelectionHandlerHelper();
	}
}
