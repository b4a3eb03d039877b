/*
 * Runs store-screen scenarios against a fresh GameScene: each test opens the scene through the
 * named control, drives it with scripted taps, slides, typed text and keys, then checks visible
 * objects, label text, GameData fields and PlayerPrefs. The money checks chain from a start of
 * 12000 coins. Medkits start at 3.
 */
using UnityEngine;
using Xunit;

public class StoreTests {
	[Fact]
	public void J6_TabsSwitchPanelsExceptInTheBulletsDialog() {
		// The string given to Fresh.Store names the control the scene is opened through, so each
		// test starts on a different store panel.
		GameScene s = Fresh.Store("MenuSniper.settingTexture");
		s.Run("tap Store.tabsTexture[0]");
		Assert.True(s.Shown("Store.storeCoins[0]"));
		// After the first tab is tapped, that tab's own texture is hidden, and the tab background
		// takes its pixelInset, as the next assert checks.
		Assert.False(s.Shown("Store.storeSetting[0]") || s.Shown("Store.tabsTexture[0]"));
		Assert.Equal(s.store.tabsTexture[0].pixelInset, s.store.tabBgTexture.pixelInset);

		// While the bullets dialog is open, tab taps are ignored, so the store state and panels
		// stay as they were.
		s.Run("tap Store.tabsTexture[1]");
		s.Run("tap BuyBulletBtn");
		s.Run("tap Store.tabsTexture[0]");
		Assert.Equal(StoreState.StoreBuyBullets, Store.storeState);
		Assert.False(s.Shown("Store.storeCoins[0]"));
	}

	[Fact]
	public void J7_ModeToggleMovesTheKnobAndShowsCustomObjects() {
		GameScene s = Fresh.Store("MenuSniper.settingTexture");
		s.Run("tap SelectModeBg");
		Assert.Equal(GameMode.Custom, GameData.curMode);
		Assert.Equal(1, PlayerPrefs.GetInt("curMode", 0));
		// The knob sits at the background's x in the first mode and 24 pixels to the right in
		// Custom mode. A second tap moves it back.
		Assert.Equal(s.store.modeBgTexture.pixelInset.x + 24, s.store.modeTexture.pixelInset.x);
		Assert.True(s.Shown("Store.customObjs[0]"));
		s.Run("tap SelectModeBg");
		Assert.Equal(s.store.modeBgTexture.pixelInset.x, s.store.modeTexture.pixelInset.x);
		Assert.False(s.Shown("Store.customObjs[0]"));
	}

	[Fact]
	public void J7_EnemyCountStaysWithinItsLimits() {
		GameScene s = Fresh.Store("MenuSniper.settingTexture");
		// One tap raises the custom enemy count from 10 to 11. It is saved under
		// "gCount_CustomMode".
		s.Run("tap Store.addGTexture");
		Assert.Equal("11", s.Text("Store.gCount"));
		Assert.Equal(11, PlayerPrefs.GetInt("gCount_CustomMode", 0));
		// The count is set straight to each limit so that one tap past it can be checked for
		// clamping.
		GameData.gCount_CustomMode = GameData.gangsterMaxCount;
		s.Run("tap Store.addGTexture");
		Assert.Equal(GameData.gangsterMaxCount, GameData.gCount_CustomMode);
		GameData.gCount_CustomMode = GameData.gangsterMinCount;
		s.Run("tap Reduce");
		Assert.Equal(GameData.gangsterMinCount, GameData.gCount_CustomMode);
	}

	[Fact]
	public void J7_SlidersSetIntelligenceAndSensitivity() {
		GameScene s = Fresh.Store("MenuSniper.settingTexture");
		// Slider 0.3 gives intelligence 31, and slider 0.257 gives sensitivity 0.28. The label
		// texts show the same values.
		s.Run("slide SliderIntelligent 0.3");
		s.Run("slide SliderSensitivity 0.257");
		Assert.Equal(31, GameData.terroristsIntelligent);
		Assert.Equal("Terrorist Intelligent:31", s.Text("Store.gIntelligentLabel"));
		Assert.Equal(0.28f, GameData.sensitivityValue, 0.001f);
		Assert.StartsWith("Adjust Sensitivity:0.28", s.Text("Store.sensitivityLabel"));
	}

