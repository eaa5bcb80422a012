// Stand-in for the Unity player loop, written for this project: life cycle messages by name, the
// frame (1/60 s of game time), Invoke, coroutines, deferred Destroy and scene loading through
// builders that the host registers. Not a Unity API; the host and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;
		internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
		internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly List<Action> nextFrame = new List<Action>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static bool building;
		internal static string pendingLevel;

		/// <summary>Where logs, scene loads and the like are printed.</summary>
		public static TextWriter Out = Console.Out;
		/// <summary>Errors logged so far (exceptions in scripts, missing receivers, LogError).</summary>
		public static int ErrorCount;
		/// <summary>Scene loads so far.</summary>
		public static int Loads;
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested;
		/// <summary>What GUILayout.Label drew in the last frame's OnGUI.</summary>
		public static readonly List<string> GuiText = new List<string>();

		internal class PendingInvoke { public MonoBehaviour owner; public string method; public float due, rate; }

		public static void Register(string scene, Action builder) { builders[scene] = builder; }

		/// <summary>A fresh start: no scene, time 0, the save kept in prefsFile.</summary>
		public static void Reset(string prefsFile)
		{
			foreach (var go in sceneObjects.ToArray()) go.destroyed = true;
			sceneObjects.Clear(); invokes.Clear(); coroutines.Clear(); destroys.Clear(); nextFrame.Clear(); GuiText.Clear();
			ErrorCount = 0; QuitRequested = false; pendingLevel = null; building = false;
			Time.Reset();
			Input.Reset();
			RenderSettings.Reset();
			Physics.Reset();
			Animation.Reset();
			Application.loadedLevelName = "";
			PlayerPrefs.Open(prefsFile);
		}

		/// <summary>Loads the scene now, as Unity does at the end of a frame.</summary>
		public static void LoadLevel(string scene)
		{
			pendingLevel = null;
			foreach (var go in sceneObjects.Where(g => g.transform.parent == null).ToArray()) DestroyNow(go);
			sceneObjects.RemoveAll(g => !g.isAsset);
			invokes.Clear(); coroutines.Clear(); destroys.Clear();
			Application.loadedLevelName = scene;
			Loads++;
			Time.timeSinceLevelLoad = 0;
			Out.WriteLine("[scene] " + scene + (builders.ContainsKey(scene) ? "" : " (no builder: empty scene)"));
			if (!builders.TryGetValue(scene, out var build)) return;
			building = true;
			try { build(); }
			finally { building = false; }
			foreach (var go in sceneObjects.Where(g => g.transform.parent == null && !g.isAsset).ToArray()) WakeTree(go);
			// What the scene's Awake calls destroyed is gone before the first frame: it never starts.
			DestroyDue();
		}

		/// <summary>Makes an object (and its children) a prefab: an asset outside the scene.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			foreach (var t in Descendants(go)) { t.isAsset = true; sceneObjects.Remove(t); }
			return go;
		}

		/// <summary>Runs action at the start of the next frame.</summary>
		public static void NextFrame(Action action) { nextFrame.Add(action); }

		/// <summary>Runs the game for the given seconds of frames.</summary>
		public static void Run(float seconds)
		{
			int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / FrameTime));
			for (int i = 0; i < frames && !QuitRequested; i++) Step();
		}

		public static void Step()
		{
			var actions = nextFrame.ToArray();
			nextFrame.Clear();
			foreach (var a in actions) Guard(a);
			// Start runs before a behaviour's first physics step, and for what the physics step made, before its Update.
			StartNew(Behaviours().ToArray());
			// One physics step each frame, where Unity runs fixed steps that may come none or
			// several times a frame.
			Physics.Step();
			var live = Behaviours().ToArray();
			StartNew(live);
			foreach (var mb in live) if (Alive(mb)) Call(mb, "Update");
			RunInvokes();
			RunCoroutines();
			foreach (var mb in live) if (Alive(mb)) Call(mb, "LateUpdate");
			// Animations advance after LateUpdate here. Unity updates them between Update and
			// LateUpdate, so LateUpdate here reads the times of the frame before.
			Animation.StepAll(Time.deltaTime);
			GuiText.Clear();
			// OnGUI runs once a frame here; Unity may call it several times a frame, once per GUI
			// event.
			foreach (var mb in live) if (Alive(mb)) Call(mb, "OnGUI");
			EndOfFrame();
			Time.Advance();
		}

		static void StartNew(MonoBehaviour[] behaviours)
		{
			foreach (var mb in behaviours)
				if (!mb.started && Alive(mb)) { mb.started = true; Call(mb, "Start"); }
		}

		/// <summary>Deferred destroys and a pending scene load, as at the end of a Unity frame.</summary>
		public static void EndOfFrame()
		{
			DestroyDue();
			if (pendingLevel != null) LoadLevel(pendingLevel);
		}

		static void DestroyDue()
		{
			float now = Time.time;
			var due = destroys.Where(d => d.Value <= now).ToArray();
			if (due.Length == 0) return;
			destroys.RemoveAll(d => d.Value <= now);
			foreach (var d in due) if (d.Key) DestroyNow(d.Key);
		}

		static bool Alive(MonoBehaviour mb) { return !mb.IsDead && mb.enabled && mb.gameObject.activeInHierarchy && mb.awoken; }

		internal static IEnumerable<MonoBehaviour> Behaviours()
		{
			foreach (var go in sceneObjects.ToArray())
				if (!go.IsDead && go.activeInHierarchy)
					foreach (var c in go.components.ToArray())
						if (c is MonoBehaviour mb) yield return mb;
		}

		internal static IEnumerable<GameObject> Descendants(GameObject go)
		{
			yield return go;
			foreach (var c in go.transform.children.ToArray())
				foreach (var d in Descendants(c.gameObject)) yield return d;
		}

		// ---- life cycle ----

		internal static void WakeTree(GameObject root)
		{
			if (root.activeInHierarchy) ActivationChanged(root, true);
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			if (building || go.isAsset) return;
			if (!nowActive) Physics.Forget(go);
			foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
			{
				if (mb.IsDead) continue;
				if (nowActive)
				{
					if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
					if (mb.enabled && !mb.IsDead) Call(mb, "OnEnable");
				}
				else if (mb.awoken)
				{
					if (mb.enabled) Call(mb, "OnDisable");
					coroutines.RemoveAll(c => c.owner == (object)mb);
				}
			}
			foreach (var c in go.transform.children.ToArray())
				if (c.gameObject.activeOwn) ActivationChanged(c.gameObject, nowActive);
		}

		internal static void ComponentAdded(Component c)
		{
			if (c is MonoBehaviour mb && !building && !c.gameObject.isAsset && c.gameObject.activeInHierarchy)
			{
				mb.awoken = true;
				Call(mb, "Awake");
				if (mb.enabled) Call(mb, "OnEnable");
			}
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var m)) return m;
			for (var t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return methods[(type, name)] = m;
		}

		/// <summary>Calls a method by name, as Unity does, logging what it throws; false when there is none.</summary>
		public static bool Call(MonoBehaviour mb, string name, params object[] args)
		{
			var m = FindMethod(mb.GetType(), name);
			if (m == null) return false;
			var pars = m.GetParameters();
			try
			{
				object result = m.Invoke(mb, pars.Length == 0 ? null : args.Length == pars.Length ? args : null);
				if (result is IEnumerator e) StartCoroutine(mb, e, null);
			}
			catch (TargetInvocationException ex) { LogException(ex.InnerException); }
			catch (Exception ex) { LogException(ex); }
			return true;
		}

		internal static void SendMessage(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			if (go.activeInHierarchy)
				foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
				{
					var m = FindMethod(mb.GetType(), name);
					if (m == null || mb.IsDead) continue;
					received = true;
					var pars = m.GetParameters();
					if (pars.Length == 1 && !(hasValue ? value == null ? !pars[0].ParameterType.IsValueType : pars[0].ParameterType.IsInstanceOfType(value) : false))
					{
						LogError("Failed to call function " + name + " of class " + mb.GetType().Name + (hasValue ? ": the argument " + value + " is not a " + pars[0].ParameterType.Name : ": calling with no parameters but the function requires one."));
						continue;
					}
					Call(mb, name, value);
				}
			if (!received && options == SendMessageOptions.RequireReceiver)
				LogError("SendMessage " + name + " has no receiver!");
		}

		internal static void Guard(Action a)
		{
			try { a(); }
			catch (Exception ex) { LogException(ex is TargetInvocationException t ? t.InnerException : ex); }
		}

		internal static void LogException(Exception ex) { LogError(ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace); }
		internal static void LogError(string message) { ErrorCount++; Out.WriteLine("[error] " + message); }

		// ---- invokes and coroutines ----

		static void RunInvokes()
		{
			foreach (var inv in invokes.OrderBy(i => i.due).ToArray())
			{
				if (inv.due > Time.time || !invokes.Contains(inv)) continue;
				if (inv.owner.IsDead) { invokes.Remove(inv); continue; }
				if (inv.rate > 0) inv.due += inv.rate; else invokes.Remove(inv);
				if (!Call(inv.owner, inv.method)) LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			var co = new Coroutine { owner = owner, method = method };
			co.stack.Push(routine);
			coroutines.Add(co);
			Resume(co);
			return co;
		}

		static void RunCoroutines()
		{
			foreach (var co in coroutines.ToArray())
			{
				if (!coroutines.Contains(co)) continue;
				if (co.owner.IsDead) { coroutines.Remove(co); continue; }
				if (co.waitFor != null ? co.waitFor.done : co.resumeFrame > 0 ? co.resumeFrame <= Time.frameCount : co.resumeAt <= Time.time) Resume(co);
			}
		}

		static void Resume(Coroutine co)
		{
			co.waitFor = null;
			co.resumeAt = co.resumeFrame = 0;
			while (co.stack.Count > 0)
			{
				bool more;
				try { more = co.stack.Peek().MoveNext(); }
				catch (Exception ex) { LogException(ex); more = false; co.stack.Clear(); }
				if (!coroutines.Contains(co)) { co.done = true; return; }
				if (!more) { co.stack.Pop(); continue; }
				object y = co.stack.Peek().Current;
				if (y is IEnumerator inner) { co.stack.Push(inner); continue; }
				if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
				else if (y is Coroutine other) co.waitFor = other.done ? null : other;
				else co.resumeFrame = Time.frameCount + 1;
				return;
			}
			co.done = true;
			coroutines.Remove(co);
		}

		// ---- destroy ----

		internal static void ScheduleDestroy(Object obj, float t) { destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				foreach (var c in go.transform.children.ToArray()) DestroyNow(c.gameObject);
				bool wasActive = go.activeInHierarchy && !go.isAsset;
				foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
				{
					if (!mb.awoken || !wasActive) continue;
					if (mb.enabled) Call(mb, "OnDisable");
					Call(mb, "OnDestroy");
				}
				if (go.transform.parentOwn != null) go.transform.parentOwn.children.Remove(go.transform);
				foreach (var c in go.components) c.destroyed = true;
				go.destroyed = true;
				sceneObjects.Remove(go);
			}
			else if (obj is Component c)
			{
				if (c is Transform) { LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
				if (c is MonoBehaviour mb && mb.awoken && c.gameObject.activeInHierarchy)
				{
					if (mb.enabled) Call(mb, "OnDisable");
					Call(mb, "OnDestroy");
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
			if (obj is MonoBehaviour || obj is GameObject)
			{
				invokes.RemoveAll(i => i.owner.IsDead);
				coroutines.RemoveAll(co => co.owner.IsDead);
			}
		}
	}
}
