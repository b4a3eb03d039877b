using UnityEngine;

public class DestroyEffect : MonoBehaviour {
	private float startTime;
	public float duration;

	// Use this for initialization
	void Start () {
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		// duration is in seconds from Start; zero removes the object on the first Update.
		if (Time.time - startTime > duration) {
			Destroy(gameObject);
		}
	}
}
