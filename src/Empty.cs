using UnityEngine;

public class Empty : MonoBehaviour {
	private bool bDraw = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Broadcasts once, on the first Update, so listeners registered in Start have already
		// subscribed.
		if (bDraw) {
			Messenger.Broadcast("changeSkybox");
			bDraw = false;
		}
	}
}
