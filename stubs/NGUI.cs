// Stands in for the NGUI interface library: the widgets that the scripts in src/ and the start use,
// with only the members they call. Nothing is drawn; a label keeps its text and colour, a slider
// its value, and TweenScale does scale its object.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
	public Color color = Color.white;
}

public class UISlider : MonoBehaviour {
	public float sliderValue;
}

public class UIInput : MonoBehaviour {
	public UILabel label;
}

public class UITweener : MonoBehaviour {
	public enum Style {
		PingPong
	}

	public Style style;
}

// Scales its object from "from" to "to" and back, a second each way.
public class TweenScale : UITweener {
	public Vector3 from;
	public Vector3 to;
	float startTime = -1;

	void Update() {
		if (startTime < 0) {
			startTime = Time.time;
		}
		float factor = (Time.time - startTime) % 2f;
		factor = factor > 1f ? 2f - factor : factor;
		transform.localScale = from + (to - from) * factor;
	}
}
