// Stand-in for the engine's player loop: it holds the loaded scene, runs the scripts' lifecycle
// methods, routines, Invokes, triggers and clicks in fixed steps of 0.02 s, and keeps the log that a
// host prints. An exception from a script is logged as an error and the game goes on.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class engineHost {
		public static List<string> log = new List<string>();
		public static System.Action<string> onLog;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static string pendingScene;
		internal static System.Random random = new System.Random();
		private static Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
		private static List<GameObject> toDestroy = new List<GameObject>();
		private static List<routine> routines = new List<routine>();
		private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		private static Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();
		private static long steps;
		private static double time;

		private class routine {
			internal MonoBehaviour owner;
			internal IEnumerator body;
			internal string method;
			internal double at;
		}

		public static void addScene(string name, System.Action build) {
			scenes[name] = build;
		}

		public static void seed(int value) {
			random = new System.Random(value);
		}

		// Empties the engine, for a host that starts over.
		public static void reset() {
			objects.Clear();
			routines.Clear();
			touching.Clear();
			toDestroy.Clear();
			log.Clear();
			pendingScene = null;
			steps = 0;
			time = 0;
		}

		public static void write(string line) {
			log.Add(line);
			if (onLog != null) onLog(line);
		}

		// Takes a built object and its children out of the scene, to serve as a prefab.
		public static void makePrefab(GameObject go) {
			objects.Remove(go);
			foreach (Transform c in go.transform.children) makePrefab(c.gameObject);
		}

		// The objects of the scene that are active, in the order they were made.
		public static List<GameObject> scene() {
			return objects.Where(o => !o.destroyed && o.activeInHierarchy).ToList();
		}

		public static void loadScene(string name) {
			pendingScene = null;
			foreach (GameObject go in objects.ToArray()) {
				if (!kept(go)) {
					go.destroyed = true;
					objects.Remove(go);
				}
			}
			routines.RemoveAll(r => r.owner.gameObject.destroyed);
			touching.Clear();
			scenes[name]();
			foreach (MonoBehaviour s in scripts()) awake(s);
			foreach (MonoBehaviour s in scripts()) start(s);
		}

		public static void runFor(float seconds) {
			long n = (long)System.Math.Round(seconds / Time.deltaTime);
			for (long i = 0; i < n; i++) step();
		}

		public static void step() {
			steps++;
			time = steps * 0.02;
			foreach (MonoBehaviour s in scripts()) awake(s);
			List<MonoBehaviour> live = scripts();
			foreach (MonoBehaviour s in live) start(s);
			foreach (MonoBehaviour s in live) callIfAny(s, "FixedUpdate");
			triggers();
			foreach (MonoBehaviour s in live) callIfAny(s, "Update");
			List<routine> due = routines.Where(r => r.at <= time + 1e-6).OrderBy(r => r.at).ToList();
			foreach (routine r in due) {
				routines.Remove(r);
				if (r.owner.gameObject.destroyed) continue;
				if (r.body != null) advance(r.owner, r.body);
				else guard(() => call(r.owner, r.method, new object[0]));
			}
			foreach (GameObject go in toDestroy) destroyNow(go);
			toDestroy.Clear();
			if (pendingScene != null) loadScene(pendingScene);
		}

		// A mouse click on an object: OnMouseUp on its scripts.
		public static void click(GameObject go) {
			// OnMouseUp is called directly, with no collider or pointer check, while Unity sends
			// it after a press and release over the object's collider.
			foreach (Component c in go.components.ToArray()) {
				if (c is MonoBehaviour) callIfAny((MonoBehaviour)c, "OnMouseUp");
			}
		}

		// What a UI button does: calls the method on the object's scripts; an error is logged.
		public static void press(GameObject go, string method, params object[] args) {
			guard(() => send(go, method, args));
		}

		internal static void send(GameObject go, string methodName, object[] args) {
			bool received = false;
			foreach (Component c in go.components.ToArray()) {
				MethodInfo m = c is MonoBehaviour ? find(c.GetType(), methodName) : null;
				if (m == null) continue;
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length != args.Length || (args.Length == 1 && !ps[0].ParameterType.IsInstanceOfType(args[0]))) {
					throw new System.ArgumentException("SendMessage " + methodName + ": the argument doesn't fit " + c.GetType().Name + "." + methodName);
				}
				received = true;
				call(c, methodName, args);
			}
			// A missing receiver throws here (press logs it as an error). Unity's SendMessage logs
			// an error and does not throw.
			if (!received) throw new System.MissingMethodException("SendMessage " + methodName + " has no receiver on " + go.name);
		}

		internal static GameObject instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			GameObject go = copyTree(original, null);
			go.name = original.name + "(Clone)";
			go.transform.position = position;
			go.transform.rotation = rotation;
			foreach (MonoBehaviour s in scripts().Where(s => inTree(s.gameObject, go))) awake(s);
			return go;
		}

		internal static void destroy(GameObject go) {
			toDestroy.Add(go);
		}

		internal static void invokeLater(MonoBehaviour owner, string method, float delay) {
			routines.Add(new routine { owner = owner, method = method, at = time + delay });
		}

		// Runs a routine up to its next yield and sets when it goes on.
		internal static void advance(MonoBehaviour owner, IEnumerator body) {
			guard(() => {
				if (!body.MoveNext()) return;
				WaitForSeconds w = body.Current as WaitForSeconds;
				routines.Add(new routine { owner = owner, body = body, at = time + (w == null ? 0.02 : w.seconds) });
			});
		}

		private static GameObject copyTree(GameObject original, Transform parent) {
			GameObject go = new GameObject(original.name);
			go.activeSelf = original.activeSelf;
			go.transform.position = original.transform.position;
			go.transform.rotation = original.transform.rotation;
			foreach (Component c in original.components) {
				Component k = c.copy();
				k.gameObject = go;
				if (k is MonoBehaviour) ((MonoBehaviour)k).awoken = ((MonoBehaviour)k).started = false;
				go.components.Add(k);
			}
			if (parent != null) go.transform.SetParent(parent);
			foreach (Transform c in original.transform.children) copyTree(c.gameObject, go.transform);
			return go;
		}

		/// <summary>
		/// No OnDestroy is called, while Unity calls it on every script of a destroyed object.
		/// </summary>
		private static void destroyNow(GameObject go) {
			go.destroyed = true;
			objects.Remove(go);
			routines.RemoveAll(r => r.owner.gameObject == go);
			foreach (Transform c in go.transform.children) destroyNow(c.gameObject);
		}

		private static bool kept(GameObject go) {
			return go.keep || (go.transform.parent != null && kept(go.transform.parent.gameObject));
		}

		private static bool inTree(GameObject go, GameObject root) {
			return go == root || (go.transform.parent != null && inTree(go.transform.parent.gameObject, root));
		}

		/// <summary>
		/// Disabled scripts are left out, so they get no Awake either. Unity calls Awake on a
		/// disabled script of an active object.
		/// </summary>
		private static List<MonoBehaviour> scripts() {
			return scene().SelectMany(o => o.components.OfType<MonoBehaviour>().Where(s => s.enabled)).ToList();
		}

		private static void awake(MonoBehaviour s) {
			if (s.awoken) return;
			s.awoken = true;
			callIfAny(s, "Awake");
		}

		private static void start(MonoBehaviour s) {
			if (s.started || s.gameObject.destroyed) return;
			s.started = true;
			callIfAny(s, "Start");
		}

		// After each fixed step, two colliders that begin to overlap get OnTriggerEnter on their scripts.
		private static void triggers() {
			// Any two overlapping colliders count here. Unity needs one of them to be a trigger
			// and one side to carry a Rigidbody, and it also sends OnTriggerStay and
			// OnTriggerExit, which this loop never does.
			List<Collider> cs = scene().SelectMany(o => o.components.OfType<Collider>()).ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cs.Count; i++) {
				for (int j = i + 1; j < cs.Count; j++) {
					if (!overlap(cs[i], cs[j])) continue;
					now.Add((cs[i], cs[j]));
					if (touching.Contains((cs[i], cs[j]))) continue;
					enter(cs[i], cs[j]);
					enter(cs[j], cs[i]);
				}
			}
			touching = now;
		}

		private static bool overlap(Collider a, Collider b) {
			Vector3 d = a.transform.position - b.transform.position;
			return System.Math.Abs(d.x) < (a.size.x + b.size.x) / 2 && System.Math.Abs(d.y) < (a.size.y + b.size.y) / 2 && System.Math.Abs(d.z) < (a.size.z + b.size.z) / 2;
		}

		private static void enter(Collider self, Collider other) {
			foreach (Component c in self.gameObject.components.ToArray()) {
				if (c is MonoBehaviour) callIfAny((MonoBehaviour)c, "OnTriggerEnter", other);
			}
		}

		private static void callIfAny(MonoBehaviour s, string method, params object[] args) {
			if (find(s.GetType(), method) != null) guard(() => call(s, method, args));
		}

		private static void call(Component c, string method, object[] args) {
			find(c.GetType(), method).Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		private static MethodInfo find(System.Type type, string method) {
			MethodInfo found;
			if (!methods.TryGetValue((type, method), out found)) {
				found = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(m => m.Name == method);
				methods[(type, method)] = found;
			}
			return found;
		}

		private static void guard(System.Action action) {
			try {
				action();
			} catch (System.Exception e) {
				write("error " + e.GetType().Name + ": " + e.Message);
			}
		}
	}
}
