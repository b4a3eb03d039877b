using UnityEngine;

public class Desc : MonoBehaviour {
	public GameObject[] descObjs;

	/// <summary>
	/// Names are looked up by position, so entries must not be reordered; some names repeat on
	/// purpose for several steps.
	/// </summary>
	public static string[] btnnames = { "Map1", "BuyGunBtn", "BuyBulletBtn", "BuyBtn", "Close", "TabMedical", "TabSetting", "Reduce",  "SliderIntelligent", "SliderSensitivity",
	 	                                "SelectModeBg", "Play", "Slide", "FireButton", "Reload", "SwitchShoot", "changeslight", "SwitchShoot", "Medical",  "HideNo",
		                                "Hide", "Switch", "Switch", "Switch", "Bullet"
	};

	public static int showIndex = 0;

	// Use this for initialization
	void Start () {
		Messenger<int>.AddListener ("showDesc", showDesc);

		// With hints on the tutorial starts at step 0; -1 hides every hint.
		if (GameData.bDesc) {
			showDesc(0);
		} else {
			showDesc(-1);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Hides all hints and then shows one; index must be below descObjs.Length or -1.
	/// </summary>
	public void showDesc(int index) {
		showIndex = index;
		for (int i = 0; i < descObjs.Length; ++i) {
			descObjs[i].SetActiveRecursively(false);
		}
		
		if (index >= 0) {
			descObjs[index].SetActiveRecursively(true);

			Vector3 scale = descObjs[index].transform.localScale;
			
			// The hint keeps its first TweenScale and base scale, so showing it again does not
			// stack tweens or grow from a scale read mid-pulse.
			TweenScale ts = descObjs [index].GetComponent<TweenScale> ();
			if (ts == null) {
				ts = descObjs [index].AddComponent<TweenScale> ();
			} else {
				scale = ts.from;
			}
			ts.style = UITweener.Style.PingPong;
			ts.from = scale;
			ts.to = scale * 1.1f;
		}

	}
}
