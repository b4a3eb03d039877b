using UnityEngine;

/// <summary>
/// The player's profile and the game's tables. What outlives a session is loaded from PlayerPrefs,
/// with a new player's values as defaults, and each save method writes its value back.
/// </summary>
public static class GameData {
	public static GameState gameState = GameState.GAMEMENU;

	// Guns 0..5 are snipers; 6 and 7 are the throwables of WeaponModels.
	public static string[] guns = { "Scout", "Ranger", "Marksman", "Hunter", "Longshot", "Hawkeye", "Grenade", "Smoke Can" };
	public static int[] gunsPrice = { 0, 2000, 3000, 4000, 5000, 6000, 0, 0 };
	public static int[] gunsBulletsPrice = { 10, 15, 20, 25, 30, 35, 50, 50 };
	// A new player owns the first sniper and both throwables.
	public static bool[] gunBActivate = loadBools("gunBActivate", true, false, false, false, false, false, true, true);
	// Loaded bullets and spare clips per gun.
	public static int[] gunBullets = loadInts("gunBullets", 5, 5, 5, 5, 5, 5, 1, 1);
	public static int[] gunsBulletsClip = loadInts("gunsBulletsClip", 10, 10, 10, 10, 10, 10, 3, 3);
	public static int curSelectedGun = PlayerPrefs.GetInt("curSelectedGun", 0);
	// The sniper that is equipped, which the HUD's switch returns to after the throwables.
	public static int curSelectedAwp = PlayerPrefs.GetInt("curSelectedAwp", 0);

	// Map 2 is free; mapBActivate[1] unlocks map 1 and mapBActivate[2] map 3.
	public static bool[] mapBActivate = loadBools("mapBActivate", true, false, false);
	public static int curMap = 2;
	public static bool bLookDownMap = true;
	// The level reached on each map in Level mode.
	public static int level_DefaultMode_MAP1 = PlayerPrefs.GetInt("level_DefaultMode_MAP1", 1);
	public static int level_DefaultMode_MAP2 = PlayerPrefs.GetInt("level_DefaultMode_MAP2", 1);
	public static int level_DefaultMode_MAP3 = PlayerPrefs.GetInt("level_DefaultMode_MAP3", 1);
	public static int level_DefaultMode = level_DefaultMode_MAP2;

	public static GameMode curMode = (GameMode)PlayerPrefs.GetInt("curMode", (int)GameMode.Level);
	public static int gangsterMinCount = 1;
	public static int gangsterMaxCount = 20;
	public static int gCount_CustomMode = PlayerPrefs.GetInt("gCount_CustomMode", 10);
	public static int terroristsIntelligent = PlayerPrefs.GetInt("terroristsIntelligent", 51);
	public static float sensitivityValue = PlayerPrefs.GetFloat("sensitivityValue", 0.53f);

	public static float fovmin = 20;
	public static float fovmax = 57;
	public static float fov = fovmax;
	public static bool isSound = true;
	// Hints stay off until turned on: their in-game steps need controls that a mission may lack.
	public static bool bDesc = PlayerPrefs.GetInt("bDesc", 0) == 1;

	// Enough to unlock one map and buy one gun.
	public static int coinCount = PlayerPrefs.GetInt("coinCount", 12000);
	public static int medicalCount = PlayerPrefs.GetInt("medicalCount", 3);
	public static int medicalPrice = 100;
	public static int defensePower = PlayerPrefs.GetInt("defensePower", 0);

	// $ stands for the coins spent.
	public static string buySuccess = "Bought for $ coins.";
	public static string noCoins = "Not enough coins.";
	public static string enterNumbers = "Please enter a number.";
	public static string greaterZero = "The number must be greater than zero.";

	/// <summary>
	/// True when t is shown and this frame's tap lies on it. While hints are on, the tapped
	/// control's name goes to DoDesc.
	/// </summary>
	public static bool hitGuiTexture(GUITexture t) {
		if (!t.gameObject.active || !Input.GetMouseButtonDown(0) || !t.HitTest(Input.mousePosition)) {
			return false;
		}
		if (bDesc) {
			DoDesc(t.name);
		}
		return true;
	}

