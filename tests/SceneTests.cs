/*
 * Tests of camera turning and shaking, bomb blasts, GUI texture scaling, effect lifetimes and the
 * Messenger event table. GameScene commands such as drag, throw and slide drive the scene. Some
 * tests call Messenger and GameData directly once Fresh.Scene has reset the shared state.
 */
using System;
using UnityEngine;
using Xunit;

public class SceneTests {
	[Fact]
	public void J27_DragTurnsThePlayerOnlyInPlayAndLeftOfTheButtons() {
		GameScene s = Fresh.Scene();
		s.Run("drag 100 200 10 5");
		Transform player = GameSniper.playerController;
		Assert.Equal(0f, player.eulerAngles.y);

		s.Run("tap Map1");
		s.Run("tap Play");
		player.eulerAngles = new Vector3(0, 0, 30);
		s.Run("drag 100 200 10 5");
		float turn = 60 * 0.0167f * 0.53f;
		Assert.Equal(10 * turn, player.eulerAngles.y, 0.001f);
		Assert.Equal(360 - 5 * turn, player.eulerAngles.x, 0.001f);
		Assert.Equal(0f, player.eulerAngles.z);
		s.Run("drag 740 200 10 5");
		Assert.Equal(10 * turn, player.eulerAngles.y, 0.001f);
	}

	[Fact]
	public void J28_ShakeCameraShakesForThreeSeconds() {
		GameScene s = Fresh.Scene();
		Matrix4x4 still = Camera.mainCamera.projectionMatrix;
		s.Run("send ShakeCamera");
		s.Run("wait 2.5");
		Assert.NotEqual(still.m01, Camera.mainCamera.projectionMatrix.m01);
		s.Run("wait 1");
		Assert.Equal(still, Camera.mainCamera.projectionMatrix);
	}

	[Fact]
	public void J29_BombHitsWhatIsNearOnlyOnce() {
		GameScene s = Fresh.Scene();
		GameObject bomb = s.Throw(new Vector3(0, 0, 10));
		bomb.SendMessage("OnCollisionEnter", new Collision());
		Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), go => go.name == "BombBlast(Clone)");
		Assert.False(bomb);
		GameObject near = s.objects["Gangster1"];
		Assert.Null(near.GetComponent<NavMeshAgent>());
		Assert.Equal(10f, near.rigidbody.mass);
		Assert.Equal(new Vector3(4000, 4000, 0).ToString(), near.rigidbody.force.ToString());
		Assert.NotNull(s.objects["Gangster2"].rigidbody);
		Assert.Null(s.objects["Gangster3"].rigidbody);
		Assert.NotNull(s.objects["Gangster3"].GetComponent<NavMeshAgent>());

		string output = s.Run("throw 0 0 8");
		Assert.Contains("Medkit ApplyDamage", output);
		Assert.Contains("Gangster1 ApplyDamage(False)", output);
		Assert.DoesNotContain("Gangster3", output);
	}

	[Fact]
	public void J30_GuiTexturesAreScaledToTheScreenAndOnlyTheMenuShows() {
		GameScene s = Fresh.Scene(width: 1600, height: 1200);
		Rect play = s.store.play.pixelInset;
		Assert.Equal(new[] { 410f, -210f, 80f, 80f }, new[] { play.x, play.y, play.width, play.height });
		Rect knob = s.store.modeTexture.pixelInset;
		Assert.Equal(new[] { -590f, -230f, 32f, 100f }, new[] { knob.x, knob.y, knob.width, knob.height });
		Assert.True(s.Shown("MenuPage"));
		Assert.False(s.Shown("StorePage") || s.Shown("HudPage") || s.Shown("Msg.msgObjs[0]"));
	}

	[Fact]
	public void J31_EffectRemovesItselfAfterItsDuration() {
		GameScene s = Fresh.Scene();
		GameObject effect = (GameObject)UnityEngine.Object.Instantiate(s.blast);
		s.Run("wait 0.9");
		Assert.True(effect);
		s.Run("wait 0.2");
		Assert.False(effect);
	}

	[Fact]
	public void J32_SkyboxChangesOnceOnTheFirstFrame() {
		Fresh.Scene();
		int heard = 0;
		Messenger.AddListener("changeSkybox", () => heard++);
		GameScene s = new GameScene();
		s.Run("wait 1");
		Assert.Equal(1, heard);
	}

	[Fact]
	public void J33_ListenersHearTheirBroadcastAndNamesAreDroppedWhenEmpty() {
		Fresh.Scene();
		string heard = "";
		Callback<string, int> listener = (text, n) => heard += text + n;
		Messenger<string, int>.AddListener("note", listener);
		Messenger<string, int>.Broadcast("note", "a", 1);
		Messenger<string, int>.RemoveListener("note", listener);
		Messenger<string, int>.Broadcast("note", "b", 2);
		Assert.Equal("a1", heard);
		Assert.False(MessengerInternal.eventTable.ContainsKey("note"));
		Messenger<float>.AddListener("note", f => heard += f);
	}

	[Fact]
	public void J33_SignaturesAndRequiredListenersAreEnforced() {
		Fresh.Scene();
		Messenger<int>.AddListener("count", n => { });
		Assert.Throws<MessengerInternal.ListenerException>(() => Messenger.AddListener("count", () => { }));
		Assert.Throws<MessengerInternal.ListenerException>(() => Messenger<string>.RemoveListener("count", t => { }));
		Assert.Throws<MessengerInternal.ListenerException>(() => Messenger.RemoveListener("unknown", () => { }));
		Assert.Throws<MessengerInternal.BroadcastException>(() => Messenger<float>.Broadcast("count", 1f));
		Assert.Throws<MessengerInternal.BroadcastException>(() => Messenger.Broadcast("count"));
		Assert.Throws<MessengerInternal.BroadcastException>(() => Messenger.Broadcast("unknown", MessengerMode.REQUIRE_LISTENER));
		Messenger.Broadcast("unknown");
	}

	[Fact]
	public void ClickBuyPaysOrSaysTheCoinsAreShort() {
		GameScene s = Fresh.Scene();
		Assert.Equal(5, GameData.ClickBuy(5, 100));
		Assert.Equal(11500, PlayerPrefs.GetInt("coinCount", 0));
		Assert.Equal("Bought for 500 coins.", s.Text("Msg.msgLabel"));
		Assert.Equal(0, GameData.ClickBuy(1, 11501));
		Assert.Equal(11500, GameData.coinCount);
		Assert.Equal(GameData.noCoins, s.Text("Msg.msgLabel"));
	}
}