	[Fact]
	public void J8_MedkitsAreCountedAndBought() {
		GameScene s = Fresh.Store("MenuSniper.addMedicalTexture");
		// Each medkit costs 100. One tap on add makes the count 2 and the price 200.
		s.Run("tap Store.addMTexture");
		Assert.Equal(new[] { "2", "200" }, new[] { s.Text("Store.mCount"), s.Text("Store.mNeedCoins") });
		s.Run("tap Store.buyMTexture");
		// Buying adds the count to the stock and takes the price from the coins: 3+2 gives 5, and
		// 12000-200 gives 11800.
		Assert.Equal(new[] { 5, 11800 }, new[] { GameData.medicalCount, GameData.coinCount });
		Assert.Equal("Bought for 200 coins.", s.Text("Msg.msgLabel"));
		s.Run("tap Store.reduceMTexture");
		Assert.Equal(new[] { "1", "100" }, new[] { s.Text("Store.mCount"), s.Text("Store.mNeedCoins") });

		// 200 medkits would cost 20000, which is more than the 11800 left. The purchase is
		// refused, and the stock stays at 5.
		s.Run("type Store.mCount 200");
		s.Run("tap Store.buyMTexture");
		Assert.Equal(GameData.noCoins, s.Text("Msg.msgLabel"));
		Assert.Equal(5, GameData.medicalCount);
	}

	[Fact]
	public void J8_CountsBelowOneOrNotNumbersAreRefused() {
		GameScene s = Fresh.Store("MenuSniper.addMedicalTexture");
		// A count of 0 is refused with the greaterZero message. The field keeps "0", and buying
		// with it leaves the stock at 3.
		s.Run("type Store.mCount 0");
		s.Run("tap Store.reduceMTexture");
		Assert.Equal(GameData.greaterZero, s.Text("Msg.msgLabel"));
		Assert.Equal("0", s.Text("Store.mCount"));
		s.Run("tap Store.buyMTexture");
		Assert.Equal(3, GameData.medicalCount);

		// Text that is not a number gets the enterNumbers message. The field keeps what was typed.
		s.Run("type Store.mCount x");
		s.Run("tap Store.addMTexture");
		Assert.Equal(GameData.enterNumbers, s.Text("Msg.msgLabel"));
		Assert.Equal("x", s.Text("Store.mCount"));
	}

	[Fact]
	public void J9_DefenceIsUpgradedForItsCount() {
		GameScene s = Fresh.Store("MenuSniper.addMedicalTexture");
		// Add raises the defence count to 2. The upgrade then costs 2 coins (12000 to 11998) and
		// sets defensePower to 2.
		s.Run("tap Store.addDefenseTexture");
		s.Run("tap Store.upGradeDTexture");
		Assert.Equal(new[] { 2, 11998 }, new[] { GameData.defensePower, GameData.coinCount });
		Assert.Equal("Defense:2", s.Text("Store.defense"));
		s.Run("tap Store.reduceDefenseTexture");
		Assert.Equal("1", s.Text("Store.defenseCount"));
	}

	[Fact]
	public void J10_WeaponPagesWrapBothWays() {
		GameScene s = Fresh.Store("MenuSniper.switchWeaponsTexture");
		// Going back from the first weapon page wraps to the last page, which holds weapons 6 and
		// 7 and the bomb. Going forward from there wraps to the page with weapon 0.
		s.Run("tap Store.preTexture");
		Assert.True(s.Shown("Store.weaponsTexture[6]") && s.Shown("Store.weaponsTexture[7]") && s.Shown("Store.bomb"));
		Assert.False(s.Shown("Store.weaponsTexture[0]"));
		s.Run("tap Store.nextTexture");
		Assert.True(s.Shown("Store.weaponsTexture[0]"));
		Assert.False(s.Shown("Store.weaponsTexture[7]") || s.Shown("Store.bomb"));
	}

	[Fact]
	public void J10_UnownedGunIsBoughtAndOwnedOneEquipped() {
		GameScene s = Fresh.Store("MenuSniper.switchWeaponsTexture");
		Assert.Equal(new[] { "Equiped", "$2000 Buy" }, new[] { s.Text("Store.buyAndUseGun1"), s.Text("Store.buyAndUseGun2") });
		// The first tap buys gun 2 for 2000 (12000 to 10000) and does not equip it. Its button
		// then reads "Equip".
		s.Run("tap Store.buyAndUseGunBtnTexture2");
		Assert.True(GameData.gunBActivate[1]);
		Assert.Equal(10000, GameData.coinCount);
		Assert.Equal("Bought for 2000 coins.", s.Text("Msg.msgLabel"));
		Assert.Equal(new[] { "Equiped", "Equip" }, new[] { s.Text("Store.buyAndUseGun1"), s.Text("Store.buyAndUseGun2") });

		// A second tap on an owned gun only equips it. It saves index 1 as both the selected gun
		// and the selected AWP and costs nothing.
		s.Run("tap Store.buyAndUseGunBtnTexture2");
		Assert.Equal(1, PlayerPrefs.GetInt("curSelectedGun", 0));
		Assert.Equal(1, PlayerPrefs.GetInt("curSelectedAwp", 0));
		Assert.Equal(new[] { "Equip", "Equiped" }, new[] { s.Text("Store.buyAndUseGun1"), s.Text("Store.buyAndUseGun2") });
		Assert.Equal(10000, GameData.coinCount);

		// With 100 coins, the gun on the next page cannot be bought, so its owned flag stays
		// false.
		GameData.coinCount = 100;
		s.Run("tap Store.nextTexture");
		s.Run("tap BuyGunBtn");
		Assert.Equal(GameData.noCoins, s.Text("Msg.msgLabel"));
		Assert.False(GameData.gunBActivate[2]);
	}

