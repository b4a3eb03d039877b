/*
 * Drives three short-lived HUD elements from Messenger events: an enemy health slider, a kill
 * message that drifts upward and a wave banner that slides sideways while flashing green and red.
 * The slider and the message each have a scoped variant (the S fields), chosen by Player.bSight.
 * Update hides each element after its timeout of 2, 1.5 or 5 seconds, and hides all of them at
 * once whenever the game leaves the Playing state.
 */
using UnityEngine;

public class EnemyBlood : MonoBehaviour {
	public UISlider enemyBlood;
	public UISlider enemyBloodS;
	public UILabel enemyMsg;
	public UILabel enemyMsgS;

	float showBloodSTime = 0;
	bool bShowBlood = false;
	float showMsgSTime = 0;
	bool bShowMsg = false;

	public UILabel wave;
	bool bShowWave = false;
	float showWaveSTime = 0;

	Vector3 moveVec3;
	Vector3 moveWave;

	Vector3 preMsgPos;
	Vector3 preMsgSPos;
	Vector3 preWavePos;
	
	// Use this for initialization
	void Start () {
		Messenger<float>.AddListener ("showEnemyBlood", showEnemyBlood);
		Messenger<string>.AddListener ("showKillEnemyMsg", showKillEnemyMsg);
		Messenger<string>.AddListener ("showWave", showWave);

		// Speeds are per second and scaled from an 800x480 layout: on a 960-pixel-tall screen the
		// message rises 200 pixels a second.
		moveVec3.x = moveVec3.z = 0;
		moveVec3.y = 100 * Screen.height / 480f;

		moveWave.y = moveWave.z = 0;
		moveWave.x = 480 * Screen.width / 800f;

		// Start positions are saved so each new message or banner restarts from the same spot
		// after drifting.
		preMsgPos = enemyMsg.gameObject.transform.position;
		preMsgSPos = enemyMsgS.gameObject.transform.position;
		preWavePos = wave.gameObject.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		// Outside Playing, whatever is shown is hidden and its flag cleared, so no timeout or
		// movement runs.
		if (GameData.gameState != GameState.Playing) {
			if (bShowBlood) {
				enemyBlood.gameObject.SetActiveRecursively(false);
				enemyBloodS.gameObject.SetActiveRecursively(false);
				bShowBlood = false;
			}
			
			if (bShowMsg) {
				enemyMsg.gameObject.SetActiveRecursively(false);
				enemyMsgS.gameObject.SetActiveRecursively(false);
				bShowMsg = false;
			}

			if (bShowWave) {
				wave.gameObject.SetActiveRecursively(false);
				bShowWave = false;
			}
			return;		
		}

		if (bShowBlood) {
			if (Time.time - showBloodSTime > 2f) {
				enemyBlood.gameObject.SetActiveRecursively(false);
				enemyBloodS.gameObject.SetActiveRecursively(false);
				bShowBlood = false;
			}
		}
		
		if (bShowMsg) {
			if (Time.time - showMsgSTime > 1.5f) {
				enemyMsg.gameObject.SetActiveRecursively(false);
				enemyMsgS.gameObject.SetActiveRecursively(false);
				bShowMsg = false;
			} else {
				if (enemyMsg.gameObject.active) {
					enemyMsg.gameObject.transform.Translate (moveVec3 * Time.deltaTime);
				}
				if (enemyMsgS.gameObject.active) {
					enemyMsgS.gameObject.transform.Translate (moveVec3 * Time.deltaTime);
				}
			}
		}

		if (bShowWave) {
			if (Time.time - showWaveSTime > 5) {
				wave.gameObject.SetActiveRecursively(false);
				bShowWave = false;
			} else {
				// Over its 5 seconds the banner travels five times moveWave.x, for example 2400
				// pixels on an 800-wide screen.
				wave.gameObject.transform.Translate(moveWave * Time.deltaTime);
			}
		}
	}
	
	public void showEnemyBlood(float val)
	{
		// A zero value hides both sliders but leaves bShowBlood and its timer as they are, so a
		// pending timeout still runs and hides them again.
		if (val == 0) {
			enemyBlood.gameObject.SetActiveRecursively(false);
			enemyBloodS.gameObject.SetActiveRecursively(false);
			return;
		}

		if (Player.bSight) {
			enemyBloodS.gameObject.SetActiveRecursively(true);
			enemyBloodS.sliderValue = val;
			enemyBlood.gameObject.SetActiveRecursively(false);
		} else {
			enemyBloodS.gameObject.SetActiveRecursively(false);
			enemyBlood.gameObject.SetActiveRecursively(true);
			enemyBlood.sliderValue = val;
		}

		showBloodSTime = Time.time;
		bShowBlood = true;
	}

	public void showKillEnemyMsg(string msg)
	{
		if (Player.bSight) {
			enemyMsgS.gameObject.SetActiveRecursively(true);
			enemyMsgS.gameObject.transform.position = preMsgSPos;
			enemyMsgS.text = msg;
			enemyMsg.gameObject.SetActiveRecursively(false);
		} else {
			enemyMsgS.gameObject.SetActiveRecursively(false);
			enemyMsg.gameObject.SetActiveRecursively(true);
			enemyMsg.gameObject.transform.position = preMsgPos;
			enemyMsg.text = msg;
		}
		
		showMsgSTime = Time.time;
		bShowMsg = true;
	}

	/// <summary>
	/// The colour toggles every 0.3 s while bShowWave stays true, with each call scheduling the
	/// next. Once Update clears the flag, the next tick hides the banner and the chain ends. Any
	/// colour other than green becomes green first.
	/// </summary>
	public void changeColor() {
		if (wave.color == Color.green) {
			wave.color = Color.red;
		} else {
			wave.color = Color.green;
		}

		if (bShowWave) {
			Invoke("changeColor", 0.3f);
		} else {
			wave.gameObject.SetActiveRecursively(false);
		}
	}

	public void showWave(string str)
	{
		wave.text = str;
		wave.gameObject.transform.position = preWavePos;
		bShowWave = true;
		showWaveSTime = Time.time;
		wave.gameObject.SetActiveRecursively(true);
		// A running flash is cancelled first, so only one Invoke chain drives the colour.
		CancelInvoke ("changeColor");
		Invoke ("changeColor", 0.3f);
	}
}
