/*
 * Holds the game's shared static state and helpers: a string table of per-level and per-car
 * settings, lane X positions for each environment, ad calls and sound helpers. Callers read
 * settings through getGameDictionaryData and change them through changeGameDictionary, which also
 * writes PlayerPrefs. savePlayerData and getPlayerData move only the car and level lock flags
 * between the table and PlayerPrefs. On Android, initAds must run before the banner and
 * interstitial calls, and getVehiclePos needs carselection.selectedEnv to be set first.
 */
using System.Collections.Generic;
using UnityEngine;

public class CommonFunctions : MonoBehaviour {

	/// <summary>
	/// Lane X offsets for each environment. Left lanes are positive and right lanes negative, and
	/// getVehiclePos maps a lane index to one of these.
	/// </summary>
	public static class DryCarPosition  {
		public const float Left = 2.78f;
		public const float Right = -2.78f;
	}

	/// <summary>
	/// getVehiclePos also uses these for the jungle environment. This is the only set with a center
	/// lane, so these environments have three lanes.
	/// </summary>
	public static class SnowCarPosition  {
		public const float Left = 5.2f;
		public const float Right = -5.2f;
		public const float Center = 0.0f;
	}
	public static class BridgeCarPosition  {
		public const float Left = 2.2f;
		public const float Right = -2.2f;
	}
	/// <summary>
	/// getVehiclePos maps lane 0 to LI, 1 to LO, 2 to RI and 3 to RO, so the lane indexes do not
	/// run in order across the road.
	/// </summary>
	public static class CityCarPosition  {
		public const float LO = 6.74f;
		public const float LI = 2.5f;
		public const float RI = -2.5f;
		public const float RO = -6.74f ;
	}

	/// <summary>
	/// This must stay at most 10. The save and load loops build keys as "playercar0" plus the
	/// index, so index 10 would ask for "playercar010", which the table lacks, and the indexer
	/// would throw.
	/// </summary>
	public static int totalPlayerCars = 10;
	/// <summary>
	/// This matches the level1 to level16 entries. The lock loops run from 1 up to this value
	/// inclusive.
	/// </summary>
	public static int totalLevels = 16;

	/// <summary>
	/// Alternation flag for showTurnAds: 0 means the next call shows the video ad and 1 means it
	/// shows the interstitial. It is static, so the turn carries across scenes.
	/// </summary>
	public static int AdTurn = 0;

	/// <summary>
	/// These unit and game IDs are handed to the ad SDKs in initAds.
	/// </summary>
	private static string AdMobBannerID = "YOUR_ADMOB_BANNER_UNIT_ID";
	private static string AdMobInterstitialID = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
	public static string LeaderBoardID = "YOUR_LEADERBOARD_ID";
	private static string UnityAdsId = "YOUR_UNITY_ADS_GAME_ID";


	private static AndroidJavaObject appTracker;

