// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour and message dispatch by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Component hands component lookups and messages to the GameObject it is attached to.
	/// MonoBehaviour keeps its invokes and coroutines in PlayerLoop's shared lists. Messages finds
	/// script methods by reflection and caches them per type and name, so that SendMessage,
	/// SendMessageUpwards and string-named coroutines can call them.
	/// </summary>
	public class Component : Object
	{
		[NonSerialized] GameObject owner;

		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner?.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public override string name
		{
			get { return owner != null ? owner.name : base.name; }
			set { if (owner != null) owner.name = value; else base.name = value; }
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public Component GetComponent(Type type) { return owner?.GetComponent(type); }
		public T GetComponent<T>() { return owner == null ? default(T) : owner.GetComponent<T>(); }
		public Component[] GetComponents(Type type) { return owner.GetComponents(type); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return owner.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
		public void SendMessageUpwards(string methodName) { owner.SendMessageUpwards(methodName); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { owner.SendMessageUpwards(methodName, options); }
		public void SendMessageUpwards(string methodName, object value) { owner.SendMessageUpwards(methodName, value); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { owner.SendMessageUpwards(methodName, value, options); }
	}

	/// A component that can be enabled; Awake/OnEnable/OnDisable follow `enabled` and the object's activity.
	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;
		[NonSerialized] internal bool awoken, running, registered;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				PlayerLoop.RefreshBehaviour(this);
			}
		}

		/// Called once when an engine component first wakes (scripts get their Awake message instead).
		internal virtual void EngineAwake() { }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool started;
		public bool useGUILayout = true;

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { PlayerLoop.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { PlayerLoop.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { PlayerLoop.invokes.RemoveAll(i => i.target == this); }
		public void CancelInvoke(string methodName) { PlayerLoop.invokes.RemoveAll(i => i.target == this && i.method == methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, false, null); }
		public Coroutine StartCoroutine(string methodName, object value) { return StartCoroutine(methodName, true, value); }

		Coroutine StartCoroutine(string methodName, bool hasArg, object value)
		{
			MethodInfo m = Messages.Pick(GetType(), methodName, hasArg, value);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) {
				PlayerLoop.Write("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator routine = (IEnumerator)Messages.Invoke(this, m, hasArg, value, out bool ok);
			return ok ? PlayerLoop.StartCoroutine(this, routine, methodName) : null;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in PlayerLoop.coroutines.ToArray())
				if (c.owner == this && c.method == methodName)
					PlayerLoop.StopCoroutine(c);
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in PlayerLoop.coroutines.ToArray())
				if (c.owner == this)
					PlayerLoop.StopCoroutine(c);
		}
	}

	/// Finds and calls script methods by name, at any access level, including those of base classes.
	static class Messages
	{
		static readonly Dictionary<(Type, string), List<MethodInfo>> cache = new Dictionary<(Type, string), List<MethodInfo>>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static List<MethodInfo> Find(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out List<MethodInfo> list))
				return list;
			list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Flags))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1
						&& !list.Exists(o => o.GetBaseDefinition() == m.GetBaseDefinition()))
						list.Add(m);
			cache[(type, name)] = list;
			return list;
		}

		/// The overload for the call: with an argument, a one-parameter method taking it, else a parameterless one;
		/// without, a parameterless method, else a one-parameter one (given the default value).
		internal static MethodInfo Pick(Type type, string name, bool hasArg, object arg)
		{
			List<MethodInfo> methods = Find(type, name);
			MethodInfo none = methods.Find(m => m.GetParameters().Length == 0);
			MethodInfo one = methods.Find(m => {
				ParameterInfo[] p = m.GetParameters();
				return p.Length == 1 && (arg == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(arg));
			});
			if (!hasArg)
				return none ?? methods.Find(m => m.GetParameters().Length == 1);
			return one ?? none;
		}

		internal static object Invoke(MonoBehaviour target, MethodInfo m, bool hasArg, object arg, out bool ok)
		{
			ok = false;
			object[] args = null;
			if (m.GetParameters().Length == 1) {
				Type pt = m.GetParameters()[0].ParameterType;
				args = new[] { hasArg && arg != null ? arg : (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
			}
			try {
				object result = m.Invoke(target, args);
				ok = true;
				return result;
			} catch (TargetInvocationException e) {
				PlayerLoop.Fail(e.InnerException ?? e);
			} catch (Exception e) {
				PlayerLoop.Fail(e);
			}
			return null;
		}

		/// Calls the method if the script has it; an IEnumerator result runs as a coroutine. False when there is none.
		internal static bool Call(MonoBehaviour target, string name, bool hasArg = false, object arg = null)
		{
			MethodInfo m = Pick(target.GetType(), name, hasArg, arg);
			if (m == null)
				return false;
			object result = Invoke(target, m, hasArg, arg, out bool ok);
			if (ok && result is IEnumerator routine)
				PlayerLoop.StartCoroutine(target, routine, name);
			return true;
		}

		internal static bool Has(MonoBehaviour target, string name) { return Find(target.GetType(), name).Count > 0; }

		static bool Deliver(GameObject go, string name, bool hasArg, object arg)
		{
			bool received = false;
			if (!go || go.isAsset || !go.activeInHierarchy)
				return false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour b && b && Call(b, name, hasArg, arg))
					received = true;
			return received;
		}

		internal static void Send(GameObject go, string name, bool hasArg, object arg, SendMessageOptions options)
		{
			if (!Deliver(go, name, hasArg, arg) && options == SendMessageOptions.RequireReceiver)
				PlayerLoop.Write("SendMessage " + name + " has no receiver!");
		}

		internal static void SendUpwards(GameObject go, string name, bool hasArg, object arg, SendMessageOptions options)
		{
			bool received = false;
			for (Transform t = go.transform; t != null; t = t.parentTransform)
				received |= Deliver(t.gameObject, name, hasArg, arg);
			if (!received && options == SendMessageOptions.RequireReceiver)
				PlayerLoop.Write("SendMessage " + name + " has no receiver!");
		}
	}
}
