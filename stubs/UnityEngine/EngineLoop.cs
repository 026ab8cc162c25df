// The stand-in's own driver (not an engine API): runs frames of the engine loop and keeps the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static partial class EngineLoop
	{
		/// <summary>Length of one frame in seconds (unscaled); Time.deltaTime is this × Time.timeScale.</summary>
		public const float frameTime = 1f / 30f;
		/// <summary>Rethrow exceptions from message methods, coroutines and invokes instead of logging them.</summary>
		public static bool throwOnException;
		/// <summary>Raised with the level name when Application.LoadLevel completes.</summary>
		public static event Action<string> onLevelLoaded;
		/// <summary>Every level name requested by LoadLevel, in order (the last one is the loaded level).</summary>
		public static readonly List<string> loadedLevels = new List<string>();

		internal static readonly List<GameObject> sObjects = new List<GameObject>();
		internal static readonly List<Component> sComponents = new List<Component>();
		internal static readonly List<Component> sPendingStart = new List<Component>();
		internal static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
		internal static readonly List<Invocation> sInvokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, double>> sDestroyQueue = new List<KeyValuePair<Object, double>>();
		static readonly List<string> sLevelRequests = new List<string>();
		static readonly List<AsyncOperation> sLevelOps = new List<AsyncOperation>();
		static readonly List<string> sLevelNames = new List<string>();

		static partial void ResetInput();
		static partial void BeginFrameInput();
		static partial void EndFrameInput();

		#region Driving
		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) Frame();
		}
		public static void RunSeconds(float seconds) { Step(FramesFor(seconds)); }
		public static bool RunUntil(Func<bool> pCondition, float pMaxSeconds)
		{
			for (int i = FramesFor(pMaxSeconds); i > 0; i--)
			{
				if (pCondition()) return true;
				Step();
			}
			return pCondition();
		}
		static int FramesFor(float seconds) { return (int)Math.Ceiling(seconds / frameTime - 1e-4); }

		/// <summary>Sends a message (e.g. "OnApplicationPause", true) to every active object's components.</summary>
		public static void SendToAll(string pMessage, object pArg = null)
		{
			foreach (Component c in sComponents.ToArray()) if (c && c.mGameObject.activeInHierarchy) Send(c, pMessage, pArg);
		}

		/// <summary>Destroys every object (also DontDestroyOnLoad ones) and clears time, level, queues and input.</summary>
		public static void Reset()
		{
			bool rethrow = throwOnException;
			throwOnException = false;
			try
			{
				// OnDestroy may make new objects: destroy until none are left.
				for (int i = 0; i < 10 && sObjects.Count > 0; i++)
					foreach (GameObject g in sObjects.ToArray()) if (g.transform.mParent == null) DestroyNow(g);
			}
			finally { throwOnException = rethrow; }
			sObjects.Clear();
			sComponents.Clear();
			sPendingStart.Clear();
			sCoroutines.Clear();
			sInvokes.Clear();
			sDestroyQueue.Clear();
			sLevelRequests.Clear();
			sLevelOps.Clear();
			sLevelNames.Clear();
			loadedLevels.Clear();
			Application.Reset();
			Time.Reset();
			Resources.Reset();
			ResetInput();
		}

		static void Frame()
		{
			Time.Advance();
			BeginFrameInput();
			RunStarts();
			// FixedUpdate runs exactly once per frame here, whereas Unity runs it zero or more
			// times per frame on its own fixed timestep.
			Broadcast("FixedUpdate");
			Broadcast("Update");
			RunCoroutines(false);
			RunInvokes();
			Broadcast("LateUpdate");
			// OnGUI gets one call per frame here; Unity may call it several times a frame, once
			// per GUI event such as layout and repaint.
			Broadcast("OnGUI");
			EndFrameInput();
			RunCoroutines(true);
			RunDestroys();
			RunLevelLoad();
		}

		static void RunStarts()
		{
			for (int i = 0; i < sPendingStart.Count; i++)
			{
				Component c = sPendingStart[i];
				if (c.mDestroyed || c.mStarted || !c.mEnabledState) continue;
				c.mStarted = true;
				Send(c, "Start");
			}
			sPendingStart.RemoveAll(c => c.mDestroyed || c.mStarted);
		}

		// Only to what was enabled when the pass began: a behaviour enabled during it waits for the next frame.
		static void Broadcast(string message)
		{
			foreach (Component c in sComponents.FindAll(c => c.mStarted && c.mEnabledState))
				if (c.mEnabledState && !c.mDestroyed && !c.mDestroying) Send(c, message);
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in sCoroutines.ToArray())
			{
				if (!co.mOwner) co.Stop();
				if (!co.mDone && co.IsReady(endOfFrame)) co.Advance();
			}
			sCoroutines.RemoveAll(co => co.mDone);
		}
		#endregion

		#region Messages
		internal sealed class Method { public MethodInfo info; public int args; }
		static readonly Dictionary<(Type, string), Method> sMethods = new Dictionary<(Type, string), Method>();

		// The most-derived declaration with that name (any access level), fewest parameters first.
		internal static Method FindMethod(Type type, string name)
		{
			if (sMethods.TryGetValue((type, name), out Method found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int n = m.GetParameters().Length;
					if (m.Name == name && n <= 1 && !m.IsGenericMethodDefinition && (found == null || n < found.args))
						found = new Method { info = m, args = n };
				}
			sMethods[(type, name)] = found;
			return found;
		}

		internal static bool Send(Component c, string message, object arg = null)
		{
			Method m = FindMethod(c.GetType(), message);
			if (m == null) return false;
			// Any message method that returns IEnumerator starts as a coroutine here; Unity allows
			// this for Start and some event messages but rejects it for Awake and Update.
			if (Call(c, m, arg) is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
			return true;
		}

		internal static object Call(object target, Method m, object arg)
		{
			try { return m.info.Invoke(target, m.args == 0 ? null : new[] { arg }); }
			catch (Exception e)
			{
				Report(e is TargetInvocationException ? e.InnerException : e);
				return null;
			}
		}

		internal static void Report(Exception e)
		{
			if (throwOnException) ExceptionDispatchInfo.Capture(e).Throw();
			Debug.LogException(e);
		}
		#endregion

		#region Invoke
		internal sealed class Invocation { public MonoBehaviour target; public string method; public double time; public float rate; public bool cancelled; }

		internal static void AddInvoke(MonoBehaviour target, string method, float time, float rate)
		{
			sInvokes.Add(new Invocation { target = target, method = method, time = Time.sTime + time, rate = rate });
		}

		// Invokes fire on disabled or inactive components too, not on destroyed ones.
		static void RunInvokes()
		{
			foreach (Invocation i in sInvokes.ToArray())
			{
				if (i.cancelled || Time.sTime + 1e-5 < i.time) continue;
				if (!i.target) { i.cancelled = true; continue; }
				if (i.rate < 0f) i.cancelled = true;
				else i.time += Math.Max(i.rate, 1e-5f);
				Method m = FindMethod(i.target.GetType(), i.method);
				if (m == null || m.args > 0) Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
				else Call(i.target, m, null);
			}
			sInvokes.RemoveAll(i => i.cancelled);
		}
		#endregion

		#region Scene
		internal static void Register(GameObject g, Transform t)
		{
			sObjects.Add(g);
			sComponents.Add(t);
		}

		internal static void RefreshTree(GameObject g)
		{
			foreach (Component c in g.mComponents.ToArray()) c.Refresh();
			foreach (Transform t in g.transform.mChildren.ToArray()) RefreshTree(t.mGameObject);
		}

		internal static IEnumerable<Object> FindActive(Type type)
		{
			if (type.IsAssignableFrom(typeof(GameObject)))
			{
				foreach (GameObject g in sObjects.ToArray()) if (g && g.activeInHierarchy) yield return g;
				yield break;
			}
			foreach (Component c in sComponents.ToArray())
				if (type.IsInstanceOfType(c) && c && c.mGameObject.activeInHierarchy) yield return c;
		}

		// A name, or a path "A/B" matched from the object upwards ("/A/B" starts at a root).
		internal static GameObject FindGameObject(string path)
		{
			string[] parts = path.Trim('/').Split('/');
			foreach (GameObject g in sObjects)
			{
				if (!g.activeInHierarchy) continue;
				Transform t = g.transform;
				int i = parts.Length - 1;
				for (; i >= 0 && t != null && t.name == parts[i]; i--) t = t.mParent;
				if (i < 0 && (!path.StartsWith("/") || t == null)) return g;
			}
			return null;
		}

		internal static void QueueDestroy(Object obj, float delay)
		{
			sDestroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.sTime + delay));
		}

		static void RunDestroys()
		{
			for (bool any = true; any;)
			{
				any = false;
				foreach (KeyValuePair<Object, double> e in sDestroyQueue.ToArray())
				{
					if (Time.sTime + 1e-5 < e.Value) continue;
					sDestroyQueue.Remove(e);
					DestroyNow(e.Key);
					any = true;
				}
			}
		}

		// OnDisable then OnDestroy (the whole tree for a GameObject), then the objects count as null.
		internal static void DestroyNow(Object obj)
		{
			if (!obj || obj.mDestroying) return;
			if (obj is Component comp)
			{
				if (comp is Transform)
				{
					Debug.LogError("Destroying the transform component is not allowed.");
					return;
				}
				Finish(new List<Component> { comp });
				comp.mGameObject.mComponents.Remove(comp);
				return;
			}
			if (!(obj is GameObject g))
			{
				obj.mDestroyed = true;
				return;
			}
			List<GameObject> tree = new List<GameObject>();
			List<Component> comps = new List<Component>();
			foreach (Transform t in g.GetComponentsInChildren<Transform>(true))
			{
				tree.Add(t.mGameObject);
				t.mGameObject.mDestroying = true;
				comps.AddRange(t.mGameObject.mComponents);
			}
			Finish(comps);
			foreach (GameObject o in tree)
			{
				o.mDestroyed = true;
				sObjects.Remove(o);
			}
			g.transform.AttachTo(null);
		}

		static void Finish(List<Component> comps)
		{
			foreach (Component c in comps) c.mDestroying = true;
			foreach (Component c in comps)
				if (c.mEnabledState)
				{
					c.mEnabledState = false;
					Send(c, "OnDisable");
				}
			foreach (Component c in comps) if (c.mAwoken) Send(c, "OnDestroy");
			foreach (Component c in comps)
			{
				if (c is MonoBehaviour mb) mb.StopAllCoroutines();
				c.mDestroyed = true;
				sComponents.Remove(c);
			}
		}
		#endregion

		#region Levels
		internal static void RequestLevel(string name, AsyncOperation op)
		{
			sLevelRequests.Add(name);
			if (op != null) sLevelOps.Add(op);
		}

		internal static int LevelIndex(string name)
		{
			// Indices follow the order in which names are first seen, not a build list as in
			// Unity, and an unknown name is added rather than rejected.
			if (!sLevelNames.Contains(name)) sLevelNames.Add(name);
			return sLevelNames.IndexOf(name);
		}
		internal static string LevelName(int index) { return index >= 0 && index < sLevelNames.Count ? sLevelNames[index] : "Level" + index; }

		// The load happens at the end of the frame; of several requests the last one wins.
		static void RunLevelLoad()
		{
			if (sLevelRequests.Count == 0) return;
			foreach (GameObject g in sObjects.ToArray())
				if (g && g.transform.mParent == null && !g.mDontDestroy) DestroyNow(g);
			string name = sLevelRequests[sLevelRequests.Count - 1];
			loadedLevels.AddRange(sLevelRequests);
			sLevelRequests.Clear();
			Application.SetLevel(name, LevelIndex(name));
			// Every pending AsyncOperation finishes here, at the end of the frame that requested
			// the load, instead of progressing over later frames as in Unity.
			foreach (AsyncOperation op in sLevelOps) op.isDone = true;
			sLevelOps.Clear();
			onLevelLoaded?.Invoke(name);
		}
		#endregion
	}
}