	/// <summary>
	/// Every value is a string, so callers must parse the numeric settings. Level keys take the
	/// form "levelN_setting", while car keys are "playercar0N" plus the setting with no underscore.
	/// At start only level1 and cars 00 and 01 are unlocked, and getPlayerData overwrites the lock
	/// entries from PlayerPrefs.
	/// </summary>
	private static  Dictionary<string,string> gameDictionary = new   Dictionary<string, string>{
		//Level1
		{"level1_distance","-5100"},
		{"level1_time","58"},
		{"level1_trafficecarinterval","3"},
		{"level1_trafficecarloopmin","2"},
		{"level1_trafficecarloopmax","4"},
		{"level1_trafficecardistmin","60"},
		{"level1_trafficecardistmax","80"},
		{"level1_collectibleinterval","5"},
		{"level1_collectible1points","50"},
		{"level1_collectible2points","100"},
		{"level1_collectible3points","500"},
		{"level1_finishlinebonus","1000"},
		{"level1_locked","no"},

		//Level2
		{"level2_distance","-5300"},
		{"level2_time","59"},
		{"level2_trafficecarinterval","3"},
		{"level2_trafficecarloopmin","2"},
		{"level2_trafficecarloopmax","5"},
		{"level2_trafficecardistmin","60"},
		{"level2_trafficecardistmax","80"},
		{"level2_collectibleinterval","5"},
		{"level2_collectible1points","50"},
		{"level2_collectible2points","100"},
		{"level2_collectible3points","500"},
		{"level2_finishlinebonus","1600"},
		{"level2_locked","yes"},
		//Level3
		{"level3_distance","-5100"},
		{"level3_time","53"},
		{"level3_trafficecarinterval","3"},
		{"level3_trafficecarloopmin","2"},
		{"level3_trafficecarloopmax","4"},
		{"level3_trafficecardistmin","100"},
		{"level3_trafficecardistmax","120"},
		{"level3_collectibleinterval","4"},
		{"level3_collectible1points","50"},
		{"level3_collectible2points","100"},
		{"level3_collectible3points","500"},
		{"level3_finishlinebonus","1900"},
		{"level3_locked","yes"},
		//Level4
		{"level4_distance","-6000"},
		{"level4_time","59"},
		{"level4_trafficecarinterval","3"},
		{"level4_trafficecarloopmin","3"},
		{"level4_trafficecarloopmax","5"},
		{"level4_trafficecardistmin","60"},
		{"level4_trafficecardistmax","80"},
		{"level4_collectibleinterval","5"},
		{"level4_collectible1points","50"},
		{"level4_collectible2points","100"},
		{"level4_collectible3points","500"},
		{"level4_finishlinebonus","2500"},
		{"level4_locked","yes"},
		//Level5
		{"level5_distance","-5500"},
		{"level5_time","49"},
		{"level5_trafficecarinterval","3"},
		{"level5_trafficecarloopmin","3"},
		{"level5_trafficecarloopmax","5"},
		{"level5_trafficecardistmin","60"},
		{"level5_trafficecardistmax","80"},
		{"level5_collectibleinterval","5"},
		{"level5_collectible1points","50"},
		{"level5_collectible2points","100"},
		{"level5_collectible3points","500"},
		{"level5_finishlinebonus","3100"},
		{"level5_locked","yes"},
		//Level6
		{"level6_distance","-4000"},
		{"level6_time","46"},
		{"level6_trafficecarinterval","3"},
		{"level6_trafficecarloopmin","2"},
		{"level6_trafficecarloopmax","5"},
		{"level6_trafficecardistmin","100"},
		{"level6_trafficecardistmax","120"},
		{"level6_collectibleinterval","4"},
		{"level6_collectible1points","100"},
		{"level6_collectible2points","200"},
		{"level6_collectible3points","700"},
		{"level6_finishlinebonus","3400"},
		{"level6_locked","yes"},
		//Level7
		{"level7_distance","-12500"},
		{"level7_time","86"},
		{"level7_trafficecarinterval","3"},
		{"level7_trafficecarloopmin","2"},
		{"level7_trafficecarloopmax","5"},
		{"level7_trafficecardistmin","100"},
		{"level7_trafficecardistmax","120"},
		{"level7_collectibleinterval","5"},
		{"level7_collectible1points","100"},
		{"level7_collectible2points","200"},
		{"level7_collectible3points","700"},
		{"level7_finishlinebonus","4000"},
		{"level7_locked","yes"},
		//Level8
		{"level8_distance","-6500"},
		{"level8_time","56"},
		{"level8_trafficecarinterval","3"},
		{"level8_trafficecarloopmin","3"},
		{"level8_trafficecarloopmax","6"},
		{"level8_trafficecardistmin","60"},
		{"level8_trafficecardistmax","80"},
		{"level8_collectibleinterval","5"},
		{"level8_collectible1points","100"},
		{"level8_collectible2points","200"},
		{"level8_collectible3points","700"},
		{"level8_finishlinebonus","4400"},
		{"level8_locked","yes"},
		//Level9
		{"level9_distance","-5000"},
		{"level9_time","46"},
		{"level9_trafficecarinterval","3"},
		{"level9_trafficecarloopmin","3"},
		{"level9_trafficecarloopmax","6"},
		{"level9_trafficecardistmin","60"},
		{"level9_trafficecardistmax","80"},
		{"level9_collectibleinterval","4"},
		{"level9_collectible1points","100"},
		{"level9_collectible2points","200"},
		{"level9_collectible3points","700"},
		{"level9_finishlinebonus","5100"},
		{"level9_locked","yes"},
		//Level10
		{"level10_distance","-5700"},
		{"level10_time","46"},
		{"level10_trafficecarinterval","3"},
		{"level10_trafficecarloopmin","3"},
		{"level10_trafficecarloopmax","5"},
		{"level10_trafficecardistmin","60"},
		{"level10_trafficecardistmax","80"},
		{"level10_collectibleinterval","5"},
		{"level10_collectible1points","100"},
		{"level10_collectible2points","200"},
		{"level10_collectible3points","700"},
		{"level10_finishlinebonus","5400"},
		{"level10_locked","yes"},

		//Level11
		{"level11_distance","-3700"},
		{"level11_time","31"},
		{"level11_trafficecarinterval","3"},
		{"level11_trafficecarloopmin","3"},
		{"level11_trafficecarloopmax","5"},
		{"level11_trafficecardistmin","100"},
		{"level11_trafficecardistmax","120"},
		{"level11_collectibleinterval","3"},
		{"level11_collectible1points","150"},
		{"level11_collectible2points","250"},
		{"level11_collectible3points","800"},
		{"level11_finishlinebonus","6000"},
		{"level11_locked","yes"},
		//Level12
		{"level12_distance","-8650"},
		{"level12_time","71"},
		{"level12_trafficecarinterval","3"},
		{"level12_trafficecarloopmin","4"},
		{"level12_trafficecarloopmax","7"},
		{"level12_trafficecardistmin","60"},
		{"level12_trafficecardistmax","80"},
		{"level12_collectibleinterval","5"},
		{"level12_collectible1points","150"},
		{"level12_collectible2points","250"},
		{"level12_collectible3points","800"},
		{"level12_finishlinebonus","6400"},
		{"level12_locked","yes"},
		//Level13
		{"level13_distance","-9000"},
		{"level13_time","61"},
		{"level13_trafficecarinterval","3"},
		{"level13_trafficecarloopmin","3"},
		{"level13_trafficecarloopmax","6"},
		{"level13_trafficecardistmin","60"},
		{"level13_trafficecardistmax","80"},
		{"level13_collectibleinterval","4"},
		{"level13_collectible1points","150"},
		{"level13_collectible2points","250"},
		{"level13_collectible3points","800"},
		{"level13_finishlinebonus","6900"},
		{"level13_locked","yes"},
		//Level14
		{"level14_distance","-13000"},
		{"level14_time","70"},
		{"level14_trafficecarinterval","3"},
		{"level14_trafficecarloopmin","2"},
		{"level14_trafficecarloopmax","5"},
		{"level14_trafficecardistmin","100"},
		{"level14_trafficecardistmax","120"},
		{"level14_collectibleinterval","4"},
		{"level14_collectible1points","150"},
		{"level14_collectible2points","250"},
		{"level14_collectible3points","800"},
		{"level14_finishlinebonus","7500"},
		{"level14_locked","yes"},
		//Level15
		{"level15_distance","-7300"},
		{"level15_time","51"},
		{"level15_trafficecarinterval","3"},
		{"level15_trafficecarloopmin","2"},
		{"level15_trafficecarloopmax","7"},
		{"level15_trafficecardistmin","60"},
		{"level15_trafficecardistmax","80"},
		{"level15_collectibleinterval","4"},
		{"level15_collectible1points","150"},
		{"level15_collectible2points","250"},
		{"level15_collectible3points","800"},
		{"level15_finishlinebonus","8000"},
		{"level15_locked","yes"},
		//Level16
		{"level16_distance","-16300"},
		{"level16_time","75"},
		{"level16_trafficecarinterval","3"},
		{"level16_trafficecarloopmin","3"},
		{"level16_trafficecarloopmax","6"},
		{"level16_trafficecardistmin","110"},
		{"level16_trafficecardistmax","130"},
		{"level16_collectibleinterval","5"},
		{"level16_collectible1points","150"},
		{"level16_collectible2points","250"},
		{"level16_collectible3points","800"},
		{"level16_finishlinebonus","11000"},
		{"level16_locked","yes"},
		//playerCar00
		{"playercar00speed","100"},
		{"playercar00handling","1.25"},
		{"playercar00locked","no"},
		{"playercar00speedbuster","0.26"},
		{"playercar00unlockvalue","0"},
		//playerCar01
		{"playercar01speed","110"},
		{"playercar01handling","1.3"},
		{"playercar01locked","no"},
		{"playercar01speedbuster","0.26"},
		{"playercar01unlockvalue","0"},
		//playerCar02
		{"playercar02speed","115"},
		{"playercar02handling","1.35"},
		{"playercar02locked","yes"},
		{"playercar02speedbuster","0.27"},
		{"playercar02unlockvalue","10000"},
		//playerCar03
		{"playercar03speed","125"},
		{"playercar03handling","1.4"},
		{"playercar03locked","yes"},
		{"playercar03speedbuster","0.28"},
		{"playercar03unlockvalue","20000"},
		//playerCar04
		{"playercar04speed","130"},
		{"playercar04handling","1.45"},
		{"playercar04locked","yes"},
		{"playercar04speedbuster","0.28"},
		{"playercar04unlockvalue","28000"},
		//playerCar05
		{"playercar05speed","135"},
		{"playercar05handling","1.35"},
		{"playercar05locked","yes"},
		{"playercar05speedbuster","0.29"},
		{"playercar05unlockvalue","35000"},
		//playerCar06
		{"playercar06speed","150"},
		{"playercar06handling","1.5"},
		{"playercar06locked","yes"},
		{"playercar06speedbuster","0.31"},
		{"playercar06unlockvalue","44000"},
		//playerCar07
		{"playercar07speed","165"},
		{"playercar07handling","1.4"},
		{"playercar07locked","yes"},
		{"playercar07speedbuster","0.34"},
		{"playercar07unlockvalue","52000"},
		//playerCar08
		{"playercar08speed","180"},
		{"playercar08handling","1.7"},
		{"playercar08locked","yes"},
		{"playercar08speedbuster","0.36"},
		{"playercar08unlockvalue","60000"},
		//playerCar09
		{"playercar09speed","200"},
		{"playercar09handling","2.1"},
		{"playercar09locked","yes"},
		{"playercar09speedbuster","0.4"},
		{"playercar09unlockvalue","75000"}
	};

