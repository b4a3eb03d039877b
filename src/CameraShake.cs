/*
 * Wobbles the camera for three seconds when a ShakeCamera message arrives. The listener only sets
 * a flag, Update starts the Shake coroutine, and each frame Shake adds sine offsets to two
 * off-diagonal entries of the saved projection before resetting it at the end.
 */
using UnityEngine;
using System.Collections;

public class CameraShake : MonoBehaviour {
	private Matrix4x4 originalProjection;
	private bool bShake = false;

	// Use this for initialization
	void Start () {
		originalProjection = camera.projectionMatrix;

		Messenger.AddListener ("ShakeCamera", ShakeCamera);
	}
	
	// Update is called once per frame
	void Update () {
		if (bShake) {
			StartCoroutine(Shake());
			bShake = false;
			Debug.Log ("TTTT");
		}
	}

	public void ShakeCamera() {
		bShake = true;
	}

	public IEnumerator Shake () {
		float gap = 3.0f;
		float timer = Time.time;
		while (Time.time - timer <= gap) {
			Matrix4x4 mat = originalProjection;
			mat.m01 += Mathf.Sin(Time.time * 120) * 0.04f;   
			mat.m10 += Mathf.Sin(Time.time * 150) * 0.04f;

			camera.projectionMatrix = mat;

			yield return 0;   
		}
		camera.ResetProjectionMatrix();
	}
}
