/*
 * Rescales every GUI-tagged GUITexture from an 800x480 layout to the current screen once, in
 * Awake, and publishes the scale factors as statics. Awake first activates guiObjects so the tag
 * search, which only finds active objects, can reach them, then deactivates them and reactivates
 * guiObjectsFirstShow.
 */
using UnityEngine;

public class AdjustGui : MonoBehaviour {
	public static float xScale;
	public static float yScale;

	public GameObject[] guiObjects;
	public GameObject[] guiObjectsFirstShow;

	void showAllGuis() {
		foreach(GameObject go in guiObjects)
		{
			go.SetActiveRecursively(true);	
		}
	}
	
	void hideAllGuis() {
		foreach(GameObject go in guiObjects)
		{
			go.SetActiveRecursively(false);	
		}

		foreach (GameObject go in guiObjectsFirstShow) {
			go.SetActiveRecursively(true);	
		}
	}

	// Use this for initialization
	void Awake () {
		showAllGuis();
		
		xScale = Screen.width / 800f;
		yScale = Screen.height / 480f;
		
		GameObject[] guis = GameObject.FindGameObjectsWithTag("GUI");
		foreach(GameObject gui in guis)
		{	
			GUITexture guiTexture = gui.GetComponent<GUITexture>();
			if(guiTexture)
			{
				AdjustGuiTexture(guiTexture);
			}
		}
		
		hideAllGuis();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void AdjustGuiTexture(GUITexture guiTexture)
	{
		Rect righted = guiTexture.pixelInset;
        righted.y = (240 - righted.y - righted.height) * yScale;
		// Square insets scale height by xScale so they stay square. On a 1600x960 screen with y
		// 100 and height 40 (not square): y becomes (240-100-40)*2 = 200, height 80, then final y
		// = 480-200-80 = 200.
		if (righted.width == righted.height) {
			righted.height *= xScale;
		} else {
			righted.height *= yScale;
		}

		righted.x *= xScale;
		righted.width  *= xScale;

		
		righted.y = Screen.height*0.5f - righted.y-righted.height;
        guiTexture.pixelInset = righted;
	}
}