	/// <summary>
	/// Runs on Android only. It starts Unity Advertisements, gives the controller its banner and
	/// interstitial units, and preloads the first interstitial so showTurnAds has one to show.
	/// </summary>
	public static void initAds(){
		if (Application.platform == RuntimePlatform.Android) {
			UnityEngine.Advertisements.Advertisement.Initialize(UnityAdsId);
			AndroidAdMobController.Instance.Init (AdMobBannerID);
			AndroidAdMobController.Instance.SetInterstisialsUnitID(AdMobInterstitialID);
			AndroidAdMobController.Instance.LoadInterstitialAd();

		}
	}
	/// <summary>
	/// Does nothing off Android. It relies on initAds having already given the controller its
	/// banner ID.
	/// </summary>
	public static void ShowBannerAd(){
		if (Application.platform == RuntimePlatform.Android) {
				AndroidAdMobController.Instance.CreateAdBanner (TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
		}
	}
	/// <summary>
	/// Each call alternates on AdTurn. With 0 it shows a Unity video ad if one is ready, skipping
	/// it silently otherwise, and loads the next interstitial; with 1 it shows that interstitial.
	/// Four calls give video, interstitial, video, interstitial, and the flag flips even when no
	/// video was ready.
	/// </summary>
	public static void showTurnAds(){
		if (Application.platform == RuntimePlatform.Android) {
			if (AdTurn == 0) {
				AdTurn = 1;
				if (UnityEngine.Advertisements.Advertisement.IsReady ()) {
					UnityEngine.Advertisements.Advertisement.Show();

				}
				// Loading here gives the interstitial a full turn to arrive before the following
				// call shows it.
				AndroidAdMobController.Instance.LoadInterstitialAd();

			} else if (AdTurn == 1) {
				AdTurn = 0;
				AndroidAdMobController.Instance.ShowInterstitialAd();
			}
		}
	}
	/// <summary>
	/// Unlike the other ad calls, this one has no Android platform check.
	/// </summary>
	public static void UnityVideoAd(){
		if (UnityEngine.Advertisements.Advertisement.IsReady ()) {
			UnityEngine.Advertisements.Advertisement.Show();
		}
	}

	void Start () {
	}
		
	/// <summary>
	/// Remove followed by Add works as an upsert: Remove returns false without error for a new key,
	/// so keys missing from the table are added. The value also goes to PlayerPrefs at once, for
	/// any key and not only the lock flags.
	/// </summary>
	public static void  changeGameDictionary(string key, string val){
		gameDictionary.Remove (key);
		gameDictionary.Add(key,val);
		PlayerPrefs.SetString(key, val);
	}
	/// <summary>
	/// Writes only the car and level lock flags to PlayerPrefs. Speed, handling, points and the
	/// other settings are not written here.
	/// </summary>
	public static void savePlayerData(){
		for (int i =0; i < totalPlayerCars; i++) {
			PlayerPrefs.SetString("playercar0"+i.ToString()+"locked",gameDictionary["playercar0"+i.ToString()+"locked"]);
		}
		for (int i =1; i <= totalLevels; i++) {
				PlayerPrefs.SetString("level"+i.ToString()+"_locked",gameDictionary["level"+i.ToString()+"_locked"]);
		
		}
	}

	/// <summary>
	/// Undoes savePlayerData for the lock flags only. Each key must already have been written to
	/// PlayerPrefs, by savePlayerData or changeGameDictionary. For a key never written,
	/// PlayerPrefs.GetString returns its default, and that default replaces the table's yes or no.
	/// </summary>
	public static void getPlayerData(){
		for (int i =0; i < totalPlayerCars; i++) {
			gameDictionary.Remove("playercar0"+i.ToString()+"locked");
			gameDictionary.Add("playercar0"+i.ToString()+"locked",PlayerPrefs.GetString("playercar0"+i.ToString()+"locked"));
		}
		for (int i =1; i <= totalLevels; i++) {
			gameDictionary.Remove ("level"+i.ToString()+"_locked");
			gameDictionary.Add("level"+i.ToString()+"_locked",PlayerPrefs.GetString("level"+i.ToString()+"_locked"));
		}
	}


	/// <summary>
	/// Parses whatever follows the first len characters. For example, ("level12", 5) leaves "12"
	/// and returns 12. int.Parse throws FormatException if the rest is not a whole number, and
	/// Substring throws if len is longer than the name.
	/// </summary>
	public static int getLevelNumber(string levelName,int len){
		return int.Parse(levelName.Substring(len));	
	}

	/// <summary>
	/// Uses the indexer, so an unknown key throws KeyNotFoundException instead of returning null.
	/// </summary>
	public static string getGameDictionaryData(string levelKey){
		return gameDictionary [levelKey];
	}

	/// <summary>
	/// Maps a lane index to an X position for the environment named in carselection.selectedEnv. An
	/// unknown environment or a lane out of range leaves the result at 0. For example, ("city", 1)
	/// gives 6.74 and ("bridge", 2) gives 0. A 0 result can also mean the snow or jungle center
	/// lane.
	/// </summary>
	public static float getVehiclePos(int lane){
		float allotPos=0;
		switch (carselection.selectedEnv) {
		case "bridge":
			if (lane == 0) {
				allotPos = BridgeCarPosition.Left;
			} else if (lane == 1) {
				allotPos = BridgeCarPosition.Right;
			}
		break;
		case "city":
			if (lane == 0) {
				allotPos = CityCarPosition.LI;
			} else if (lane == 1) {
				allotPos = CityCarPosition.LO;
			} else if (lane == 2) {
				allotPos = CityCarPosition.RI;
			} else if (lane == 3) {
				allotPos = CityCarPosition.RO;
			}
		break;
		case "dry":
			if (lane == 0) {
				allotPos = DryCarPosition.Left;
			} else if (lane == 1) {
				allotPos = DryCarPosition.Right;
			}
		break;
		case "snow":
			if (lane == 0) {
				allotPos = SnowCarPosition.Left;
			} else if (lane == 1) {
				allotPos = SnowCarPosition.Center;
			} else if (lane == 2) {
				allotPos = SnowCarPosition.Right;
			}					
		break;
		// The jungle environment reuses the snow lane positions.
		case "jungle":
			if (lane == 0) {
				allotPos = SnowCarPosition.Left;
			} else if (lane == 1) {
				allotPos = SnowCarPosition.Center;
			} else if (lane == 2) {
				allotPos = SnowCarPosition.Right;
			}					
		break;
		}
		return allotPos;
	}
		

	/// <summary>
	/// Sets the volume from mainmenu.isSoundOn on every call. When sound is off the clip still
	/// plays, only at zero volume.
	/// </summary>
	public static void PlaySound(AudioSource sound){
		if (mainmenu.isSoundOn) {
			sound.volume = 1.0f;
		} else {
			sound.volume = 0.0f;
		}

		sound.Play ();
	}

	/// <summary>
	/// Mutes the sources instead of pausing them, so they keep playing silently. The scene needs a
	/// GameObject named scenesounds, or GameObject.Find returns null and the call throws.
	/// GetComponentsInChildren with no arguments skips inactive children.
	/// </summary>
	public static void  PauseAllSounds(bool isPause){
		AudioSource[] sounds = GameObject.Find ("scenesounds").GetComponentsInChildren<AudioSource>();
		foreach (AudioSource sound in sounds) {
			sound.mute = isPause;
		}
	}

	/// <summary>
	/// Checks only the device's network reachability, not whether any host actually answers.
	/// </summary>
	public static bool CheckInternetConnection(){
		bool check_inter = false;
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			check_inter = true;
		}
		return check_inter;
	}


}