	[Fact]
	public void J11_BulletsDialogBuysClipsForThatGun() {
		GameScene s = Fresh.Store("MenuSniper.switchWeaponsTexture");
		s.Run("tap BuyBulletBtn");
		Assert.True(s.Shown("Store.storeBuyBullets[0]"));
		Assert.False(s.Shown("Store.storeWeapons[1]"));
		// Clips cost $10 each for the Scout. Two clips cost $20, and buying them raises gun 0's
		// clips to 12 and lowers the coins to 11980.
		s.Run("tap Store.addTexture");
		Assert.Equal(new[] { "Scout Bullet Price:$10", "$20" }, new[] { s.Text("Store.gunBulletPrice"), s.Text("Store.needCoins") });
		s.Run("tap BuyBtn");
		Assert.Equal(new[] { 12, 11980 }, new[] { GameData.gunsBulletsClip[0], GameData.coinCount });
		s.Run("tap Store.reduceTexture");
		Assert.Equal("$10", s.Text("Store.needCoins"));
		// Closing the dialog returns the store to the weapons state.
		s.Run("tap Close");
		Assert.Equal(StoreState.StoreWeapons, Store.storeState);
		Assert.False(s.Shown("Store.storeBuyBullets[0]"));
	}

	[Fact]
	public void J12_FreeCoinsOpenTheOfferWall() {
		GameScene s = Fresh.Store("MenuSniper.addCoinsTexture");
		// Run returns a log of the calls made. The free-coins button calls showTapjoy and does not
		// change the coins.
		Assert.Contains("U3dCallAndroid.showTapjoy()", s.Run("tap Store.freeGetCoinTexture"));
		Assert.Equal(12000, GameData.coinCount);
	}

	[Fact]
	public void J13_BackSavesTheSlidersAndReturnsToTheMenu() {
		GameScene s = Fresh.Store("MenuSniper.settingTexture");
		s.Run("slide SliderIntelligent 0.3");
		// Escape saves both sliders, including the untouched sensitivity at its value of 0.53, and
		// switches from the store to the menu page.
		s.Run("key Escape");
		Assert.Equal(31, PlayerPrefs.GetInt("terroristsIntelligent", 0));
		Assert.Equal(0.53f, PlayerPrefs.GetFloat("sensitivityValue", 0), 0.001f);
		Assert.Equal(GameState.GAMEMENU, GameData.gameState);
		Assert.True(s.Shown("MenuPage"));
		Assert.False(s.Shown("StorePage"));
	}

	[Fact]
	public void J13_BackIsIgnoredWhileHintsAreOn() {
		// While hints are on, the back control leaves the game in the store state.
		GameScene s = Fresh.Scene(hints: true);
		s.Run("tap Map1");
		s.Run("tap Store.backTexture");
		Assert.Equal(GameState.GAMESTORE, GameData.gameState);
	}

	[Fact]
	public void J14_PlayPlacesOneMapAndStartsTheMission() {
		GameScene s = Fresh.Store("Map1");
		// An extra map from index 0 is placed before Play is tapped. Afterwards only one
		// MAP-tagged object remains, a clone of maps[1], so the earlier map does not survive.
		Object.Instantiate(s.store.maps[0]);
		Player.bGameOver = true;
		s.Run("tap Play");
		GameObject[] maps = GameObject.FindGameObjectsWithTag("MAP");
		Assert.Equal("Store.maps[1](Clone)", Assert.Single(maps).name);
		Assert.Equal(GameState.Playing, GameData.gameState);
		Assert.True(s.Shown("HudPage"));
		Assert.False(s.Shown("StorePage") || s.Shown("Store.storeWeapons[0]"));
		// Play also resets the player's game-over flag.
		Assert.False(Player.bGameOver);
	}
}
