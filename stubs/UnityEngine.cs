// Stand-in for the game engine's scripting types (UnityEngine): only the members that src/ calls, and
// AddComponent and Collider.size for a host that builds a scene in code. Nothing is drawn, played or
// simulated; engineHost.cs runs the scripts.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public enum Space { World, Self }

	public class Object {
		private string objName;
		internal bool destroyed;

		public virtual string name {
			get { return objName; }
			set { objName = value; }
		}

		public static implicit operator bool(Object o) {
			return o != null && !o.destroyed;
		}

		/// <summary>
		/// The original is cast to GameObject, so passing a component throws InvalidCastException
		/// here, while Unity clones that component's object and returns the copy's component.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			return (T)(Object)engineHost.instantiate((GameObject)(Object)original, position, rotation);
		}

		/// <summary>
		/// Only GameObjects are destroyed; a component passed here is ignored, while Unity removes
		/// it from its object.
		/// </summary>
		public static void Destroy(Object o) {
			if (o is GameObject) engineHost.destroy((GameObject)o);
		}

		/// <summary>
		/// The cast throws for a component, while Unity accepts one and keeps its object.
		/// </summary>
		public static void DontDestroyOnLoad(Object o) {
			((GameObject)o).keep = true;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool keep;
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			engineHost.objects.Add(this);
		}

		public bool active {
			get { return activeSelf; }
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public static GameObject Find(string name) {
			return engineHost.objects.Find(o => o.name == name && !o.destroyed && o.activeInHierarchy);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Component GetComponent(System.Type type) {
			return components.Find(c => type.IsInstanceOfType(c));
		}

		public T GetComponent<T>() where T : Component {
			return (T)GetComponent(typeof(T));
		}

		public void SendMessage(string methodName) {
			engineHost.send(this, methodName, new object[0]);
		}

		public void SendMessage(string methodName, object value) {
			engineHost.send(this, methodName, new object[] { value });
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

		public Component GetComponent(System.Type type) {
			return gameObject.GetComponent(type);
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		internal Component copy() {
			return (Component)MemberwiseClone();
		}
	}

	public class Transform : Component {
		internal Transform parent;
		internal List<Transform> children = new List<Transform>();
		private Vector3 pos;
		/// <summary>
		/// Setting rotation leaves children's rotations and positions as they are, while in Unity
		/// they turn with their parent.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;

		// A parent's move carries its children along.
		public Vector3 position {
			get { return pos; }
			set {
				Vector3 delta = value - pos;
				pos = value;
				foreach (Transform c in children) c.position = c.position + delta;
			}
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Transform GetChild(int index) {
			return children[index];
		}

		/// <summary>
		/// The old parent keeps this transform in its children list, and a null parent throws here,
		/// unlike Unity, which moves the child and accepts null.
		/// </summary>
		public void SetParent(Transform newParent) {
			parent = newParent;
			newParent.children.Add(this);
		}

		public void Rotate(Vector3 eulers, Space relativeTo) {
			Quaternion q = Quaternion.Euler(eulers.x, eulers.y, eulers.z);
			rotation = relativeTo == Space.World ? q * rotation : rotation * q;
		}

		public void Rotate(Vector3 axis, float angle) {
			rotation = rotation * Quaternion.AngleAxis(angle, axis);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		public void StartCoroutine(IEnumerator routine) {
			engineHost.advance(this, routine);
		}

		public void Invoke(string methodName, float time) {
			engineHost.invokeLater(this, methodName, time);
		}
	}

	public class Renderer : Component {
		/// <summary>
		/// A plain field that hands back the shared material. In Unity the material getter gives a
		/// per-renderer copy whose name ends in " (Instance)".
		/// </summary>
		public Material material;
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer {
	}

	public class Material : Object {
	}

	public class AudioClip : Object {
	}

	// Bodies are not simulated: a force is taken and nothing moves.
	public class Rigidbody : Component {
		public bool isKinematic;

		public void AddForce(Vector3 force) {
		}
	}

	// A box of this size round the object's position, for engineHost's trigger test.
	public class Collider : Component {
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Camera : Behaviour {
		/// <summary>
		/// Returns the first active object with a Camera, while Unity picks an enabled camera
		/// tagged MainCamera.
		/// </summary>
		public static Camera main {
			get {
				GameObject go = engineHost.scene().Find(o => o.GetComponent<Camera>() != null);
				return go == null ? null : go.GetComponent<Camera>();
			}
		}
	}

	public class AudioSource : Behaviour {
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
			engineHost.write("sound " + clip.name);
		}
	}

	public static class Application {
		public static void OpenURL(string url) {
			engineHost.write("url " + url);
		}

		public static void LoadLevel(string name) {
			engineHost.write("scene " + name);
			engineHost.pendingScene = name;
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {
		/// <summary>
		/// Fixed at 0.02 for every frame, while Unity's value varies from frame to frame.
		/// </summary>
		public static float deltaTime = 0.02f;
	}

	public static class Random {
		public static float Range(float min, float max) {
			return min + (float)engineHost.random.NextDouble() * (max - min);
		}

		public static int Range(int min, int max) {
			return max <= min ? min : engineHost.random.Next(min, max);
		}
	}

	public static class Mathf {
		public static int RoundToInt(float f) {
			return (int)System.Math.Round(f);
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		internal float magnitude {
			get { return (float)System.Math.Sqrt(x * x + y * y + z * z); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator *(float f, Vector3 a) { return a * f; }

		// Approximate, as in the engine.
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 d = target - current;
			float dist = d.magnitude;
			if (dist <= maxDistanceDelta || dist == 0) return target;
			return current + d * (maxDistanceDelta / dist);
		}
	}

	public struct Quaternion {
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		internal static Quaternion AngleAxis(float angle, Vector3 axis) {
			double half = angle * System.Math.PI / 360;
			float s = (float)System.Math.Sin(half) / axis.magnitude;
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)System.Math.Cos(half));
		}

		// The engine's order: about z, then x, then y.
		public static Quaternion Euler(float x, float y, float z) {
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(r.x, r.y, r.z);
		}
	}
}
