/*
 * Turns finger gestures into rotation of GameSniper.playerController and ignores touches right of
 * a button edge scaled from x 730 on an 800-wide layout. The first finger to start moving is
 * tracked by index until it ends, and drag gestures rotate directly by their delta. Roll is zeroed
 * after every rotation and again when the tracked finger lifts.
 */
using UnityEngine;

public class FingerEvent : MonoBehaviour {
	private Vector2 beginFingerPos;
	private int beginFingerIndex = -1;

	public static float xRotateValue = 0;
	public static float yRotateValue = 0;
	private Quaternion lowerBodyDeltaRotation;

	private Quaternion lowerBodyDeltaRotation2;
	private Vector3 rotateVec3;

	private bool bFingerMoveEnable = true;

	float xTurnScale = 0f;
	float xScreenScale = 0f;

	float xButtonsEdge = 730;
	// Use this for initialization
	void Start () {
		xScreenScale = xTurnScale = 800f / Screen.width;
		xButtonsEdge *= Screen.width / 800f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void FingerMoveEnable() {
		bFingerMoveEnable = true;
	}

	public void FingerMoveDisable() {
		bFingerMoveEnable = false;
	}

	private void OnEnable() {
		Debug.Log( "Registering finger gesture events from C# script" );
	}

	private void OnDisable() {
	}

	void FingerGestures_OnFingerMoveBegin(int fingerIndex, Vector2 fingerPos)
	{
		if (beginFingerIndex == -1) {
			// A first touch past the edge blocks move-rotation and leaves beginFingerIndex at -1,
			// so the end handler sees no tracked finger and turns it back on.
			if (fingerPos.x > xButtonsEdge) {
				bFingerMoveEnable = false;
				return;
			}

			beginFingerPos = fingerPos;
			beginFingerIndex = fingerIndex;
		}
	}

	void PlayerControllerRotate(Vector2 fingerPos) {
		if (GameData.bDesc) {
			GameData.DoDesc ("Slide");
		}

		// The turn rate grows with field of view and sensitivity: at width 800, fov 60 and
		// sensitivity 1, xTurnScale is 60*0.0167, about 1 degree per pixel.
		xTurnScale = xScreenScale * Camera.mainCamera.fov * 0.0167f * GameData.sensitivityValue;
		
		float xRotateVal = -fingerPos.y * xTurnScale;
		float yRotateVal = fingerPos.x * xTurnScale;
		
		GameSniper.playerController.Rotate(xRotateVal, yRotateVal, 0);
		
		Transform pcTrans = GameSniper.playerController.transform;
		rotateVec3 = pcTrans.eulerAngles;
		rotateVec3.z = 0;
		pcTrans.eulerAngles = rotateVec3;
		
		beginFingerPos = fingerPos;
	}

	void FingerGestures_OnFingerDrag(DragGesture gesture) {
		if (!GameSniper.playerController || GameData.gameState != GameState.Playing) {
			return;
		}
		
		if (gesture.Position.x > xButtonsEdge) {
			return;
		}

		PlayerControllerRotate (gesture.DeltaMove);
	}

	void FingerGestures_OnFingerMove(int fingerIndex, Vector2 fingerPos)
	{
		if (!GameSniper.playerController || GameData.gameState != GameState.Playing) {
			return;
		}
		
		if (beginFingerIndex == fingerIndex && bFingerMoveEnable == true) {
			PlayerControllerRotate(fingerPos);
		}
	}

	void FingerGestures_OnFingerMoveEnd(int fingerIndex, Vector2 fingerPos) {
		if (beginFingerIndex == fingerIndex) {
			beginFingerIndex = -1;
		}

		if (!GameSniper.playerController) {
			return;
		}
		
		// Roll is cleared and move-rotation re-enabled only once no finger is being tracked.
		if (beginFingerIndex == -1) {
			Transform pcTrans = GameSniper.playerController.transform;
			rotateVec3 = pcTrans.eulerAngles;
			rotateVec3.z = 0;
			pcTrans.eulerAngles = rotateVec3;
			bFingerMoveEnable = true;
		}
	}
}
