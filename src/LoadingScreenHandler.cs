/*
 * Shows a loading screen that survives scene loads, cycling through a fixed set of screen prefabs
 * and showing a localized tip. Awake reads the last screen index from the main player's saved
 * profile, instantiates the next prefab under this object and stores the new index back. Start
 * finds the child panels and shows either the regular panel or a level panel whose title and mode
 * keys come from the static LevelToLoad. It then draws one tip from a static pool.
 * OnGameInitialize destroys every handler found in the scene.
 */
using UnityEngine;
using RR_GameplayFramework;
using System.Collections.Generic;
using EldaDor.UI.Localization;

namespace EldaDor.UI
{
	public class LoadingScreenHandler : RRFrameworkBehaviour
	{
		/// <summary>
		/// Count of loading screen prefabs; the stored index cycles from 0 to 6 and prefab names
		/// use index+1.
		/// </summary>
		const int NB_LOADING_SCREENS = 7;
		/// <summary>
		/// Tip indices not yet shown; being static, it outlives each handler, so tips don't repeat
		/// until the pool is emptied and refilled.
		/// </summary>
		private static List<int> tipPool = new List<int>();
		/// <summary>
		/// Read only in Start, so it must be set before this handler starts for the level title to
		/// match.
		/// </summary>
		public static string LevelToLoad = string.Empty;

		GameObject loadingRegularGO;
		GameObject loadingLevelGO;
		GameObject loadingLevelGameGO;
		GameObject loadingLevelMapGO;
		EZGUILocalizeText levelText;
		EZGUILocalizeText modeText;

		#region Framework
		void OnGameInitialize()
		{
			LoadingScreenHandler[] existingInstances = FindObjectsOfType(typeof(LoadingScreenHandler)) as LoadingScreenHandler[];
			foreach (LoadingScreenHandler instance in existingInstances)
			{
				// Destroying the whole game object also removes the instantiated screen parented
				// under it, which DontDestroyOnLoad would otherwise keep alive.
				Destroy(instance.gameObject);
			}
		}
		#endregion

		void Awake()
		{
			// This instance must not be destroyed
			DontDestroyOnLoad(gameObject);

			// Get the next loading screen index
			int index = (RRWorldInfo.Instance.GetMainPlayer().SavedProfile as SnowboardPlayerProfile).GetLastLoadingScreenIndex();
			// Example: a stored index of 6 gives (6+1)%7 = 0 and loads LOADING_01; a stored 2
			// gives 3 and loads LOADING_04.
			index = (index+1) % NB_LOADING_SCREENS;

			// Create and set the new loading screen
			GameObject loadingScreen = Instantiate(Resources.Load<GameObject>(SnowboardConst.UI_PREFAB_BASE_PATH + "LOADING_0" + (index+1) + "_" + SnowboardConst.GetResolutionText() + SnowboardConst.PrefabLanguageSuffix)) as GameObject;
			// Parenting keeps the screen alive across scene loads with this object and removes it
			// when this object is destroyed.
			loadingScreen.transform.parent = transform;

			// Store the current loading screen index
			(RRWorldInfo.Instance.GetMainPlayer().SavedProfile as SnowboardPlayerProfile).SetLastLoadingScreenIndex(index);
		}

