/*
 * Tests of the main menu, each starting from Fresh.Scene, which resets shared static state, clears
 * PlayerPrefs and runs one frame. Each test drives the scene through GameScene.Run commands such
 * as tap, key and wait. It then checks the static GameData and Store fields, PlayerPrefs, label
 * texts and which objects are shown. The text that Run returns is also searched for calls made to
 * U3dCallAndroid.
 */
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void J1_MenuShowsTheProfileOnEachEntry() {
		GameScene s = Fresh.Scene();
		Assert.Equal(new[] { "3", "12000", "Mode:Level" }, new[] { s.Text("MenuSniper.medicalCount"), s.Text("MenuSniper.coinsCount"), s.Text("MenuSniper.mode") });
		Assert.True(s.Shown("MenuSniper.gunsTexture[0]"));
		Assert.False(s.Shown("MenuSniper.gunsTexture[1]"));
		Assert.True(s.Shown("MenuSniper.unlocks[0]") && s.Shown("MenuSniper.unlocks[3]"));

		s.Run("tap MenuSniper.modeTexture");
		s.Run("tap SelectModeBg");
		s.Run("tap Store.backTexture");
		Assert.Equal("Mode:Custom", s.Text("MenuSniper.mode"));
	}

	[Fact]
	public void J2_SoundIconFlipsSound() {
		GameScene s = Fresh.Scene();
		s.Run("tap MenuSniper.soundOpenTexture");
		Assert.False(GameData.isSound);
		Assert.True(s.Shown("MenuSniper.soundCloseTexture") && !s.Shown("MenuSniper.soundOpenTexture"));
		s.Run("tap MenuSniper.soundCloseTexture");
		Assert.True(GameData.isSound && s.Shown("MenuSniper.soundOpenTexture"));
	}

	[Theory]
	[InlineData("MenuSniper.settingTexture", "Store.storeSetting[0]")]
	[InlineData("MenuSniper.modeTexture", "Store.storeSetting[0]")]
	[InlineData("MenuSniper.addMedicalTexture", "Store.storeMedical[0]")]
	[InlineData("MenuSniper.addCoinsTexture", "Store.storeCoins[0]")]
	[InlineData("MenuSniper.switchWeaponsTexture", "Store.storeWeapons[0]")]
	public void J3_MenuButtonsOpenTheirStoreTab(string button, string panel) {
		GameScene s = Fresh.Store(button);
		Assert.Equal(GameState.GAMESTORE, GameData.gameState);
		Assert.True(s.Shown("StorePage") && s.Shown(panel));
		Assert.False(s.Shown("MenuPage"));
	}

	/// <summary>
	/// Tapping Map1 sets curMap to 2 even though it was 3 beforehand. It also copies
	/// level_DefaultMode_MAP2 (4) into level_DefaultMode and opens the weapons tab.
	/// </summary>
	[Fact]
	public void J4_FreeMapGoesToWeaponsWithItsLevel() {
		GameScene s = Fresh.Scene();
		GameData.level_DefaultMode_MAP2 = 4;
		GameData.curMap = 3;
		s.Run("tap Map1");
		Assert.Equal(2, GameData.curMap);
		Assert.Equal(4, GameData.level_DefaultMode);
		Assert.True(s.Shown("Store.storeWeapons[0]"));
	}

	/// <summary>
	/// The first tap on a locked map costs 10000 coins (12000 becomes 2000). It saves mapBActivate1
	/// as 1, hides the lock icons at index 0 and 1, and stays on the menu. Only a second tap on the
	/// same map selects it and opens the weapons tab in the store.
	/// </summary>
	[Fact]
	public void J4_LockedMapIsBoughtThenTheNextTapPlaysIt() {
		GameScene s = Fresh.Scene();
		s.Run("tap MenuSniper.mapsTexture[1]");
		Assert.Equal(2000, GameData.coinCount);
		Assert.Equal(1, PlayerPrefs.GetInt("mapBActivate1", 0));
		Assert.False(s.Shown("MenuSniper.unlocks[0]") || s.Shown("MenuSniper.unlocks[1]"));
		Assert.Equal(GameState.GAMEMENU, GameData.gameState);

		s.Run("tap MenuSniper.mapsTexture[1]");
		Assert.Equal(1, GameData.curMap);
		Assert.Equal(StoreState.StoreWeapons, Store.storeState);
		Assert.Equal(GameState.GAMESTORE, GameData.gameState);
	}

	/// <summary>
	/// 9999 coins are too few to unlock map 2. The noCoins message is shown, and the map's flag and
	/// lock icon stay unchanged.
	/// </summary>
	[Fact]
	public void J4_LockedMapWithoutCoinsStaysLocked() {
		GameScene s = Fresh.Scene();
		GameData.coinCount = 9999;
		s.Run("tap MenuSniper.mapsTexture[2]");
		Assert.Equal(GameData.noCoins, s.Text("Msg.msgLabel"));
		Assert.False(GameData.mapBActivate[2]);
		Assert.True(s.Shown("MenuSniper.unlocks[2]"));
		Assert.Equal(GameState.GAMEMENU, GameData.gameState);
	}

	/// <summary>
	/// The showAdmob call is not in the output of a 3-second wait, but it does appear after one
	/// more second.
	/// </summary>
	[Fact]
	public void J5_RateMoreExitAndAdsGoToTheBridge() {
		GameScene s = Fresh.Scene();
		Assert.Contains("U3dCallAndroid.rateGame()", s.Run("tap MenuSniper.rateTexture"));
		Assert.Contains("U3dCallAndroid.ShowMoreGame()", s.Run("tap MenuSniper.moreTexture"));
		string exit = s.Run("tap MenuSniper.exitTexture");
		Assert.Contains("U3dCallAndroid.showAllAds()", exit);
		Assert.Contains("U3dCallAndroid.OpenExitDialog()", exit);
		Assert.Contains("U3dCallAndroid.OpenExitDialog()", s.Run("key Escape"));
		Assert.DoesNotContain("showAdmob", s.Run("wait 3"));
		Assert.Contains("U3dCallAndroid.showAdmob()", s.Run("wait 1"));
	}
}
