// Stand-in for the Unity engine: the player loop. Not Unity's API: the host program and the tests
// use it to build scenes, mark prefabs, feed input and run frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class PendingInvoke { public MonoBehaviour Owner; public string Method; public float Due, Rate; }

		internal static readonly List<Component> Components = new List<Component>();
		internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
		internal static readonly List<PendingInvoke> Invokes = new List<PendingInvoke>();
		internal static readonly List<Object> PendingDestroys = new List<Object>();
		static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		static readonly List<MonoBehaviour> Unwoken = new List<MonoBehaviour>();
		static bool _building;

		/// <summary>Where log lines go; the console by default.</summary>
		public static Action<string> Log = Console.WriteLine;
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested;

		/// <summary>A fresh engine: no objects, no scenes, time 0, empty input and PlayerPrefs, Random seeded.</summary>
		public static void Reset(int seed = 0)
		{
			Components.Clear(); Coroutines.Clear(); Invokes.Clear(); PendingDestroys.Clear(); Scenes.Clear(); Unwoken.Clear();
			Physics.Contacts.Clear();
			Random.Generator = new System.Random(seed);
			Time.time = 0; Time.fixedDeltaTime = 0.02f; Time.deltaTime = 0.02f;
			Input.Clear();
			PlayerPrefs.Use(null);
			QuitRequested = false;
		}

		public static void RegisterScene(string name, Action builder) { Scenes[name] = builder; }

		/// <summary>Builds the scene; every Awake of the objects it made runs after the build, in creation order.</summary>
		public static void LoadLevel(string name)
		{
			_building = true;
			try { Scenes[name](); }
			finally { _building = false; }
			WakeUnwoken();
		}

		/// <summary>Marks a GameObject as an asset: never woken, updated, found or collided.</summary>
		public static GameObject MakeAsset(GameObject prefab) { prefab.isAsset = true; return prefab; }

		/// <summary>One frame of one fixed step.</summary>
		public static void Step()
		{
			Time.deltaTime = Time.fixedDeltaTime;
			Time.time += Time.deltaTime;
			StartNew();
			Call("FixedUpdate");
			Physics.Step(Time.deltaTime);
			StartNew();
			Call("Update");
			foreach (var i in Invokes.Where(i => i.Due <= Time.time + 1e-4f).ToList())
			{
				if (i.Owner.destroyed) { Invokes.Remove(i); continue; }
				if (i.Rate > 0) i.Due += i.Rate; else Invokes.Remove(i);
				Send(i.Owner, i.Method, null);
			}
			RunCoroutines(false);
			foreach (var cam in Live().OfType<Camera>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList())
				foreach (var b in cam.gameObject.components.OfType<MonoBehaviour>().Where(b => b.started && Runs(b)).ToList()) Call(b, "OnPostRender");
			RunCoroutines(true);
			foreach (var c in Live().OfType<ITimed>().ToList()) c.Advance(Time.deltaTime);
			DestroyPending();
			Input.EndFrame();
		}

		/// <summary>Runs frames for the given seconds of game time.</summary>
		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f && !QuitRequested; t += Time.fixedDeltaTime) Step();
		}

		/// <summary>Every live component of that type, active or not, in creation order.</summary>
		public static T[] All<T>() where T : Component { return Live().OfType<T>().ToArray(); }

		internal static IEnumerable<Component> Live() { return Components.Where(c => !c.destroyed && !c.gameObject.IsAsset); }

		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy && !b.gameObject.IsAsset; }

		static void StartNew()
		{
			foreach (var b in Components.OfType<MonoBehaviour>().Where(b => !b.started && Runs(b)).ToList())
			{
				b.started = true;
				Call(b, "Start");
			}
		}

		static void Call(string method)
		{
			foreach (var b in Components.OfType<MonoBehaviour>().Where(b => b.started).ToList())
				if (Runs(b)) Call(b, method);
		}

		static void Call(MonoBehaviour b, string method)
		{
			Invoke(b, Find(b.GetType(), method, 0), null);
		}

		/// <summary>As in Unity, an exception in a script is logged and the frame goes on.</summary>
		static void Invoke(MonoBehaviour b, MethodInfo m, object[] args)
		{
			if (m == null) return;
			try { m.Invoke(b, args); }
			catch (TargetInvocationException e)
			{
				var inner = e.InnerException;
				Log("Exception: " + inner.GetType().Name + ": " + inner.Message + " in " + b.GetType().Name + "." + m.Name + (inner.StackTrace == null ? "" : " " + inner.StackTrace.Split('\n')[0].Trim()));
			}
		}

		static readonly Dictionary<Tuple<Type, string, int>, MethodInfo> Methods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();

		static MethodInfo Find(Type type, string name, int args)
		{
			var key = Tuple.Create(type, name, args);
			MethodInfo m;
			if (Methods.TryGetValue(key, out m)) return m;
			for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
			return Methods[key] = m;
		}

		/// <summary>Calls the named method, with no argument or with value, on every script of the object.</summary>
		internal static bool Send(GameObject go, string method, object value)
		{
			bool received = false;
			foreach (var b in go.components.OfType<MonoBehaviour>().Where(b => !b.destroyed).ToList())
				received |= Send(b, method, value);
			return received;
		}

		static bool Send(MonoBehaviour b, string method, object value)
		{
			var m = Find(b.GetType(), method, 1);
			if (m != null && (value != null || Find(b.GetType(), method, 0) == null)) { Invoke(b, m, new[] { value }); return true; }
			m = Find(b.GetType(), method, 0);
			Invoke(b, m, null);
			return m != null;
		}

		internal static void OnAdded(Component c)
		{
			var b = c as MonoBehaviour;
			if (b == null) return;
			if (_building || !b.gameObject.activeInHierarchy || b.gameObject.IsAsset) Unwoken.Add(b);
			else Wake(b);
		}

		static void Wake(MonoBehaviour b)
		{
			b.awoken = true;
			Call(b, "Awake");
		}

		static void WakeUnwoken()
		{
			foreach (var b in Unwoken.ToList())
				if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy && !b.gameObject.IsAsset)
				{
					Unwoken.Remove(b);
					Wake(b);
				}
		}

		internal static void OnActivityChanged(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (now == wasActive || _building) return;
			if (now) WakeUnwoken();
			else
				foreach (var t in go.SelfAndDescendants())
					foreach (var b in t.gameObject.components.OfType<MonoBehaviour>()) b.StopAllCoroutines();
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (var c in Coroutines.ToList())
				if (c.Ready(endOfFrame)) c.Step();
			Coroutines.RemoveAll(c => c.done);
		}

		static void DestroyPending()
		{
			foreach (var o in PendingDestroys.ToList())
			{
				if (o.destroyed) continue;
				var go = o as GameObject;
				if (go == null) { Kill((Component)o); continue; }
				foreach (var t in go.SelfAndDescendants().ToList())
				{
					foreach (var c in t.gameObject.components.ToList()) Kill(c);
					t.gameObject.destroyed = true;
				}
				go.transform.SetParentLocal(null);
			}
			PendingDestroys.Clear();
			Components.RemoveAll(c => c.destroyed);
		}

		static void Kill(Component c)
		{
			var b = c as MonoBehaviour;
			if (b != null) b.StopAllCoroutines();
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}
	}

	/// <summary>State that runs down with game time (animations, sounds).</summary>
	internal interface ITimed { void Advance(float dt); }
}
