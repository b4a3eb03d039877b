/*
 * Tests of the popups and overlays: the PopMsg and showMsg messages, the enemy health bars, the
 * kill and wave banners, and the Desc hints. These are raised with send commands or direct
 * Messenger broadcasts. Timing is checked by advancing the clock with wait and reading state at
 * each step.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MessageTests {
	[Fact]
	public void J23_PopMsgEndsPlayAndOkRestartsTheGame() {
		GameScene s = Fresh.Playing();
		GameData.gunBullets[0] = 2;
		Assert.DoesNotContain("showAllAds", s.Run("send PopMsg You died 1"));
		Assert.True(Player.bGameOver && s.Shown("Msg.msgObjs[0]"));
		Assert.Equal("You died", s.Text("Msg.msgLabel"));
		Assert.Equal(2, PlayerPrefs.GetInt("gunBullets0", 0));
		Assert.Contains("U3dCallAndroid.showAllAds()", s.Run("wait 1.5"));

		Player.lifeValue = 10;
		s.play.updatePlayData();
		s.Run("tap Msg.okTexture");
		Assert.False(Player.bGameOver || s.Shown("Msg.msgObjs[0]"));
		Assert.Equal("100/100", s.Text("Play.bloodV"));
	}

	[Theory]
	[InlineData(2, GameState.GAMEMENU)]
	[InlineData(3, GameState.Playing)]
	public void J23_OkWithCodeTwoGoesToTheMenuAndOthersOnlyClose(int code, GameState after) {
		GameScene s = Fresh.Playing();
		s.Run("send PopMsg Over " + code);
		s.Run("tap Msg.okTexture");
		Assert.Equal(after, GameData.gameState);
		Assert.False(s.Shown("Msg.msgObjs[0]"));
		Assert.True(Player.bGameOver);
	}

	[Fact]
	public void J24_ShowMsgLeavesPlayRunning() {
		GameScene s = Fresh.Playing();
		GameData.gunBullets[0] = 2;
		Messenger<string>.Broadcast("showMsg", "Hello");
		Assert.DoesNotContain("showAllAds", s.Run("wait 2"));
		Assert.Equal("Hello", s.Text("Msg.msgLabel"));
		Assert.False(Player.bGameOver);
		Assert.Equal(5, PlayerPrefs.GetInt("gunBullets0", 5));
		s.Run("tap Msg.okTexture");
		Assert.False(s.Shown("Msg.msgObjs[0]"));
		Assert.Equal(GameState.Playing, GameData.gameState);
	}

	[Fact]
	public void J25_EnemyBarsFollowTheScopeAndHide() {
		GameScene s = Fresh.Playing();
		s.Run("send showEnemyBlood 0.5");
		Assert.True(s.Shown("EnemyBlood.enemyBlood") && !s.Shown("EnemyBlood.enemyBloodS"));
		s.Run("set Player.bSight true");
		s.Run("send showEnemyBlood 0.4");
		Assert.True(s.Shown("EnemyBlood.enemyBloodS") && !s.Shown("EnemyBlood.enemyBlood"));
		Assert.Equal(0.4f, s.enemyBlood.enemyBloodS.sliderValue);
		s.Run("wait 2");
		Assert.False(s.Shown("EnemyBlood.enemyBloodS"));
		s.Run("send showEnemyBlood 0.3");
		s.Run("send showEnemyBlood 0");
		Assert.False(s.Shown("EnemyBlood.enemyBloodS"));
	}

	[Fact]
	public void J25_KillMessageRisesAndWaveFlashesThenBothGo() {
		GameScene s = Fresh.Playing();
		s.Run("send showKillEnemyMsg Headshot");
		s.Run("send showWave Wave 2");
		Assert.Equal("Headshot", s.Text("EnemyBlood.enemyMsg"));
		Assert.True(s.enemyBlood.enemyMsg.transform.position.y > 0);
		Assert.True(s.enemyBlood.wave.transform.position.x > 0);
		s.Run("wait 0.2");
		Assert.Equal(Color.green, s.enemyBlood.wave.color);
		s.Run("wait 0.3");
		Assert.Equal(Color.red, s.enemyBlood.wave.color);
		s.Run("wait 1");
		Assert.False(s.Shown("EnemyBlood.enemyMsg"));
		Assert.True(s.Shown("EnemyBlood.wave"));
		s.Run("wait 4");
		Assert.False(s.Shown("EnemyBlood.wave"));
	}

	[Fact]
	public void J25_BannersHideOutsidePlay() {
		GameScene s = Fresh.Playing();
		s.Run("send showWave Wave 1");
		s.Run("send showEnemyBlood 0.5");
		s.Run("key Escape");
		Assert.False(s.Shown("EnemyBlood.wave") || s.Shown("EnemyBlood.enemyBlood"));
	}

	[Fact]
	public void J26_ShowDescShowsOneHintPulsing() {
		GameScene s = Fresh.Scene();
		s.Run("send showDesc 3");
		Assert.Equal(new[] { "Desc.descObjs[3]" }, s.objects.Values.Where(go => go.active && go.name.StartsWith("Desc.")).Select(go => go.name));
		s.Run("wait 1");
		Assert.Equal(1.1f, s.desc.descObjs[3].transform.localScale.x, 0.01f);
		s.Run("wait 1");
		Assert.Equal(1f, s.desc.descObjs[3].transform.localScale.x, 0.01f);
		s.Run("send showDesc -1");
		Assert.False(s.Shown("Desc.descObjs[3]"));
	}

	[Fact]
	public void J26_HintsAdvanceOnlyOnTheirStepAndTurnOffAfterTheLast() {
		GameScene s = Fresh.Scene(hints: true);
		Assert.True(s.Shown("Desc.descObjs[0]"));
		s.Run("tap MenuSniper.switchWeaponsTexture");
		Assert.Equal(0, Desc.showIndex);
		s.Run("tap BuyGunBtn");
		Assert.Equal(0, Desc.showIndex);
		s.Run("tap Store.backTexture");
		Assert.Equal(GameState.GAMESTORE, GameData.gameState);

		s.Run("send showDesc 23");
		s.Run("tap Play");
		s.Run("tap Switch");
		Assert.True(s.Shown("Desc.descObjs[24]"));
		s.Run("tap Bullet");
		Assert.Equal(-1, Desc.showIndex);
		Assert.False(GameData.bDesc || s.Shown("Desc.descObjs[24]"));
		Assert.Equal(0, PlayerPrefs.GetInt("bDesc", 1));
	}
}
