// Stands in for the enemies', medkits' and player's own scripts, which this code does not have: it
// only reports the messages that reach them.
using UnityEngine;

public class Receiver : MonoBehaviour {
	void ApplyDamage() {
		Debug.Log(name + " ApplyDamage");
	}

	void ApplyDamage(bool value) {
		Debug.Log(name + " ApplyDamage(" + value + ")");
	}

	void DoHide() {
		Debug.Log(name + " DoHide");
	}

	void DoNoHide() {
		Debug.Log(name + " DoNoHide");
	}
}