	/// <summary>
	/// Pays count times price in coins and returns count, or returns 0 when the coins are short.
	/// Either way the message box tells the player.
	/// </summary>
	public static int ClickBuy(int count, int price) {
		int need = count * price;
		if (need > coinCount) {
			Messenger<string>.Broadcast("showMsg", noCoins);
			return 0;
		}
		saveCoinCount(coinCount - need);
		Messenger<string>.Broadcast("showMsg", buySuccess.Replace("$", "" + need));
		return count;
	}

	/// <summary>
	/// Moves the hints on when name is the control of the step shown; after the last step hints are
	/// turned off for good.
	/// </summary>
	public static void DoDesc(string name) {
		if (Desc.showIndex < 0 || name != Desc.btnnames[Desc.showIndex]) {
			return;
		}
		if (Desc.showIndex + 1 < Desc.btnnames.Length) {
			Messenger<int>.Broadcast("showDesc", Desc.showIndex + 1);
		} else {
			bDesc = false;
			PlayerPrefs.SetInt("bDesc", 0);
			Messenger<int>.Broadcast("showDesc", -1);
		}
	}

	public static void saveGunBullets() {
		for (int i = 0; i < gunBullets.Length; ++i) {
			PlayerPrefs.SetInt("gunBullets" + i, gunBullets[i]);
		}
	}

	public static void saveGunBulletsClip(int gunIndex, int count) {
		gunsBulletsClip[gunIndex] = count;
		PlayerPrefs.SetInt("gunsBulletsClip" + gunIndex, count);
	}

	public static void saveGunBActivate(int gunIndex, bool b) {
		gunBActivate[gunIndex] = b;
		PlayerPrefs.SetInt("gunBActivate" + gunIndex, b ? 1 : 0);
	}

	public static void saveMapBActivate(int mapIndex, bool b) {
		mapBActivate[mapIndex] = b;
		PlayerPrefs.SetInt("mapBActivate" + mapIndex, b ? 1 : 0);
	}

	public static void saveCurSelectedGun(int gunIndex) {
		PlayerPrefs.SetInt("curSelectedGun", curSelectedGun = gunIndex);
	}

	public static void saveCurSelectedAwp(int gunIndex) {
		PlayerPrefs.SetInt("curSelectedAwp", curSelectedAwp = gunIndex);
	}

	public static void saveGameMode(GameMode mode) {
		curMode = mode;
		PlayerPrefs.SetInt("curMode", (int)mode);
	}

	public static void saveGCount(int count) {
		PlayerPrefs.SetInt("gCount_CustomMode", gCount_CustomMode = count);
	}

	public static void saveTerroristsIntelligent(int value) {
		PlayerPrefs.SetInt("terroristsIntelligent", terroristsIntelligent = value);
	}

	public static void saveSensitivityValue(float value) {
		PlayerPrefs.SetFloat("sensitivityValue", sensitivityValue = value);
	}

	public static void saveCoinCount(int count) {
		PlayerPrefs.SetInt("coinCount", coinCount = count);
	}

	public static void saveMedical(int count) {
		PlayerPrefs.SetInt("medicalCount", medicalCount = count);
	}

	public static void saveDefensePower(int value) {
		PlayerPrefs.SetInt("defensePower", defensePower = value);
	}

	static int[] loadInts(string key, params int[] defaults) {
		for (int i = 0; i < defaults.Length; ++i) {
			defaults[i] = PlayerPrefs.GetInt(key + i, defaults[i]);
		}
		return defaults;
	}

	static bool[] loadBools(string key, params bool[] defaults) {
		for (int i = 0; i < defaults.Length; ++i) {
			defaults[i] = PlayerPrefs.GetInt(key + i, defaults[i] ? 1 : 0) == 1;
		}
		return defaults;
	}
}
