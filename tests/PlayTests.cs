/*
 * Tests of the in-play HUD buttons, starting from Fresh.Playing, that is Map1 then Play on a new
 * profile. They check how each button changes GameData and Player fields, saved PlayerPrefs, HUD
 * labels and visibility, and the main camera field of view.
 */
using UnityEngine;
using Xunit;

public class PlayTests {
	[Fact]
	public void J15_HudShowsTheMissionAndTheLevelOnlyInLevelMode() {
		GameScene s = Fresh.Playing();
		Assert.Equal(new[] { "5/10", "3", "12000", "100/100", "1" }, new[] { s.Text("Play.gunClip"), s.Text("Play.medicalCount"), s.Text("Play.coinsCount"), s.Text("Play.bloodV"), s.Text("Play.level") });
		Assert.Equal(1f, s.play.bloodValue.sliderValue);

		GameData.curMode = GameMode.Custom;
		s.play.updatePlayData();
		Assert.False(s.Shown("Play.level") || s.Shown("Play.levelTexture"));
	}

	[Fact]
	public void J16_MedkitHealsBelowFullLifeAndIsBoughtWhenNoneIsLeft() {
		GameScene s = Fresh.Playing();
		s.Run("tap Medical");
		Assert.Equal(3, GameData.medicalCount);
		s.Run("set Player.lifeValue 90");
		s.Run("tap Medical");
		Assert.Equal(100, Player.lifeValue);
		Assert.Equal(2, PlayerPrefs.GetInt("medicalCount", 0));
		Assert.Equal("100/100", s.Text("Play.bloodV"));

		GameData.medicalCount = 0;
		s.Run("tap Medical");
		Assert.Equal(new[] { 5, 11500 }, new[] { GameData.medicalCount, GameData.coinCount });
		Assert.Equal("5", s.Text("Play.medicalCount"));
	}

	[Fact]
	public void J17_HideTogglesTheIconsAndTellsThePlayer() {
		GameScene s = Fresh.Playing();
		Assert.Contains("_Player DoHide", s.Run("tap HideNo"));
		Assert.True(Player.bHide && s.Shown("Hide"));
		Assert.False(s.Shown("HideNo"));
		Assert.Contains("_Player DoNoHide", s.Run("tap Hide"));
		Assert.False(Player.bHide);
	}

	[Fact]
	public void J18_SwitchCyclesSniperGrenadeSmokeCan() {
		GameScene s = Fresh.Playing();
		GameData.curSelectedAwp = 3;
		s.Run("tap Switch");
		Assert.Equal(6, GameData.curSelectedGun);
		Assert.True(s.Shown("Play.gunsTexture[6]"));
		Assert.Equal("1/3", s.Text("Play.gunClip"));
		s.Run("tap Switch");
		Assert.Equal(7, GameData.curSelectedGun);
		s.Run("tap Switch");
		Assert.Equal(3, GameData.curSelectedGun);
		Assert.False(s.Shown("Play.gunsTexture[7]"));
	}

	[Fact]
	public void J19_BuyBulletsAddsClipsToTheCurrentGun() {
		GameScene s = Fresh.Playing();
		s.Run("tap Bullet");
		Assert.Equal(new[] { 15, 11950 }, new[] { GameData.gunsBulletsClip[0], GameData.coinCount });
		Assert.Equal("5/15", s.Text("Play.gunClip"));
	}

	[Fact]
	public void J20_BombButtonTakesTheSmokeCan() {
		GameScene s = Fresh.Playing();
		s.Run("tap Play.bomb");
		Assert.Equal((int)WeaponModels.Smokecan, GameData.curSelectedGun);
	}

	[Fact]
	public void J21_BackClearsEnemiesSavesBulletsAndReturnsToTheMenu() {
		GameScene s = Fresh.Playing();
		GameData.gunBullets[0] = 2;
		string output = s.Run("key Escape");
		Assert.Contains("U3dCallAndroid.showAllAds()", output);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Gangsters"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("GangstersDeath"));
		Assert.Equal(2, PlayerPrefs.GetInt("gunBullets0", 0));
		Assert.Equal(GameState.GAMEMENU, GameData.gameState);
		Assert.True(s.Shown("MenuPage") && !s.Shown("HudPage"));
	}

	[Fact]
	public void J22_ScopeZoomReplacesSwitchAndBackAndSetsTheFov() {
		GameScene s = Fresh.Playing();
		s.Run("set Player.bSight true");
		Assert.True(s.Shown("changeslight"));
		Assert.False(s.Shown("Switch") || s.Shown("Play.backTexture"));
		s.Run("slide changeslight 0.97");
		Assert.Equal(60f, Camera.mainCamera.fov);
		s.Run("slide changeslight 0.5");
		Assert.Equal(38.5f, GameData.fov, 0.001f);
		Assert.Equal(38.5f, Camera.mainCamera.fov, 0.001f);
		s.Run("set Player.bSight false");
		Assert.True(s.Shown("Switch") && s.Shown("Play.backTexture"));
		Assert.False(s.Shown("changeslight"));
	}
}
