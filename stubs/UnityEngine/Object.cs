// Stand-in for the Unity engine (UnityEngine): not the engine, a plain headless replacement that
// lets the game's scripts run. Objects, components, activity, messages and cloning, as the code
// here relies on them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name = string.Empty;

		public virtual string name { get { return _name; } set { _name = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name; }

		public static void Destroy(Object obj) { if (!IsNull(obj)) Engine.destroyQueue.Add(obj); }

		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }

		public static void DestroyObject(Object obj) { Destroy(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go == null) return;
			while (go.transform.parent != null) go = go.transform.parent.gameObject;
			// Here the parent chain is walked and the root is kept, so a child's whole tree
			// survives. Unity applies DontDestroyOnLoad only to root objects and warns when given
			// a child.
			go.keep = true;
		}

		public static Object Instantiate(Object original)
		{
			if (original is Component c) return Engine.Clone(c.gameObject, c);
			// Anything that is not a Component is cast to GameObject here, so any other Object
			// type throws. Unity's Instantiate clones any Object.
			return Engine.Clone((GameObject) original, null);
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.objects.ToArray()) {
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			}
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T) FindObjectOfType(typeof(T)); }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool keep;
		internal bool asset;
		Transform _transform;

		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			_transform = new Transform();
			_transform.go = this;
			components.Add(_transform);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get {
				if (!active || destroyed) return false;
				Transform p = _transform.parent;
				return ReferenceEquals(p, null) ? !asset : p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			var before = Engine.Snapshot(this);
			active = value;
			Engine.ApplyActivity(before);
		}

		public void SetActiveRecursively(bool state)
		{
			var before = Engine.Snapshot(this);
			foreach (var entry in before) entry.Key.active = state;
			Engine.ApplyActivity(before);
		}

		public T AddComponent<T>() where T : Component { return (T) AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			Component c = (Component) Activator.CreateInstance(componentType, true);
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour b) {
				Engine.Register(b);
				if (!Engine.building && activeInHierarchy) Engine.Wake(b);
			}
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T GetComponent<T>() { return (T) (object) GetComponent(typeof(T)); }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray()) {
				if (!(c is MonoBehaviour b) || b.destroyed) continue;
				MethodInfo m = Engine.FindMethod(b.GetType(), methodName, 1) ?? Engine.FindMethod(b.GetType(), methodName, 0);
				if (m == null) continue;
				received = true;
				Engine.Invoke(b, m, m.GetParameters().Length == 1 ? new object[] { value } : null);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Engine.Error("SendMessage " + methodName + " has no receiver on " + name);
		}

		public static GameObject Find(string name)
		{
			// This matches the name only, so a path such as "Parent/Child" finds nothing here.
			// Unity's Find also searches by hierarchy path.
			foreach (GameObject go in Engine.objects.ToArray())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled {
			get { return m_Enabled; }
			set {
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (this is MonoBehaviour b && b.awake && go.activeInHierarchy) {
					if (value) Engine.Enable(b); else Engine.Disable(b);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started, enableCalled;
		internal List<Coroutine> routines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(routine);
			if (!gameObject.activeInHierarchy) {
				Engine.Error("Coroutine couldn't be started because " + name + " is inactive");
				return c;
			}
			if (Engine.Step(this, c)) routines.Add(c);
			return c;
		}

		public void StopCoroutine(Coroutine routine) { routines.Remove(routine); }

		public void StopAllCoroutines() { routines.Clear(); }
	}

	public class Transform : Component
	{
		Transform _parent;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent {
			get { return _parent; }
			set {
				// Only the parent link changes here, so localPosition, localRotation and
				// localScale stay as they were and the world values move. Unity's parent setter
				// keeps the world position, rotation and scale instead.
				var before = Engine.Snapshot(gameObject);
				if (!ReferenceEquals(_parent, null)) _parent.children.Remove(this);
				_parent = value;
				if (!ReferenceEquals(value, null)) value.children.Add(this);
				Engine.ApplyActivity(before);
			}
		}

		internal void Attach(Transform p)
		{
			_parent = p;
			p.children.Add(this);
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Quaternion rotation {
			get { return ReferenceEquals(_parent, null) ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = ReferenceEquals(_parent, null) ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 position {
			get {
				if (ReferenceEquals(_parent, null)) return localPosition;
				return _parent.position + _parent.rotation * Vector3.Scale(_parent.lossyScale, localPosition);
			}
			set {
				if (ReferenceEquals(_parent, null)) { localPosition = value; return; }
				Vector3 d = Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
				Vector3 s = _parent.lossyScale;
				localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
			}
		}

		public Vector3 lossyScale {
			get { return ReferenceEquals(_parent, null) ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
	}
}
