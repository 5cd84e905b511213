// Stand-in for the Unity engine (4.x API): objects, components, transforms, and the scripts'
// messages, coroutines and invokes. Plain, and only what the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public string name;

		// A destroyed object compares equal to null and is false, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !(o == null); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		// Destroy acts at the end of the frame, DestroyImmediate at once.
		public static void Destroy(Object o) { if (o) Host.doomed.Add(o); }
		public static void DestroyImmediate(Object o) { if (o) o.Remove(); }
		// No scene is ever unloaded here, so every object already survives.
		public static void DontDestroyOnLoad(Object o) { }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be the original here, and the cast throws for a component; the
			// engine accepts a component, copies its object and returns the copy's component.
			GameObject o = (GameObject)original, copy = new GameObject(o.name + "(Clone)");
			copy.self = false;
			// Only the object's own components are copied, not its children, whereas the engine
			// copies the whole hierarchy under the original.
			foreach (Component c in o.components.Skip(1)) copy.Attach(c.Clone());
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.SetActive(o.self);
			return copy;
		}

		internal virtual void Remove() { destroyed = true; }
	}

	public sealed class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool self = true;

		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
			transform = new Transform { gameObject = this, name = name };
			components.Add(transform);
		}

		public Transform transform { get; private set; }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public bool activeInHierarchy { get { return self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public T GetComponent<T>() where T : Component { return (T)components.FirstOrDefault(c => c is T && !c.destroyed); }

		// Adds what RequireComponent asks for first; on an active object the script awakes at once.
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Any(c => r.type.IsInstanceOfType(c))) AddComponent(r.type);
			return Attach((Component)Activator.CreateInstance(type, true));
		}
		internal Component Attach(Component c)
		{
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			if (activeInHierarchy) c.Wake();
			return c;
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			self = value;
			if (activeInHierarchy != was) Activate(value);
		}
		void Activate(bool on)
		{
			foreach (Component c in components.ToArray()) if (!c.destroyed) { if (on) c.Wake(); else c.Sleep(); }
			foreach (Transform t in transform.children.ToArray()) if (t.gameObject.self) t.gameObject.Activate(on);
		}

		// Reaches every script on the object; a method without parameters is called too.
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool found = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) found |= ((MonoBehaviour)c).Call(methodName, value);
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.Log(LogType.Error, "SendMessage " + methodName + " has no receiver!");
		}

		internal override void Remove()
		{
			foreach (Transform t in transform.children.ToArray()) t.gameObject.Remove();
			for (int i = components.Count - 1; i >= 0; --i) components[i].Remove();
			if ((object)transform.parent != null) transform.parent.children.Remove(transform);
			all.Remove(this);
			destroyed = true;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		internal virtual void Wake() { }
		internal virtual void Sleep() { }
		/// <summary>
		/// A shallow copy: lists and other reference fields end up shared between original and
		/// clone, where the engine gives the clone its own copies of serialized data.
		/// </summary>
		internal virtual Component Clone() { return (Component)MemberwiseClone(); }
		internal override void Remove()
		{
			// Only OnDisable is sent when a script is removed; the engine also calls OnDestroy on
			// a script that has awoken.
			if (gameObject.activeInHierarchy) Sleep();
			destroyed = true;
			gameObject.components.Remove(this);
		}
	}

	public sealed class Transform : Component
	{
		Transform mParent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			// Adds the parent's position alone, ignoring the parent's rotation and scale, which
			// the engine applies.
			get { return (object)mParent == null ? localPosition : mParent.position + localPosition; }
			set { localPosition = (object)mParent == null ? value : value - mParent.position; }
		}
		/// <summary>
		/// The world rotation is just the local one, with no parent's rotation added, unlike the
		/// engine.
		/// </summary>
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		// Keeps the world position, as the engine does.
		public Transform parent
		{
			get { return mParent; }
			set
			{
				Vector3 p = position;
				if ((object)mParent != null) mParent.children.Remove(this);
				mParent = value;
				if ((object)value != null) value.children.Add(this);
				position = p;
			}
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled
		{
			get { return on; }
			set { if (value != on) { on = value; if (gameObject.activeInHierarchy) Switched(); } }
		}
		internal virtual void Switched() { }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
	}

	// Message methods are found by name on the script's class or its bases, whatever their access.
	public class MonoBehaviour : Behaviour
	{
		static Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		internal bool awoken, started;

		internal override void Wake()
		{
			if (!awoken) { awoken = true; Call("Awake"); }
			if (enabled && !destroyed) Call("OnEnable");
		}
		internal override void Sleep()
		{
			if (awoken && enabled) Call("OnDisable");
			Host.routines.RemoveAll(c => c.owner == this);
			Host.invokes.RemoveAll(i => i.owner == this);
		}
		internal override void Switched() { if (awoken) Call(enabled ? "OnEnable" : "OnDisable"); }
		internal override Component Clone()
		{
			MonoBehaviour m = (MonoBehaviour)base.Clone();
			m.awoken = m.started = false;
			return m;
		}

		// Calls the method by name, with the argument where it takes one; one that returns
		// IEnumerator runs as a coroutine.
		internal bool Call(string method, object arg = null)
		{
			MethodInfo[] found;
			string key = GetType().FullName + "." + method;
			if (!methods.TryGetValue(key, out found))
			{
				found = new MethodInfo[0];
				for (Type t = GetType(); t != typeof(MonoBehaviour) && found.Length == 0; t = t.BaseType)
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == method && m.GetParameters().Length < 2)
						.OrderBy(m => m.GetParameters().Length).ToArray();
				methods[key] = found;
			}
			foreach (MethodInfo m in arg == null ? found : found.Reverse())
			{
				ParameterInfo[] p = m.GetParameters();
				if (p.Length == 1 && (arg == null ? p[0].ParameterType.IsValueType : !p[0].ParameterType.IsInstanceOfType(arg))) continue;
				Host.Guard(() => {
					IEnumerator r = m.Invoke(this, p.Length == 0 ? null : new[] { arg }) as IEnumerator;
					if (r != null) StartCoroutine(r);
				});
				return true;
			}
			return false;
		}

		// Runs to the first yield at once, then on in the frames; not on an inactive or destroyed object.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!this || !gameObject.activeInHierarchy)
			{
				Debug.Log(LogType.Error, "Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Host.Step(c);
			if (!c.done) Host.routines.Add(c);
			return c;
		}
		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			if (this) Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, at = Time.time + time, rate = repeatRate });
		}
		public static void print(object message) { Debug.Log(message); }
	}

	public class ScriptableObject : Object { }
}
