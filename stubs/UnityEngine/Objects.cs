// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour and MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		string _name = "";
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be cloned here, and passing a component throws an
			// InvalidCastException. Unity clones the component's whole object and returns the
			// copied component.
			var t = ((GameObject)original).transform;
			return ((GameObject)original).Clone(t.position, t.rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return ((GameObject)original).Clone(position, rotation); }

		public static void Destroy(Object obj) { if (obj) Host.PendingDestroys.Add(obj); }

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = Host.Live().Where(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy).ToArray();
			var result = (Object[])Array.CreateInstance(type, found.Length);
			Array.Copy(found, result, found.Length);
			return result;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		readonly Transform _transform;
		bool _active = true;
		internal bool isAsset;
		public int layer;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			_transform = new Transform();
			Attach(_transform);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal bool IsAsset { get { return isAsset || (transform.parent != null && transform.parent.gameObject.IsAsset); } }

		public bool active { get { return _active; } }

		public void SetActiveRecursively(bool state)
		{
			bool was = activeInHierarchy;
			foreach (var t in SelfAndDescendants()) t.gameObject._active = state;
			Host.OnActivityChanged(this, was);
		}

		internal IEnumerable<Transform> SelfAndDescendants()
		{
			yield return transform;
			foreach (Transform child in transform)
				foreach (var t in child.gameObject.SelfAndDescendants()) yield return t;
		}

		void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			Host.Components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			Attach(c);
			Host.OnAdded(c);
			return c;
		}

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }

		public T GetComponentInChildren<T>() where T : class { return GetComponentsInChildren<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class
		{
			var list = new List<T>();
			Collect(list, includeInactive);
			return list.ToArray();
		}

		void Collect<T>(List<T> list, bool includeInactive) where T : class
		{
			if (!includeInactive && !_active) return;
			list.AddRange(components.Where(c => !c.destroyed).OfType<T>());
			foreach (Transform child in transform) child.gameObject.Collect(list, includeInactive);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Host.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (var t in SelfAndDescendants().ToList())
				if (t.gameObject.activeInHierarchy) received |= Host.Send(t.gameObject, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		// A copy of this object and everything under it; fields that point inside the original point
		// at the copy's parts, and a script keeps only what Unity would serialize.
		internal GameObject Clone(Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			var copy = CloneTree(map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var pair in map.ToList())
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			foreach (var c in map.Values.OfType<Component>()) Host.OnAdded(c);
			return copy;
		}

		GameObject CloneTree(Dictionary<Object, Object> map)
		{
			// Unity adds "(Clone)" to the root's name every time, so a clone of a clone ends in
			// "(Clone)(Clone)". This stub adds it only when the name does not already end with it.
			var copy = new GameObject(name.EndsWith("(Clone)") || transform.parent != null ? name : name + "(Clone)");
			// The root copy is made active even when the original is inactive, while Unity's
			// Instantiate keeps the original's active state; children keep their own flag here.
			copy._active = _active || transform.parent == null;
			copy.layer = layer;
			copy.tag = tag;
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (var c in components.Skip(1).Where(c => !c.destroyed))
			{
				var cc = (Component)Activator.CreateInstance(c.GetType());
				copy.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in transform)
				child.gameObject.CloneTree(map).transform.SetParentLocal(copy.transform);
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			bool engine = from.GetType().Assembly == typeof(Object).Assembly;
			for (var type = from.GetType(); type != typeof(Component) && type != typeof(MonoBehaviour); type = type.BaseType)
			{
				foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					// Remap replaces only single Object references and arrays of them, so any
					// other reference field, such as a List, is shared with the original. Unity's
					// serialization gives the clone its own copy.
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
			to.OnCloned();
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object mapped;
			var o = value as Object;
			if (o != null) return map.TryGetValue(o, out mapped) ? mapped : value;
			var array = value as Object[];
			if (array == null || !array.Any(a => a != null && map.ContainsKey(a))) return value;
			var copy = (Object[])array.Clone();
			for (int i = 0; i < copy.Length; i++) copy[i] = (Object)Remap(copy[i], map);
			return copy;
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		internal virtual void OnCloned() { }

		public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class { return go.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }

		public Renderer renderer { get { return go.renderer; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Animation animation { get { return go.animation; } }
		public GUITexture guiTexture { get { return go.guiTexture; } }
		public Collider collider { get { return go.collider; } }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		/// <summary>
		/// Setting enabled only stores the flag here, while Unity also sends OnEnable or OnDisable
		/// to a script when the value changes.
		/// </summary>
		public bool enabled { get { return _enabled; } set { _enabled = value; } }
	}

	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal object waitingOn;
		internal bool done;

		internal void Step()
		{
			waitingOn = null;
			bool more = routine.MoveNext();
			if (done) return;
			if (!more) done = true;
			else waitingOn = routine.Current;
		}

		internal bool Ready(bool endOfFrame)
		{
			if (done) return false;
			if (waitingOn is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			var inner = waitingOn as Coroutine;
			return inner == null || inner.done;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { routine = routine };
			coroutines.Add(c);
			Host.Coroutines.Add(c);
			c.Step();
			return c;
		}

		public void StopAllCoroutines()
		{
			foreach (var c in coroutines) c.done = true;
			coroutines.Clear();
		}

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Host.Invokes.Add(new Host.PendingInvoke { Owner = this, Method = methodName, Due = Time.time + time, Rate = repeatRate });
		}
	}

	/// <summary>
	/// The required type is ignored, so AddComponent does not add it, unlike Unity, which adds any
	/// component a RequireComponent names.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
