// Stand-in for the Unity engine: GameObject (components, activation, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A GameObject keeps its Transform as its first component, registers itself and its Behaviours
	/// with PlayerLoop when live, and passes activation changes to PlayerLoop and messages to
	/// Messages.
	/// </summary>
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool activeSelfValue = true, isAsset, kept;
		[NonSerialized] readonly Transform transformValue;
		string tagValue = "Untagged";

		public int layer;
		public bool isStatic;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool live)
		{
			this.name = name;
			transformValue = new Transform();
			transformValue.gameObject = this;
			components.Add(transformValue);
			if (live)
				PlayerLoop.objects.Add(this);
		}

		public Transform transform { get { return transformValue; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted as a tag here and null becomes "Untagged", unlike Unity, which
		/// rejects a tag not defined in the project's tag list.
		/// </summary>
		public string tag { get { return tagValue; } set { tagValue = value ?? "Untagged"; } }

		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get
			{
				Transform p = transformValue.parentTransform;
				return activeSelfValue && !destroyed && (p == null || p.gameObject.activeInHierarchy);
			}
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (activeSelfValue == value)
				return;
			activeSelfValue = value;
			PlayerLoop.Refresh(this);
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (GameObject go in Tree())
				go.activeSelfValue = state;
			PlayerLoop.Refresh(this);
		}

		/// This object and every object under it, parents first.
		internal List<GameObject> Tree()
		{
			List<GameObject> list = new List<GameObject>();
			Collect(transformValue, list);
			return list;
		}

		static void Collect(Transform t, List<GameObject> list)
		{
			list.Add(t.gameObject);
			foreach (Transform child in t.children.ToArray())
				Collect(child, list);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in (RequireComponent[])type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.m_Type0) == null)
					AddComponent(req.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (!isAsset && !destroyed) {
				if (c is Behaviour b) {
					b.registered = true;
					PlayerLoop.behaviours.Add(b);
					PlayerLoop.RefreshBehaviour(b);
				}
			}
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (c && type.IsInstanceOfType(c))
					return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component[] GetComponents(Type type) { return components.FindAll(c => c && type.IsInstanceOfType(c)).ToArray(); }
		public T[] GetComponents<T>() { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			List<Component> found = new List<Component>();
			InChildren(transformValue, type, includeInactive, found);
			return found.ToArray();
		}

		static void InChildren(Transform t, Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !t.gameObject.activeInHierarchy)
				return;
			foreach (Component c in t.gameObject.components)
				if (c && type.IsInstanceOfType(c))
					found.Add(c);
			foreach (Transform child in t.children)
				InChildren(child, type, includeInactive, found);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c);
		}

		public void SendMessage(string methodName) { Messages.Send(this, methodName, false, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Messages.Send(this, methodName, false, null, options); }
		public void SendMessage(string methodName, object value) { Messages.Send(this, methodName, true, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Messages.Send(this, methodName, true, value, options); }

		public void SendMessageUpwards(string methodName) { Messages.SendUpwards(this, methodName, false, null, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { Messages.SendUpwards(this, methodName, false, null, options); }
		public void SendMessageUpwards(string methodName, object value) { Messages.SendUpwards(this, methodName, true, value, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { Messages.SendUpwards(this, methodName, true, value, options); }

		/// <summary>
		/// Only whole names are compared here, unlike Unity, which also accepts a path of names
		/// separated by "/".
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in PlayerLoop.objects)
				if (go && go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}

	}
}
