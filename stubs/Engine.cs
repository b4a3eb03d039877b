// Stands in for the Unity engine's player loop (namespace UnityEngine): the scene's objects and the
// frame that the engine runs over them, as much as the scripts in src/ rely on. The start and the
// tests drive it frame by frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	// The engine's frame loop over the scene: every object made is in it until it is destroyed.
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		internal static int frameCount;

		public static void Reset() {
			objects.Clear();
			frameCount = 0;
			Time.time = Time.deltaTime = 0;
			Input.Clear();
		}

		// Awake, then Start, once for each behaviour on an active object, then Update; time moves
		// on; due Invokes and coroutines run; the frame's input is cleared.
		public static void Frame(float deltaTime) {
			frameCount++;
			Time.deltaTime = deltaTime;
			foreach (MonoBehaviour b in Behaviours()) {
				if (!b.awoken && b && b.gameObject.active) {
					b.awoken = true;
					b.Call("Awake", new object[0]);
					b.Call("OnEnable", new object[0]);
				}
			}
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.awoken && !b.started && b && b.gameObject.active) {
					b.started = true;
					b.Call("Start", new object[0]);
				}
			}
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.started && b && b.gameObject.active) {
					b.Call("Update", new object[0]);
				}
			}
			Time.time += deltaTime;
			foreach (MonoBehaviour b in Behaviours()) {
				if (b) {
					b.RunDue();
				}
			}
			Input.Clear();
		}

		static List<MonoBehaviour> Behaviours() {
			return objects.ToArray().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
		}
	}
}
