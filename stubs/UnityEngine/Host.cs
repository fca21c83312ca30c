// Engine stand-in: the frame loop that plays Unity's part - lifecycle messages, coroutines, Invoke,
// deferred Destroy, scene loading, input state, the log. Not a Unity API; the start program
// (stubs/Player) and the tests drive the game through it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal sealed class MessageSet
		{
			public MethodInfo Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnGUI, OnDisable, OnDestroy,
				OnWillRenderObject, OnRenderImage, OnApplicationQuit;
		}
		sealed class InvokeEntry
		{
			public MonoBehaviour target; public string method; public float time; public float rate; public bool cancelled;
		}
		sealed class LoadRequest { public string name; public bool additive; public AsyncOperation op; }

		static readonly Dictionary<Type, MessageSet> messageSets = new Dictionary<Type, MessageSet>();
		static readonly Dictionary<string, (string name, Action build)> scenes = new Dictionary<string, (string, Action)>(StringComparer.OrdinalIgnoreCase);
		static List<GameObject> objects = new List<GameObject>();
		static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		// The awoken behaviours that have each per-frame message (in awaking order), and those not started yet
		// that may run.
		static List<MonoBehaviour> pendingStart = new List<MonoBehaviour>(), fixedUpdates = new List<MonoBehaviour>(),
			updates = new List<MonoBehaviour>(), lateUpdates = new List<MonoBehaviour>(), renders = new List<MonoBehaviour>(), guis = new List<MonoBehaviour>();
		// Objects by tag (the tag they were given; FindWithTag checks it is still theirs), "Untagged" left out.
		static Dictionary<string, List<GameObject>> tagged = new Dictionary<string, List<GameObject>>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<InvokeEntry> invokes = new List<InvokeEntry>();
		static List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
		static List<LoadRequest> loads = new List<LoadRequest>();
		static List<GameObject> loadingCreated;
		static bool quitRequested, quitCancelled, destroyedSome;

		/// <summary>True while a scene builder runs: components wait for the scene's Awake pass.</summary>
		public static bool Loading { get; private set; }
		public static long FrameCount { get; private set; }
		public static bool HasQuit { get; private set; }
		public static string LoadedLevelName { get; internal set; } = "";
		internal static float LevelLoadTime;

		// ---- the log --------------------------------------------------------------------------
		public static readonly List<string> LogLines = new List<string>();
		public static int ErrorCount { get; private set; }
		public static int ExceptionCount { get; private set; }
		/// <summary>Write the log to standard output as it happens.</summary>
		public static bool Echo = true;

		internal static void Write(LogType type, string message)
		{
			if (type == LogType.Error || type == LogType.Assert) ErrorCount++;
			if (type == LogType.Exception) ExceptionCount++;
			string line = "[" + type + "] " + message;
			LogLines.Add(line);
			if (Echo) Console.WriteLine(line);
		}

		// ---- scenes -----------------------------------------------------------------------------
		/// <summary>Registers the placeholder builder of a scene; scene names match case-insensitively.</summary>
		public static void RegisterScene(string name, Action build) { scenes[name] = (name, build); }

		/// <summary>A prefab template: holds components, gets no messages and no lookup finds it.</summary>
		public static GameObject Prefab(string name)
		{
			var go = new GameObject(name);
			go.templateRoot = true;
			return go;
		}

		/// <summary>Throws everything away and starts the game again from the named scene.</summary>
		public static void Boot(string firstScene)
		{
			Reset();
			Write(LogType.Log, "Host: loading scene " + firstScene);
			Build(firstScene, false);
		}

		public static void Reset()
		{
			StaticState.Restore();
			foreach (var go in objects) go.MarkDestroyed();
			objects = new List<GameObject>();
			behaviours = new List<MonoBehaviour>();
			pendingStart = new List<MonoBehaviour>(); fixedUpdates = new List<MonoBehaviour>(); updates = new List<MonoBehaviour>();
			lateUpdates = new List<MonoBehaviour>(); renders = new List<MonoBehaviour>(); guis = new List<MonoBehaviour>();
			tagged = new Dictionary<string, List<GameObject>>();
			coroutines = new List<Coroutine>();
			invokes = new List<InvokeEntry>();
			destroyQueue = new List<(Object, float)>();
			loads = new List<LoadRequest>();
			loadingCreated = null;
			Loading = false;
			quitRequested = quitCancelled = HasQuit = false;
			FrameCount = 0;
			LoadedLevelName = "";
			LevelLoadTime = 0f;
			LogLines.Clear();
			ErrorCount = ExceptionCount = 0;
			Time.ResetClock();
			Input.Reset();
			GUI.Reset();
			Screen.Reset();
			Random.seed = 0;
		}

		internal static AsyncOperation RequestLoad(string name, bool additive, bool async)
		{
			var op = new AsyncOperation();
			if (!scenes.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				op.Complete();
				return op;
			}
			loads.Add(new LoadRequest { name = name, additive = additive, op = async ? op : null });
			return op;
		}

		static void Build(string name, bool additive)
		{
			var scene = scenes[name];
			if (!additive)
			{
				foreach (var go in objects.ToArray())
					if (go.IsLive && go.transform.parentRef == null && !go.dontDestroy) DestroyNow(go);
				LoadedLevelName = scene.name;
				LevelLoadTime = Time.time;
			}
			var created = loadingCreated = new List<GameObject>();
			Loading = true;
			try { scene.build(); }
			catch (Exception e) { Debug.LogException(e); }
			finally { Loading = false; loadingCreated = null; }
			Write(LogType.Log, "Host: scene " + scene.name + " built" + (additive ? " (additive)" : ""));
			foreach (var go in created)
				if (go.IsLive && go.activeInHierarchy)
					foreach (var c in go.components.ToArray()) Awaken(c);
		}

		// ---- objects and messages ---------------------------------------------------------------
		internal static void Register(GameObject go)
		{
			objects.Add(go);
			if (Loading) loadingCreated.Add(go);
		}

		internal static IEnumerable<GameObject> LiveObjects()
		{
			for (int i = 0; i < objects.Count; i++)
			{
				var go = objects[i];
				if (go.IsLive) yield return go;
			}
		}

		internal static void Tagged(GameObject go)
		{
			if (go.tag == "Untagged") return;
			if (!tagged.TryGetValue(go.tag, out var list)) tagged[go.tag] = list = new List<GameObject>();
			list.Add(go);
		}

		/// <summary>The live objects that carry the tag, in the order they were given it.</summary>
		internal static IEnumerable<GameObject> WithTag(string tag)
		{
			if (tag == "Untagged") { foreach (var go in LiveObjects()) if (go.tag == tag) yield return go; yield break; }
			if (!tagged.TryGetValue(tag, out var list)) yield break;
			for (int i = 0; i < list.Count; i++)
				if (list[i].tag == tag && list[i].IsLive) yield return list[i];
		}

		/// <summary>Every live GameObject, for the start program and the tests.</summary>
		public static IEnumerable<GameObject> AllObjects() { return LiveObjects().ToArray(); }

		static MessageSet MessagesOf(Type t)
		{
			if (messageSets.TryGetValue(t, out var set)) return set;
			set = new MessageSet();
			foreach (var f in typeof(MessageSet).GetFields())
				f.SetValue(set, Messages.Find(t, f.Name, f.Name == "OnRenderImage"));
			if (set.OnRenderImage != null && set.OnRenderImage.GetParameters().Length != 2) set.OnRenderImage = null;
			messageSets[t] = set;
			return set;
		}

		static void Call(MonoBehaviour mb, MethodInfo m, params object[] args)
		{
			if (m == null) return;
			try
			{
				object r = m.Invoke(mb, args.Length == 0 ? null : args);
				if (r is System.Collections.IEnumerator e && m.Name == "Start") mb.StartCoroutine(e);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		static MessageSet Of(MonoBehaviour mb) { return mb.messages ?? (mb.messages = MessagesOf(mb.GetType())); }

		internal static void Awaken(Component c)
		{
			if (!(c is MonoBehaviour mb) || mb.awoken || mb.destroyed) return;
			mb.awoken = true;
			behaviours.Add(mb);
			var set = Of(mb);
			pendingStart.Add(mb);
			if (set.FixedUpdate != null) fixedUpdates.Add(mb);
			if (set.Update != null) updates.Add(mb);
			if (set.LateUpdate != null) lateUpdates.Add(mb);
			if (set.OnWillRenderObject != null || set.OnRenderImage != null) renders.Add(mb);
			if (set.OnGUI != null) guis.Add(mb);
			Call(mb, set.Awake);
			if (mb.EnabledFlag && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, set.OnEnable);
		}

		internal static void ActivationChanged(GameObject go, bool active)
		{
			if (Loading) return;
			foreach (var c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
				if (active)
				{
					if (!mb.awoken) Awaken(mb);
					else if (mb.EnabledFlag)
					{
						if (!mb.started) pendingStart.Add(mb);
						Call(mb, Of(mb).OnEnable);
					}
				}
				else if (mb.awoken)
				{
					foreach (var co in mb.coroutines) co.finished = true;
					if (mb.EnabledFlag) Call(mb, Of(mb).OnDisable);
				}
			}
			foreach (var child in go.transform.children.ToArray())
				if (child.gameObject.activeSelfFlag) ActivationChanged(child.gameObject, active);
		}

		internal static void EnabledChanged(MonoBehaviour mb, bool enabled)
		{
			if (!mb.awoken || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
			var set = Of(mb);
			if (enabled && !mb.started) pendingStart.Add(mb);
			Call(mb, enabled ? set.OnEnable : set.OnDisable);
		}

		internal static Type FindType(string name)
		{
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				var t = asm.GetType(name) ?? asm.GetType("UnityEngine." + name);
				if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
			}
			return null;
		}

		// ---- destruction ------------------------------------------------------------------------
		internal static void ScheduleDestroy(Object obj, float time) { destroyQueue.Add((obj, time)); }

		internal static void DestroyNow(Object obj)
		{
			if (!Object.Alive(obj)) return;
			destroyedSome = true;
			if (obj is GameObject go)
			{
				if (go.IsLive && go.activeInHierarchy) ForEachBehaviour(go, mb => { if (mb.EnabledFlag) Call(mb, Of(mb).OnDisable); });
				if (go.IsLive) ForEachBehaviour(go, mb => Call(mb, Of(mb).OnDestroy));
				if (go.transform.parentRef != null) go.transform.parentRef.children.Remove(go.transform);
				go.transform.parentRef = null;
				MarkTree(go);
			}
			else if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not allowed.");
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb && mb.awoken && c.gameObject.IsLive)
				{
					if (mb.EnabledFlag && c.gameObject.activeInHierarchy) Call(mb, Of(mb).OnDisable);
					Call(mb, Of(mb).OnDestroy);
				}
				c.gameObject.components.Remove(c);
				c.MarkDestroyed();
			}
			else obj.MarkDestroyed();
		}

		static void ForEachBehaviour(GameObject go, Action<MonoBehaviour> action)
		{
			foreach (var c in go.components.ToArray())
				if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) action(mb);
			foreach (var child in go.transform.children.ToArray()) ForEachBehaviour(child.gameObject, action);
		}

		static void MarkTree(GameObject go)
		{
			foreach (var child in go.transform.children.ToArray()) MarkTree(child.gameObject);
			go.MarkDestroyed();
		}

		// ---- coroutines and Invoke --------------------------------------------------------------
		internal static void Track(Coroutine c) { coroutines.Add(c); }

		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
		{
			invokes.Add(new InvokeEntry { target = mb, method = method, time = Time.time + time, rate = rate });
		}
		internal static void CancelInvoke(MonoBehaviour mb, string method)
		{
			foreach (var e in invokes) if (e.target == (object)mb && (method == null || e.method == method)) e.cancelled = true;
		}
		internal static bool IsInvoking(MonoBehaviour mb, string method)
		{
			return invokes.Any(e => !e.cancelled && e.target == (object)mb && (method == null || e.method == method));
		}

		// ---- the frame --------------------------------------------------------------------------
		// Only live objects' behaviours are awoken, and destroying an object marks its components.
		static bool Runs(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.EnabledFlag && mb.gameObject.activeInHierarchy;
		}

		/// <summary>Runs one frame of 1/60 s.</summary>
		public static void Step()
		{
			if (HasQuit) return;
			FrameCount++;
			// Time moves on by one whole frame, and the FixedUpdate pass below runs once per frame
			// while timeScale is above zero, where Unity runs FixedUpdate as many times as its
			// fixed timestep fits into the elapsed time, zero or more.
			Time.Advance();

			foreach (var mb in pendingStart.ToArray())
				if (!mb.started && Runs(mb)) { mb.started = true; Call(mb, Of(mb).Start); }
			// One that cannot run yet is put back when it is activated or enabled.
			pendingStart.RemoveAll(mb => mb.started || !Runs(mb));
			// Only the behaviours started above (those awake when the frame began) get the updates.
			if (Time.timeScale > 0f)
				foreach (var mb in fixedUpdates.ToArray()) if (mb.started && Runs(mb)) Call(mb, Of(mb).FixedUpdate);
			// Only a left-button press becomes a message here, OnMouseDown; Unity also sends
			// OnMouseUp, OnMouseDrag, OnMouseEnter, OnMouseOver and OnMouseExit.
			if (Input.GetKeyDown("mouse 0")) MouseDown();
			foreach (var mb in updates.ToArray()) if (mb.started && Runs(mb)) Call(mb, Of(mb).Update);

			foreach (var e in invokes.ToArray())
			{
				if (e.cancelled || e.target.destroyed) { e.cancelled = true; continue; }
				if (Time.time < e.time) continue;
				if (e.rate >= 0f) e.time += Math.Max(e.rate, 0.0001f); else e.cancelled = true;
				MethodInfo m = Messages.Find(e.target.GetType(), e.method, false);
				if (m == null || m.GetParameters().Length != 0) Debug.LogError("Trying to Invoke method: " + e.target.GetType().Name + "." + e.method + " couldn't be called.");
				else Messages.Call(e.target, m, null);
			}
			invokes.RemoveAll(e => e.cancelled);

			foreach (var c in coroutines.ToArray())
				if (!c.finished && !c.owner.destroyed && c.Ready()) c.Step();
			foreach (var c in coroutines)
			{
				if (c.owner.destroyed) c.finished = true;
				if (c.finished) c.owner.coroutines.Remove(c);
			}
			coroutines.RemoveAll(c => c.finished);

			foreach (var mb in lateUpdates.ToArray()) if (mb.started && Runs(mb)) Call(mb, Of(mb).LateUpdate);

			foreach (var mb in renders.ToArray())
			{
				// Every running behaviour that defines these messages gets them each frame; Unity
				// calls OnWillRenderObject only for objects with a renderer that a camera sees,
				// and OnRenderImage only on scripts on a camera, passing that camera's image
				// rather than two new blank textures.
				if (!Runs(mb)) continue;
				var set = Of(mb);
				if (set.OnWillRenderObject != null) Call(mb, set.OnWillRenderObject);
				if (set.OnRenderImage != null) Call(mb, set.OnRenderImage, new RenderTexture(Screen.width, Screen.height, 0), new RenderTexture(Screen.width, Screen.height, 0));
			}

			GUI.BeginFrame();
			// OnGUI runs once per frame here; Unity calls it several times a frame, once for each
			// GUI event such as layout, repaint and input.
			foreach (var mb in guis.ToArray()) if (Runs(mb)) Call(mb, Of(mb).OnGUI);
			GUI.EndFrame();

			EndOfFrame();
			Input.EndFrame();
		}

		/// <summary>The left button went down: OnMouseDown to the nearest collider under the pointer, seen from the main camera.</summary>
		static void MouseDown()
		{
			Camera cam = Camera.main;
			if (cam == null) return;
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			GameObject nearest = null;
			float distance = float.PositiveInfinity;
			// Each collider is tested as its axis-aligned bounds box, not its real shape, and with
			// no layer check, while Unity's mouse events skip the Ignore Raycast layer.
			foreach (var go in AllObjects())
				foreach (var col in go.GetComponents<Collider>())
					if (col.Raycast(ray, out RaycastHit hit, distance)) { distance = hit.distance; nearest = go; }
			if (nearest != null) Messages.Send(nearest, "OnMouseDown", null, false, SendMessageOptions.DontRequireReceiver);
		}

		static void DestroyDue()
		{
			if (destroyQueue.Count == 0) return;
			var due = destroyQueue.Where(d => d.time <= Time.time).ToArray();
			destroyQueue.RemoveAll(d => d.time <= Time.time);
			foreach (var d in due) DestroyNow(d.obj);
		}

		static void EndOfFrame()
		{
			DestroyDue();
			// Each requested load, synchronous or asynchronous, is built at the end of the frame
			// it was requested in, where an asynchronous load in Unity takes further frames; one
			// held back by allowSceneActivation waits at progress 0.9, as in Unity.
			foreach (var req in loads.ToArray())
			{
				if (req.op != null && !req.op.allowSceneActivation) { req.op.progress = 0.9f; continue; }
				loads.Remove(req);
				Build(req.name, req.additive);
				if (req.op != null) req.op.Complete();
			}
			// What a new scene's Awake destroyed (a duplicate singleton) is gone before its first frame.
			DestroyDue();

			if (destroyedSome)
			{
				destroyedSome = false;
				objects.RemoveAll(o => o.destroyed);
				foreach (var list in tagged.Values) list.RemoveAll(o => o.destroyed);
				foreach (var list in new[] { behaviours, pendingStart, fixedUpdates, updates, lateUpdates, renders, guis }) list.RemoveAll(b => b.destroyed);
			}

			if (quitRequested)
			{
				quitRequested = quitCancelled = false;
				foreach (var mb in behaviours.ToArray()) if (mb.gameObject.IsLive) Call(mb, Of(mb).OnApplicationQuit);
				if (!quitCancelled) { HasQuit = true; Write(LogType.Log, "Host: the application quit"); }
			}
		}

		internal static void RequestQuit() { quitRequested = true; }
		internal static void CancelQuit() { quitCancelled = true; }

		/// <summary>A quit request from outside, as when the player closes the window.</summary>
		public static void Quit() { quitRequested = true; }
	}
}
