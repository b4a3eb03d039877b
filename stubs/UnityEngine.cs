// Stands in for the Unity engine's scene objects and components (namespace UnityEngine): only the
// members that the scripts in src/ and the start call, written from those calls. Nothing is drawn
// and there is no physics; Engine.cs runs the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		string objectName;
		internal bool destroyed;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		// A destroyed object tests false, as in the engine.
		public static implicit operator bool(Object o) {
			return o != null && !o.destroyed;
		}

		public static void Destroy(Object o) {
			if (o != null) {
				o.Remove();
			}
		}

		public static void DestroyObject(Object o) {
			Destroy(o);
		}

		public static Object Instantiate(Object original) {
			return ((GameObject)original).Clone();
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = ((GameObject)original).Clone();
			copy.transform.position = position;
			copy.transform.eulerAngles = Vector3.zero;
			return copy;
		}

		internal virtual void Remove() {
			destroyed = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool active = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject {
			get { return this; }
		}

		public Rigidbody rigidbody {
			get { return GetComponent<Rigidbody>(); }
		}

		public void SetActiveRecursively(bool state) {
			active = state;
			foreach (Transform child in transform.children) {
				child.gameObject.SetActiveRecursively(state);
			}
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components) {
				if (c is T) {
					return (T)c;
				}
			}
			return null;
		}

		public Component GetComponent(string type) {
			return components.Find(c => c.GetType().Name == type);
		}

		public T AddComponent<T>() where T : Component, new() {
			return (T)Attach(new T());
		}

		// The class is looked up by name among the engine's and the game's classes.
		public Component AddComponent(string type) {
			foreach (Type t in typeof(Component).Assembly.GetTypes()) {
				if (t.Name == type && t.IsSubclassOf(typeof(Component))) {
					return Attach((Component)Activator.CreateInstance(t));
				}
			}
			return null;
		}

		public void SendMessage(string methodName) {
			SendMessage(methodName, new object[0]);
		}

		public void SendMessage(string methodName, object value) {
			SendMessage(methodName, new object[] { value });
		}

		// To this object and all its children.
		public void BroadcastMessage(string methodName) {
			Deliver(methodName, new object[0]);
			foreach (Transform child in transform.children.ToArray()) {
				child.gameObject.BroadcastMessage(methodName);
			}
		}

		public static GameObject Find(string name) {
			return Engine.objects.Find(go => go.active && go.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.objects.FindAll(go => go.active && go.tag == tag).ToArray();
		}

		void SendMessage(string methodName, object[] args) {
			if (!Deliver(methodName, args)) {
				Debug.Log("SendMessage " + methodName + " has no receiver!");
			}
		}

		bool Deliver(string methodName, object[] args) {
			bool received = false;
			foreach (Component c in components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.Call(methodName, args)) {
					received = true;
				}
			}
			return received;
		}

		Component Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		// An active copy with the same tag and copies of the components; the children are not copied.
		internal GameObject Clone() {
			GameObject copy = new GameObject(name + "(Clone)");
			copy.tag = tag;
			copy.transform.position = transform.position;
			copy.transform.localScale = transform.localScale;
			copy.transform.eulerAngles = transform.eulerAngles;
			foreach (Component c in components) {
				if (!(c is Transform)) {
					copy.Attach(c.Copy());
				}
			}
			return copy;
		}

		internal override void Remove() {
			base.Remove();
			Engine.objects.Remove(this);
			foreach (Transform child in transform.children.ToArray()) {
				child.gameObject.Remove();
			}
			transform.parent = null;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform {
			get { return gameObject.transform; }
		}

		public Camera camera {
			get { return gameObject.GetComponent<Camera>(); }
		}

		public Rigidbody rigidbody {
			get { return gameObject.rigidbody; }
		}

		internal virtual Component Copy() {
			return (Component)MemberwiseClone();
		}

		internal override void Remove() {
			base.Remove();
			gameObject.components.Remove(this);
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken;
		internal bool started;
		List<KeyValuePair<float, string>> invokes = new List<KeyValuePair<float, string>>();
		List<KeyValuePair<int, IEnumerator>> coroutines = new List<KeyValuePair<int, IEnumerator>>();

		public void Invoke(string methodName, float time) {
			invokes.Add(new KeyValuePair<float, string>(Time.time + time, methodName));
		}

		public void CancelInvoke(string methodName) {
			invokes.RemoveAll(i => i.Value == methodName);
		}

		// Runs to the first yield now, then one step a frame from the next frame on.
		public void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext()) {
				coroutines.Add(new KeyValuePair<int, IEnumerator>(Engine.frameCount, routine));
			}
		}

		internal void RunDue() {
			foreach (KeyValuePair<float, string> due in invokes.FindAll(i => i.Key <= Time.time)) {
				invokes.Remove(due);
				Call(due.Value, new object[0]);
			}
			foreach (KeyValuePair<int, IEnumerator> c in coroutines.ToArray()) {
				if (c.Key != Engine.frameCount && !c.Value.MoveNext()) {
					coroutines.Remove(c);
				}
			}
		}

		// Calls a method by name, as the engine calls Start, Update and messages; an exception is
		// logged and the frame goes on.
		internal bool Call(string methodName, object[] args) {
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			MethodInfo[] methods = GetType().GetMethods(flags);
			MethodInfo m = Array.Find(methods, x => x.Name == methodName && x.GetParameters().Length == args.Length)
				?? Array.Find(methods, x => x.Name == methodName && x.GetParameters().Length == 0);
			if (m == null) {
				return false;
			}
			try {
				m.Invoke(this, m.GetParameters().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Debug.Log(e.InnerException);
			}
			return true;
		}

		internal override Component Copy() {
			MonoBehaviour b = (MonoBehaviour)base.Copy();
			b.awoken = b.started = false;
			b.invokes = new List<KeyValuePair<float, string>>();
			b.coroutines = new List<KeyValuePair<int, IEnumerator>>();
			return b;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = Vector3.one;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		Vector3 angles;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add(this);
				}
			}
		}

		// Angles are kept in 0..360 as the engine reports them.
		public Vector3 eulerAngles {
			get { return angles; }
			set { angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
		}

		// Turns are added to the Euler angles; the engine's quaternion maths is not rebuilt.
		public void Rotate(float xAngle, float yAngle, float zAngle) {
			eulerAngles = angles + new Vector3(xAngle, yAngle, zAngle);
		}

		// Moves along the world axes: the objects that the scripts move are never turned.
		public void Translate(Vector3 translation) {
			position = position + translation;
		}

		static float Wrap(float angle) {
			angle %= 360f;
			return angle < 0 ? angle + 360f : angle;
		}
	}

	public class Camera : Component {
		public float fov = 60;
		Matrix4x4 projection;
		bool customProjection;

		// The active camera tagged MainCamera.
		public static Camera mainCamera {
			get {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera")) {
					Camera c = go.GetComponent<Camera>();
					if (c) {
						return c;
					}
				}
				return null;
			}
		}

		// Until one is set, the perspective projection of fov on this screen.
		public Matrix4x4 projectionMatrix {
			get {
				if (customProjection) {
					return projection;
				}
				Matrix4x4 m = new Matrix4x4();
				m.m11 = 1f / (float)Math.Tan(fov * Math.PI / 360);
				m.m00 = m.m11 * Screen.height / Screen.width;
				m.m22 = -1;
				m.m32 = -1;
				return m;
			}
			set {
				projection = value;
				customProjection = true;
			}
		}

		public void ResetProjectionMatrix() {
			customProjection = false;
		}
	}

	public class GUITexture : Component {
		public Rect pixelInset;

		// The rectangle lies at the transform's position, as a fraction of the screen, plus pixelInset.
		public bool HitTest(Vector3 screenPosition) {
			float x = transform.position.x * Screen.width + pixelInset.x;
			float y = transform.position.y * Screen.height + pixelInset.y;
			return screenPosition.x >= x && screenPosition.x < x + pixelInset.width
				&& screenPosition.y >= y && screenPosition.y < y + pixelInset.height;
		}
	}

	// No physics runs: the force is kept so that a run can read it.
	public class Rigidbody : Component {
		public float mass = 1;
		public Vector3 force;

		public void AddForce(Vector3 force) {
			this.force = this.force + force;
		}
	}

	public class NavMeshAgent : Component {
	}

	public class Collision {
	}
}
