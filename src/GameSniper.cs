using UnityEngine;

/// <summary>
/// Sits on the player controller. Starts each mission afresh and takes the weapon that the HUD or
/// the store switches to.
/// </summary>
public class GameSniper : MonoBehaviour {
	public static Transform playerController;

	void Awake () {
		playerController = transform;
	}

	// Use this for initialization
	void Start () {
		Messenger.AddListener ("startGame", startGame);
		Messenger<int>.AddListener ("switchWeapon", switchWeapon);
	}

	public void startGame() {
		Player.bGameOver = false;
		Player.lifeValue = 100;
	}

	public void switchWeapon(int gunIndex) {
		GameData.curSelectedGun = gunIndex;
	}
}
