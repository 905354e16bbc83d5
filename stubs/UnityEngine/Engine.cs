// Stand-in for the Unity engine's player loop (not part of Unity's API): the host's side of the
// engine stand-in. The start registers a builder per scene, loads the first one and runs frames;
// the stand-ins record what happens outside (sounds, addresses, plugin calls) for it to print.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Example")]
[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Each frame advances Time.time by this fixed 0.02 and Time.deltaTime returns it, so frame
		/// time never varies, unlike Unity, which measures each frame's real duration.
		/// </summary>
		public const float step = 0.02f;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static bool building;

		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static Queue<Action> posted = new Queue<Action>();
		static List<string> events = new List<string>();
		static string pendingScene;

		public static string scene { get; private set; }
		public static bool quit { get; internal set; }
		public static int frameCount { get; private set; }
		public static List<string> errors = new List<string>();

		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Records something that happened outside the game (a sound, an address, a plugin call).</summary>
		public static void Record(string what) { events.Add(what); }

		/// <summary>What was recorded since the last call.</summary>
		public static List<string> TakeEvents()
		{
			List<string> taken = new List<string>(events);
			events.Clear();
			return taken;
		}

		/// <summary>Runs an action at the start of the next frame, as a device's message arrives.</summary>
		public static void Post(Action action) { posted.Enqueue(action); }

		public static void PressKey(KeyCode key) { nextKeys.Add(key); }

		/// <summary>Loads a scene at once (the start's first scene); the game's loads wait for the frame's end.</summary>
		public static void LoadScene(string name)
		{
			pendingScene = name;
			DoLoad();
		}

		internal static void LoadLevel(string name) { pendingScene = name; }

		/// <summary>Marks a built object as an asset (a prefab): outside the scene, it only serves Instantiate.</summary>
		public static GameObject Prefab(GameObject root)
		{
			foreach (var entry in Snapshot(root)) {
				GameObject go = entry.Key;
				go.asset = true;
				objects.Remove(go);
				foreach (Component c in go.components)
					if (c is MonoBehaviour b) behaviours.Remove(b);
			}
			return root;
		}

		public static void Run(float seconds)
		{
			int frames = Mathf.Max(1, (int) Math.Round(seconds / step));
			for (int i = 0; i < frames && !quit; i++) Frame();
		}

		public static void Frame()
		{
			keys = nextKeys;
			nextKeys = new HashSet<KeyCode>();
			int count = posted.Count;
			for (int i = 0; i < count; i++) Guard(posted.Dequeue());

			for (int pass = 0; pass < 8; pass++) {
				bool any = false;
				foreach (MonoBehaviour b in behaviours.ToArray()) {
					if (b.destroyed || !b.awake || b.started || !b.enabled || !b.gameObject.activeInHierarchy) continue;
					b.started = true;
					any = true;
					Call(b, "Start");
				}
				if (!any) break;
			}

			MonoBehaviour[] running = behaviours.ToArray();
			foreach (MonoBehaviour b in running) if (Runs(b)) Call(b, "Update");
			foreach (MonoBehaviour b in running) {
				if (b.destroyed || !b.gameObject.activeInHierarchy) continue;
				foreach (Coroutine c in b.routines.ToArray())
					if (b.routines.Contains(c) && !Step(b, c)) b.routines.Remove(c);
			}
			foreach (MonoBehaviour b in running) if (Runs(b)) Call(b, "LateUpdate");

			DestroyQueued();
			if (pendingScene != null) DoLoad();
			Time.time += step;
			frameCount++;
		}

		/// <summary>OnApplicationPause(paused) to every running behaviour that has it.</summary>
		public static void ApplicationPause(bool paused)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (Runs(b)) Call(b, "OnApplicationPause", paused);
		}

		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.started && b.enabled && b.gameObject.activeInHierarchy; }

		static void DoLoad()
		{
			string name = pendingScene;
			pendingScene = null;
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && !go.keep && ReferenceEquals(go.transform.parent, null)) DestroyNow(go);
			destroyQueue.Clear();
			scene = name;
			int first = behaviours.Count;
			building = true;
			try { scenes[name](); }
			finally { building = false; }
			foreach (MonoBehaviour b in behaviours.Skip(first).ToArray())
				if (!b.destroyed && !b.awake && b.gameObject.activeInHierarchy) Wake(b);
			DestroyQueued();
		}

		static void DestroyQueued()
		{
			while (destroyQueue.Count > 0) {
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				DestroyNow(o);
			}
		}

		internal static void Register(MonoBehaviour b) { if (!b.gameObject.asset) behaviours.Add(b); }

		internal static void Wake(MonoBehaviour b)
		{
			if (!b.awake) {
				b.awake = true;
				Call(b, "Awake");
			}
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Enable(b);
		}

		internal static void Enable(MonoBehaviour b)
		{
			if (b.enableCalled) return;
			b.enableCalled = true;
			Call(b, "OnEnable");
		}

		internal static void Disable(MonoBehaviour b)
		{
			if (!b.enableCalled) return;
			b.enableCalled = false;
			Call(b, "OnDisable");
		}

		internal static List<KeyValuePair<GameObject, bool>> Snapshot(GameObject root)
		{
			var list = new List<KeyValuePair<GameObject, bool>>();
			void Walk(GameObject go)
			{
				list.Add(new KeyValuePair<GameObject, bool>(go, go.activeInHierarchy));
				foreach (Transform t in go.transform.children.ToArray()) Walk(t.gameObject);
			}
			Walk(root);
			return list;
		}

		internal static void ApplyActivity(List<KeyValuePair<GameObject, bool>> before)
		{
			foreach (var entry in before) {
				GameObject go = entry.Key;
				bool now = go.activeInHierarchy;
				if (now == entry.Value || go.destroyed) continue;
				foreach (Component c in go.components.ToArray()) {
					if (!(c is MonoBehaviour b) || b.destroyed) continue;
					if (now) {
						if (building && !b.awake) continue;
						if (go.activeInHierarchy) Wake(b);
					}
					else {
						b.routines.Clear();
						Disable(b);
					}
				}
			}
		}

		/// <summary>
		/// A Transform is passed over silently and an object already destroyed returns at once;
		/// Unity refuses to destroy a Transform and logs an error.
		/// </summary>
		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go) {
				var tree = Snapshot(go);
				if (go.activeInHierarchy) {
					go.active = false;
					ApplyActivity(tree);
				}
				if (!ReferenceEquals(go.transform.parent, null)) go.transform.parent.children.Remove(go.transform);
				foreach (var entry in tree) {
					entry.Key.destroyed = true;
					objects.Remove(entry.Key);
					foreach (Component c in entry.Key.components) {
						c.destroyed = true;
						if (c is MonoBehaviour b) behaviours.Remove(b);
					}
				}
			}
			else if (o is Component c && !(c is Transform)) {
				if (c is MonoBehaviour b) {
					b.routines.Clear();
					Disable(b);
					behaviours.Remove(b);
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		internal static Object Clone(GameObject original, Component wanted)
		{
			var map = new Dictionary<Object, Object>();
			var pairs = new List<KeyValuePair<Component, Component>>();
			var created = new List<GameObject>();
			GameObject Copy(GameObject src, Transform parent)
			{
				GameObject dst = new GameObject(src.name);
				created.Add(dst);
				dst.active = src.active;
				dst.layer = src.layer;
				map[src] = dst;
				map[src.transform] = dst.transform;
				dst.transform.localPosition = src.transform.localPosition;
				dst.transform.localScale = src.transform.localScale;
				dst.transform.localRotation = src.transform.localRotation;
				if (parent != null) dst.transform.Attach(parent);
				foreach (Component c in src.components) {
					if (c is Transform || c.destroyed) continue;
					Component n = (Component) Activator.CreateInstance(c.GetType(), true);
					n.go = dst;
					dst.components.Add(n);
					map[c] = n;
					pairs.Add(new KeyValuePair<Component, Component>(c, n));
				}
				foreach (Transform child in src.transform.children) Copy(child.gameObject, dst.transform);
				return dst;
			}
			GameObject root = Copy(original, null);
			root.name = original.name + "(Clone)";
			foreach (var pair in pairs) CopyFields(pair.Key, pair.Value, map);
			foreach (GameObject go in created)
				foreach (Component c in go.components)
					if (c is MonoBehaviour b) Register(b);
			if (!building)
				foreach (GameObject go in created)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour b && !b.awake && go.activeInHierarchy) Wake(b);
			return wanted == null ? root : map[wanted];
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// Any public field that is not readonly or NonSerialized, and any private
					// field marked SerializeField, is copied whatever its type, and values other
					// than engine objects, arrays and generic lists are shared by reference with
					// the original; Unity copies only serializable types and gives each clone its
					// own copy of serializable class instances, leaving other fields to their
					// initial values.
					bool serialized = f.IsPublic ? !f.IsInitOnly && !f.IsNotSerialized : f.IsDefined(typeof(SerializeField), false);
					if (serialized) f.SetValue(dst, Remap(f.GetValue(src), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (value is Array array) {
				Array copy = (Array) array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType) {
				IList copy = (IList) Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}

		/// <summary>Runs a coroutine on until its next wait; false once it has ended.</summary>
		internal static bool Step(MonoBehaviour owner, Coroutine c)
		{
			if (c.frame > frameCount || Time.time < c.until) return true;
			if (c.www != null && !c.www.isDone) return true;
			if (c.inner != null && !c.inner.done) return true;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Error(e); more = false; }
			if (!more) { c.done = true; return false; }
			object y = c.routine.Current;
			c.www = null;
			c.inner = null;
			c.frame = frameCount + 1;
			if (y is WaitForSeconds w) c.until = Time.time + w.seconds;
			else if (y is WWW www) c.www = www;
			else if (y is Coroutine inner) c.inner = inner;
			else if (y is IEnumerator nested) c.inner = owner.StartCoroutine(nested);
			return true;
		}

		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			var key = (type, name, parameters);
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
				if (found != null) break;
			}
			methods[key] = found;
			return found;
		}

		internal static void Call(MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo m = FindMethod(b.GetType(), name, args.Length);
			if (m != null) Invoke(b, m, args.Length == 0 ? null : args);
		}

		internal static void Invoke(MonoBehaviour b, MethodInfo m, object[] args)
		{
			try {
				object result = m.Invoke(b, args);
				if (result is IEnumerator routine && !b.destroyed) b.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Error(e.InnerException); }
		}

		static void Guard(Action action)
		{
			try { action(); }
			catch (Exception e) { Error(e); }
		}

		internal static void Error(object error)
		{
			errors.Add(error.ToString());
			Record("error: " + error);
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal int frame;
		internal float until;
		internal WWW www;
		internal Coroutine inner;
		internal bool done;

		internal Coroutine(IEnumerator routine) { this.routine = routine; }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
