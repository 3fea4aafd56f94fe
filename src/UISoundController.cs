using RR_GameplayFramework;
using UnityEngine;

namespace EldaDor.UI
{
	/// <summary>
	/// The menus' music and sounds, kept across scenes. The music plays at the profile's music level; a sound
	/// plays at the global sound level. (The audio clips are art, absent here, so nothing is heard.)
	/// </summary>
	public class UISoundController : MonoBehaviour
	{
		static UISoundController instance;

		public AudioSource UIMusic { get; private set; }
		AudioSource uiSound;

		public static UISoundController GetInstance()
		{
			return instance;
		}

		void Awake()
		{
			instance = this;
			UIMusic = gameObject.AddComponent<AudioSource>();
			UIMusic.loop = true;
			uiSound = gameObject.AddComponent<AudioSource>();
		}

		void Start()
		{
			AdjustUIMusicVolume();
			UIMusic.Play();
		}

		public void AdjustUIMusicVolume()
		{
			SnowboardPlayerProfile profile = RRWorldInfo.Instance.GetMainPlayer().SavedProfile as SnowboardPlayerProfile;
			UIMusic.volume = SnowboardConst.SOUNDFX_FACTOR[(int)profile.GetMusicLevel()];
		}

		public void PauseUIMusic()
		{
			UIMusic.Pause();
		}

		public void ResumeUIMusic()
		{
			UIMusic.Play();
		}

		public void StopUIMusic()
		{
			UIMusic.Stop();
		}

		public void PlaySound(UISound sound)
		{
			uiSound.volume = SnowboardConst.GLOBAL_SFX_VOLUME;
			uiSound.Play();
		}
	}
}
