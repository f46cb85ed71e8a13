// Stand-in for the Unity engine: Object (destroyed equals null), Destroy, Instantiate, Find, and the attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		[NonSerialized] internal int id = ++lastId;
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objectName = "";

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value ?? ""; }
		}

		public int GetInstanceID() { return id; }
		internal static int NewId() { return ++lastId; }

		internal bool Alive { get { return !destroyed; } }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override int GetHashCode() { return id; }

		/// As Unity: a destroyed object equals null; two objects are equal only when they are the same.
		public static bool operator ==(Object a, Object b)
		{
			if (a is null || b is null)
				return (a is null || a.destroyed) && (b is null || b.destroyed);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (obj)
				PlayerLoop.destroys.Add(new KeyValuePair<Object, double>(obj, PlayerLoop.time + t));
		}
		public static void DestroyImmediate(Object obj) { PlayerLoop.DestroyNow(obj, true); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go)
				go.transform.root.gameObject.kept = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in PlayerLoop.objects.ToArray()) {
				if (!go || !go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					found.Add(go);
				foreach (Component c in go.components)
					if (c && type.IsInstanceOfType(c))
						found.Add(c);
			}
			return found.ToArray();
		}

		public static Object Instantiate(Object original)
		{
			if (!original)
				throw new ArgumentException("The Object you want to instantiate is null.");
			return Cloner.Clone(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (!original)
				throw new ArgumentException("The Object you want to instantiate is null.");
			return Cloner.Clone(original, position, rotation);
		}
	}

	/// Clones objects as Unity's Instantiate does: a GameObject tree with its components, serialized fields copied,
	/// references into the tree pointing at the copies.
	static class Cloner
	{
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject root = original as GameObject ?? (original as Component)?.gameObject;
			if (root is null) {
				// An object outside any GameObject is copied field by field, shallowly, so its
				// arrays, lists and other referenced objects stay shared with the original.
				// Unity's Instantiate makes an independent copy of the serialized data instead.
				Object copy = (Object)original.MemberwiseCloneObject();
				copy.id = Object.NewId();
				copy.destroyed = false;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> originals = new List<Component>();
			GameObject rootCopy = CopyTree(root, null, map, originals);
			rootCopy.name = root.name + "(Clone)";
			rootCopy.transform.SetWorld(position ?? root.transform.position, rotation ?? root.transform.rotation);
			foreach (Component c in originals)
				CopyFields(c, map[c], c.GetType(), map);
			PlayerLoop.Register(rootCopy);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> originals)
		{
			GameObject go = new GameObject(src.name, false);
			go.tag = src.tag;
			go.layer = src.layer;
			go.isStatic = src.isStatic;
			go.activeSelfValue = src.activeSelfValue;
			map[src] = go;
			Transform t = go.transform, st = src.transform;
			t.parentTransform = parent;
			if (parent != null)
				parent.children.Add(t);
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			map[st] = t;
			foreach (Component c in src.components) {
				if (c is Transform || !c)
					continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
				originals.Add(c);
			}
			foreach (Transform child in st.children)
				CopyTree(child.gameObject, t, map, originals);
			return go;
		}

		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
				return false;
			if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
				return false;
			Type t = f.FieldType;
			return !typeof(Delegate).IsAssignableFrom(t) && !t.IsInterface && t != typeof(object)
				&& !(t.IsGenericType && t.GetGenericTypeDefinition() != typeof(List<>));
		}

		static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map)
		{
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (IsSerialized(f))
						f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, f.GetValue(dst)));
		}

		static object CopyValue(object value, Type type, Dictionary<Object, Object> map, object initial)
		{
			if (value == null)
				return null;
			if (value is Object o)
				return map.TryGetValue(o, out Object mapped) ? mapped : o;
			Type vt = value.GetType();
			if (vt.IsPrimitive || vt.IsEnum || vt.IsValueType || value is string)
				return value;
			if (value is Array array) {
				Type et = vt.GetElementType();
				Array copy = Array.CreateInstance(et, array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(CopyValue(array.GetValue(i), et, map, null), i);
				return copy;
			}
			if (value is IList list && vt.IsGenericType) {
				IList copy = (IList)Activator.CreateInstance(vt);
				Type et = vt.GetGenericArguments()[0];
				foreach (object item in list)
					copy.Add(CopyValue(item, et, map, null));
				return copy;
			}
			if (vt.IsDefined(typeof(SerializableAttribute), false)) {
				object copy = Activator.CreateInstance(vt, true);
				CopyFields(value, copy, vt, map);
				return copy;
			}
			return initial;
		}
	}

	static class ObjectCloneExtension
	{
		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		internal static object MemberwiseCloneObject(this object o) { return memberwiseClone.Invoke(o, null); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public class UnityException : Exception
	{
		public UnityException() { }
		public UnityException(string message) : base(message) { }
	}

	public class ScriptableObject : Object
	{
		/// <summary>
		/// This stub sends no Awake or OnEnable to the new object. Unity sends both when it creates
		/// a ScriptableObject.
		/// </summary>
		public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
	}

	public class TextAsset : Object
	{
		[SerializeField] string content = "";
		public TextAsset() { }
		public TextAsset(string text) { content = text ?? ""; }
		public string text { get { return content; } }
	}
}