		protected virtual void Start()
		{
			// Seeding from the frame count makes the tip choice depend on when the screen appears.
			UnityEngine.Random.seed = Time.frameCount;

			// Set the tip.
			GameObject tipsGO = Utils.FindChildByName(gameObject, "TIPS");
			SpriteText spriteTips = tipsGO.GetComponent<SpriteText>();

            loadingRegularGO = Utils.FindChildByName(gameObject, "LOADING_REG");
            loadingLevelGO = Utils.FindChildByName(gameObject, "LOADING_LEVEL");

            // These lookups search under LOADING_LEVEL, so that panel must contain both text
            // objects or the GetComponent calls below fail.
            loadingLevelMapGO = Utils.FindChildByName(loadingLevelGO, "LEVELNAME_TEXT");
            loadingLevelGameGO = Utils.FindChildByName(loadingLevelGO, "GAMEMODE_TEXT");

            levelText = loadingLevelMapGO.GetComponent<EZGUILocalizeText>();
            modeText = loadingLevelGameGO.GetComponent<EZGUILocalizeText>();
			
            
            //Checks if it's the tutorial
            if (RRWorldInfo.Instance.GetPendingGame() != null && RRWorldInfo.Instance.GetPendingGame().GameModePrefab != "SnowboardTutorialGame")
            {

                //Sets the right level active
                loadingRegularGO.SetActive(false);
                // The level panel is used only when a pending game exists and its mode prefab is
                // not the tutorial.
                loadingLevelGO.SetActive(true);


				//Set the title key 
				if (LevelToLoad.Contains("Halfpipe1"))
				{
					// The checks run in order and the first substring match wins; a name
					// containing "BigAir3" gets the asia1 big air title.
					levelText.key = "loading_title_halfpipe_america1";
					modeText.key = "loading_gamemode_halfpipe";
				}
                else if (LevelToLoad.Contains("Halfpipe2"))
				{
					levelText.key = "loading_title_halfpipe_europe1";
					modeText.key = "loading_gamemode_halfpipe";
				}
				else if (LevelToLoad.Contains("Halfpipe3"))
				{
					levelText.key = "loading_title_halfpipe_asia1";
					modeText.key = "loading_gamemode_halfpipe";
				}
				else if (LevelToLoad.Contains("Halfpipe4"))
				{
					levelText.key = "loading_title_halfpipe_asia2";
					modeText.key = "loading_gamemode_halfpipe";
				}
				else if (LevelToLoad.Contains("Halfpipe5"))
				{
					levelText.key = "loading_title_halfpipe_america2";
					modeText.key = "loading_gamemode_halfpipe";
				}
				else if (LevelToLoad.Contains("Halfpipe6"))
				{
					levelText.key = "loading_title_halfpipe_europe2";
					modeText.key = "loading_gamemode_halfpipe";
				}
				else if (LevelToLoad.Contains("BigAir1"))
				{
					levelText.key = "loading_title_bigair_america1";
					modeText.key = "loading_gamemode_bigair";
				}
				else if (LevelToLoad.Contains("BigAir2"))
				{
					levelText.key = "loading_title_bigair_europe1";
					modeText.key = "loading_gamemode_bigair";
				}
				else if (LevelToLoad.Contains("BigAir3"))
				{
					levelText.key = "loading_title_bigair_asia1";
					modeText.key = "loading_gamemode_bigair";
				}
				else if (LevelToLoad.Contains("BigAir4"))
				{
					levelText.key = "loading_title_bigair_asia2";
					modeText.key = "loading_gamemode_bigair";
				}
				else if (LevelToLoad.Contains("BigAir5"))
				{
					levelText.key = "loading_title_bigair_america2";
					modeText.key = "loading_gamemode_bigair";
				}
				else if (LevelToLoad.Contains("BigAir6"))
				{
					levelText.key = "loading_title_bigair_europe2";
					modeText.key = "loading_gamemode_bigair";
				}
				else if (LevelToLoad.Contains("Level1"))
				{
					levelText.key = "loading_title_freestyle_america1";
					modeText.key = "loading_gamemode_freestyle";
				}
				else if (LevelToLoad.Contains("Level2"))
				{
					levelText.key = "loading_title_freestyle_america2";
					modeText.key = "loading_gamemode_freestyle";
				}
				else if (LevelToLoad.Contains("Level3"))
				{
					levelText.key = "loading_title_freestyle_america3";
					modeText.key = "loading_gamemode_freestyle";
				}
				else if (LevelToLoad.Contains("Level4"))
				{
					levelText.key = "loading_title_freestyle_europe1";
					modeText.key = "loading_gamemode_freestyle";
				}
				else if (LevelToLoad.Contains("Level5"))
				{
					levelText.key = "loading_title_freestyle_europe2";
					modeText.key = "loading_gamemode_freestyle";
				}
				else if (LevelToLoad.Contains("Level6"))
				{
					levelText.key = "loading_title_freestyle_europe3";
					modeText.key = "loading_gamemode_freestyle";
				}
				else if (LevelToLoad.Contains("Level7"))
				{
					levelText.key = "loading_title_freestyle_asia1";
					modeText.key = "loading_gamemode_freestyle";
				}
				else if (LevelToLoad.Contains("Level8"))
				{
					levelText.key = "loading_title_freestyle_asia2";
					modeText.key = "loading_gamemode_freestyle";
				}
				else if (LevelToLoad.Contains("Level9"))
				{
					levelText.key = "loading_title_freestyle_asia3";
					modeText.key = "loading_gamemode_freestyle";
				}
				else {
					// With no match, both keys keep whatever values the prefab already had.
					Debug.Log("Error: Level doesn't exist.");
				}

            }
            else
            {
                // With no pending game, or for the tutorial, only the generic panel shows.
                loadingRegularGO.SetActive(true);
                loadingLevelGO.SetActive(false);
            }
			// Clean tip pool.
			if (tipPool.Count <= 0)
			{
				// The pool refills only once every tip in it has been drawn.
				InitializeTipPool();
			}
			
			// Choose a random tip.
			int randomPosition = UnityEngine.Random.Range(0, tipPool.Count);
		
			// Range with int arguments excludes the upper bound, so randomPosition is always a
			// valid index into the pool.
			spriteTips.Text = Language.Get(EN_LANG.TIPS_STRING[tipPool[randomPosition]]).ToUpper();
			
			// Removing the drawn index keeps it from being picked again before the next refill.
			tipPool.RemoveAt(randomPosition);
		}

		static void InitializeTipPool()
		{
			tipPool.Clear();
			// Every index of TIPS_STRING is added except 21, and except 7 as well when IsGoogleTV
			// returns true.
			for (int i = 0; i < EN_LANG.TIPS_STRING.Length; i++)
			{
				if (i == 21)
					continue;
				
				if (RREtcetera.IsGoogleTV())
				{
					if (i == 7)
					{
						continue;
					}
				}
				
				tipPool.Add(i);
			}
		}
	}
}
