// Stand-in for the Unity engine: the player loop the host drives (frames, messages, coroutines, scenes, assets).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		public const float Step = 0.02f;

		public static Touch[] Touches = new Touch[0];
		public static Vector3 Acceleration;
		public static DeviceOrientation Orientation = DeviceOrientation.LandscapeLeft;
		public static List<string> Labels = new List<string>();
		public static List<string> Log = new List<string>();
		/// Exceptions thrown by scripts (each also written as an "Exception: ..." line).
		public static List<Exception> Errors = new List<Exception>();

		internal class InvokeEntry
		{
			internal MonoBehaviour target;
			internal string method;
			internal double due;
			internal float repeat;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		internal static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		internal static readonly List<Object> assets = new List<Object>();
		internal static readonly Dictionary<string, Object> assetPaths = new Dictionary<string, Object>();
		internal static readonly List<string> clicks = new List<string>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<string> levelNames = new List<string>();
		static readonly List<AsyncOperation> loadOps = new List<AsyncOperation>();
		static Action<string> defaultScene;
		static string pendingLevel;
		static bool inFrame;
		static int fixedSteps;

		internal static double time, realtime;
		internal static int frameCount;
		internal static float timeScale = 1f;

		public static void Write(string line)
		{
			Console.WriteLine(line);
			Log.Add(line);
		}

		internal static void Fail(Exception e)
		{
			string where = e.TargetSite != null ? " (at " + e.TargetSite.DeclaringType?.Name + "." + e.TargetSite.Name + ")" : "";
			Write("Exception: " + e.GetType().FullName + ": " + e.Message + where);
			Errors.Add(e);
		}

		public static void Reset()
		{
			// Live objects go with OnDisable/OnDestroy first, so scripts drop their static listeners.
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parentTransform == null)
					DestroyNow(g, true);
			List<Object> all = new List<Object>(objects);
			all.AddRange(assets);
			foreach (Object o in all) {
				GameObject go = o as GameObject ?? (o as Component)?.gameObject;
				if (go is null) {
					o.destroyed = true;
					continue;
				}
				foreach (GameObject g in go.Tree()) {
					g.destroyed = true;
					foreach (Component c in g.components)
						c.destroyed = true;
				}
			}
			Resources.Clear();
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear();
			assets.Clear(); assetPaths.Clear(); clicks.Clear(); scenes.Clear(); levelNames.Clear(); loadOps.Clear();
			defaultScene = null;
			pendingLevel = null;
			inFrame = false;
			time = realtime = 0;
			frameCount = fixedSteps = 0;
			timeScale = 1f;
			Input.Clear();
			WWW.pending.Clear();
			Touches = new Touch[0];
			Acceleration = Vector3.zero;
			Orientation = DeviceOrientation.LandscapeLeft;
			Labels.Clear(); Log.Clear(); Errors.Clear();
			Application.Reset();
			SystemInfo.deviceModel = SystemInfo.DefaultDeviceModel;
			PlayerPrefs.Unload();
			Random.seed = Random.DefaultSeed;
			AudioListener.volume = 1f;
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static void RegisterDefaultScene(Action<string> build) { defaultScene = build; }

		public static void MakeAsset(Object obj, string resourcesPath = null)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) {
				MarkAsset(go);
				go.transform.parent = null;
				go.activeSelfValue = true;
				assets.Add(go);
			} else {
				assets.Add(obj);
			}
			if (resourcesPath != null)
				assetPaths[resourcesPath] = go != null ? go : obj;
		}

		/// Takes the object and everything under it out of the scene, without messages.
		internal static void MarkAsset(GameObject go)
		{
			foreach (GameObject g in go.Tree()) {
				g.isAsset = true;
				objects.Remove(g);
				foreach (Component c in g.components)
					if (c is Behaviour b)
						Forget(b);
			}
		}

		public static void KeyDown(KeyCode key) { Input.Press(Input.NameOf(key), true); }
		public static void KeyUp(KeyCode key) { Input.Press(Input.NameOf(key), false); }
		public static void KeyDown(string name) { Input.Press(name, true); }
		public static void KeyUp(string name) { Input.Press(name, false); }

		public static void Focus(bool focus) { Broadcast("OnApplicationFocus", true, focus); }
		public static void Pause(bool pause) { Broadcast("OnApplicationPause", true, pause); }
		public static void Quit() { Broadcast("OnApplicationQuit", false, null); }
		public static void Click(string buttonText) { clicks.Add(buttonText); }

		static void Broadcast(string message, bool hasArg, object arg)
		{
			foreach (Behaviour b in behaviours.ToArray())
				if (b is MonoBehaviour m && m && m.awoken && m.gameObject.activeInHierarchy)
					Messages.Call(m, message, hasArg, arg);
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
				Frame();
		}

		public static void Seconds(float seconds)
		{
			double end = realtime + seconds - 1e-6;
			while (realtime < end)
				Frame();
		}

		public static bool RunUntil(Func<bool> done, int maxFrames = 5000)
		{
			for (int i = 0; i < maxFrames; i++) {
				if (done())
					return true;
				Frame();
			}
			return done();
		}

		/// One frame: Start, FixedUpdate, Update, coroutines, Invoke timers, LateUpdate, visibility, OnGUI, end of frame,
		/// destroys, scene load.
		public static void Frame()
		{
			inFrame = true;
			frameCount++;
			// Every frame advances exactly one Step, 0.02 s of real time, scaled by timeScale for
			// game time. Unity's frame time follows the real clock.
			time += Step * timeScale;
			realtime += Step;
			Input.NextFrame();
			WWW.Complete();
			RunStarts();
			fixedSteps += (int)Math.Round(timeScale * 1000);
			while (fixedSteps >= 1000) {
				fixedSteps -= 1000;
				// No physics step runs with FixedUpdate here, so bodies do not move by their
				// velocities and no collision or trigger messages are raised. Unity simulates
				// after each FixedUpdate.
				Each("FixedUpdate");
				ResumeCoroutines(c => c.wait is WaitForFixedUpdate);
			}
			RunStarts();
			Each("Update");
			ResumeCoroutines(c => c.advancedFrame != frameCount && Ready(c));
			RunInvokes();
			Each("LateUpdate");
			Visibility();
			Labels.Clear();
			Each("OnGUI");
			ResumeCoroutines(c => c.wait is WaitForEndOfFrame);
			ParticleAnimator.Tick();
			RunDestroys();
			inFrame = false;
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
		}

		static void RunDestroys()
		{
			for (int guard = 0; guard < 100; guard++) {
				List<KeyValuePair<Object, double>> due = destroys.FindAll(d => d.Value <= time + 1e-6);
				if (due.Count == 0)
					break;
				destroys.RemoveAll(d => d.Value <= time + 1e-6);
				foreach (KeyValuePair<Object, double> d in due)
					DestroyNow(d.Key, true);
			}
		}

		static void RunStarts()
		{
			for (int guard = 0; guard < 10; guard++) {
				List<MonoBehaviour> pending = new List<MonoBehaviour>();
				foreach (Behaviour b in behaviours)
					if (b is MonoBehaviour m && !m.started && m.running && !m.destroyed)
						pending.Add(m);
				if (pending.Count == 0)
					return;
				foreach (MonoBehaviour m in pending) {
					if (m.started || !m.running || m.destroyed)
						continue;
					m.started = true;
					Messages.Call(m, "Start");
				}
			}
		}

		static void Each(string message)
		{
			// Behaviours that come alive during the pass get the message from the next frame on.
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (Behaviour b in behaviours)
				if (b is MonoBehaviour m && m.started && m.running && !m.destroyed && Messages.Has(m, message))
					live.Add(m);
			foreach (MonoBehaviour m in live)
				if (m.running && !m.destroyed)
					Messages.Call(m, message);
		}

		/// Rendering's messages (no culling: a live, enabled renderer on an active object is visible while isVisible
		/// holds): OnBecameVisible once it comes into view, OnBecameInvisible once it leaves, to its object's scripts.
		static void Visibility()
		{
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is Renderer r && r && r.reportedVisible != (r.enabled && r.isVisible && go.activeInHierarchy)) {
						r.reportedVisible = !r.reportedVisible;
						foreach (Component s in go.components.ToArray())
							if (s is MonoBehaviour m && m && m.awoken)
								Messages.Call(m, r.reportedVisible ? "OnBecameVisible" : "OnBecameInvisible");
					}
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry entry in invokes.FindAll(i => i.due <= time + 1e-6)) {
				if (!invokes.Contains(entry))
					continue;
				MonoBehaviour target = entry.target;
				if (entry.repeat >= 0)
					entry.due += Math.Max(entry.repeat, 1e-4f);
				else
					invokes.Remove(entry);
				if (!target) {
					invokes.Remove(entry);
					continue;
				}
				if (!target.gameObject.activeInHierarchy)
					continue;
				CallInvoked(target, entry.method);
			}
		}

		static void CallInvoked(MonoBehaviour target, string method)
		{
			System.Reflection.MethodInfo m = Messages.Pick(target.GetType(), method, false, null);
			if (m == null || m.GetParameters().Length != 0)
				Write("Trying to Invoke method: " + target.GetType().Name + "." + method + " couldn't be called.");
			else
				Messages.Invoke(target, m, false, null, out bool _);
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat)
		{
			invokes.Add(new InvokeEntry { target = target, method = method, due = time + delay, repeat = repeat });
		}

		// ---- coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null)
				return null;
			if (!owner || !owner.gameObject.activeInHierarchy || owner.gameObject.isAsset) {
				Write("Coroutine couldn't be started because the the game object '" + owner?.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, method = method };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutine(Coroutine c)
		{
			c.stopped = true;
			coroutines.Remove(c);
		}

		static void Advance(Coroutine c)
		{
			while (!c.stopped && !c.done) {
				c.advancedFrame = frameCount;
				bool more;
				try {
					more = c.routine.MoveNext();
				} catch (Exception e) {
					Fail(e);
					more = false;
				}
				if (c.stopped)
					return;
				if (!more) {
					c.done = true;
					coroutines.Remove(c);
					foreach (Coroutine waiter in coroutines.ToArray())
						if (waiter.wait == c && !waiter.stopped && waiter.owner)
							Advance(waiter);
					return;
				}
				c.wait = c.routine.Current;
				if (c.wait is IEnumerator inner)
					c.wait = StartCoroutine(c.owner, inner, null);
				if (c.wait is WaitForSeconds w)
					c.until = time + w.seconds;
				if (!(c.wait is Coroutine nested && nested.done))
					return;
			}
		}

		static bool Ready(Coroutine c)
		{
			switch (c.wait) {
				case WaitForSeconds _: return time >= c.until - 1e-6;
				case WaitForEndOfFrame _: return false;
				case WaitForFixedUpdate _: return false;
				case Coroutine inner: return inner.done;
				case WWW www: return www.isDone;
				case AsyncOperation op: return op.isDone;
				default: return true;
			}
		}

		static void ResumeCoroutines(Predicate<Coroutine> ready)
		{
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.stopped || c.done)
					continue;
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) {
					StopCoroutine(c);
					continue;
				}
				if (ready(c))
					Advance(c);
			}
		}

		// ---- activation and destruction

		internal static void Register(GameObject root)
		{
			foreach (GameObject g in root.Tree()) {
				if (!objects.Contains(g))
					objects.Add(g);
				foreach (Component c in g.components)
					if (c is Behaviour b && !b.registered) {
						b.registered = true;
						behaviours.Add(b);
					}
			}
			Refresh(root);
		}

		internal static void Refresh(GameObject root)
		{
			if (root.isAsset || root.destroyed)
				return;
			foreach (GameObject g in root.Tree())
				foreach (Component c in g.components.ToArray())
					if (c is Behaviour b)
						RefreshBehaviour(b);
		}

		/// Brings a behaviour's messages in line with its state: Awake on first activation, then OnEnable/OnDisable.
		internal static void RefreshBehaviour(Behaviour b)
		{
			GameObject go = b.gameObject;
			if (b.destroyed || go == null || go.isAsset || !b.registered)
				return;
			MonoBehaviour m = b as MonoBehaviour;
			if (!b.awoken && go.activeInHierarchy) {
				b.awoken = true;
				if (m != null)
					Messages.Call(m, "Awake");
				else
					b.EngineAwake();
			}
			if (b.destroyed)
				return;
			bool run = b.enabled && go.activeInHierarchy && b.awoken;
			if (run && !b.running) {
				b.running = true;
				if (m != null)
					Messages.Call(m, "OnEnable");
			} else if (!run && b.running) {
				b.running = false;
				if (m != null) {
					if (!go.activeInHierarchy)
						m.StopAllCoroutines();
					Messages.Call(m, "OnDisable");
				}
			}
		}

		static void Forget(Behaviour b)
		{
			behaviours.Remove(b);
			b.registered = b.running = false;
			coroutines.RemoveAll(c => {
				if (c.owner == b)
					c.stopped = true;
				return c.owner == b;
			});
			invokes.RemoveAll(i => i.target == b);
		}

		internal static void DestroyNow(Object obj, bool messages)
		{
			if (obj is null || obj.destroyed)
				return;
			if (obj is GameObject go) {
				List<GameObject> tree = go.Tree();
				if (messages && !go.isAsset) {
					foreach (GameObject g in tree)
						foreach (Component c in g.components.ToArray())
							if (c is MonoBehaviour m && m.running) {
								m.running = false;
								Messages.Call(m, "OnDisable");
							}
					foreach (GameObject g in tree)
						foreach (Component c in g.components.ToArray())
							if (c is MonoBehaviour m && m.awoken && !m.destroyed)
								Messages.Call(m, "OnDestroy");
				}
				go.transform.parentTransform?.children.Remove(go.transform);
				go.transform.parentTransform = null;
				foreach (GameObject g in tree) {
					g.destroyed = true;
					objects.Remove(g);
					foreach (Component c in g.components) {
						c.destroyed = true;
						if (c is Behaviour b)
							Forget(b);
					}
				}
			} else if (obj is Component comp) {
				if (comp is Transform) {
					Write("Destroying the transform component is not allowed.");
					return;
				}
				if (messages && comp is MonoBehaviour m) {
					if (m.running) {
						m.running = false;
						Messages.Call(m, "OnDisable");
					}
					if (m.awoken)
						Messages.Call(m, "OnDestroy");
				}
				comp.gameObject?.components.Remove(comp);
				comp.destroyed = true;
				if (comp is Behaviour b)
					Forget(b);
			} else {
				obj.destroyed = true;
			}
		}

		// ---- scenes

		internal static int LevelIndex(string name)
		{
			// Indices follow the order in which level names are first seen here, counting from
			// zero. Unity takes them from the build settings.
			int i = levelNames.IndexOf(name);
			if (i < 0) {
				levelNames.Add(name);
				i = levelNames.Count - 1;
			}
			return i;
		}

		internal static void LoadLevel(string name, AsyncOperation op)
		{
			if (op != null)
				loadOps.Add(op);
			if (inFrame)
				pendingLevel = name;
			else
				Load(name);
		}

		static void Load(string name)
		{
			// The current scene is cleared before the level is looked up, so an unknown level
			// still leaves an emptied scene and changes loadedLevelName. Unity keeps the current
			// scene when the level is not in the build settings.
			foreach (GameObject go in objects.ToArray())
				if (go && go.transform.parentTransform == null && !go.kept)
					DestroyNow(go, true);
			Application.loadedLevelName = name;
			Application.loadedLevel = LevelIndex(name);
			if (scenes.TryGetValue(name, out Action build))
				Run(build);
			else if (defaultScene != null)
				Run(() => defaultScene(name));
			else
				Write("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
			// What the new scene destroyed while waking goes before its first Start, as in Unity.
			RunDestroys();
			foreach (AsyncOperation op in loadOps)
				op.done = true;
			loadOps.Clear();
		}

		static void Run(Action build)
		{
			try {
				build();
			} catch (Exception e) {
				Fail(e);
			}
		}
	}
}
