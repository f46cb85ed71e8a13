// Stand-in for the Unity engine: AndroidJavaClass / AndroidJavaObject (each call writes a line; no Java runs).
using System;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		/// Writes e.g. "AndroidJavaClass com.x.Y.CallStatic(name, arg1, arg2)".
		void Write(string call, string method, object[] args)
		{
			string list = string.Join(", ", new[] { method }.Concat((args ?? new object[0]).Select(a => a?.ToString() ?? "null")));
			PlayerLoop.Write(GetType().Name + " " + className + "." + call + "(" + list + ")");
		}

		/// A value from the phone: another stand-in object for Java objects, "" for strings, else the default.
		T Result<T>(string member)
		{
			if (typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject(className + "." + member);
			if (typeof(T) == typeof(string))
				return (T)(object)"";
			return default(T);
		}

		public void Call(string methodName, params object[] args) { Write("Call", methodName, args); }
		public T Call<T>(string methodName, params object[] args) { Write("Call", methodName, args); return Result<T>(methodName + "()"); }
		public T Get<T>(string fieldName) { return Result<T>(fieldName); }
		public void Set<T>(string fieldName, T value) { }
		public void CallStatic(string methodName, params object[] args) { Write("CallStatic", methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { Write("CallStatic", methodName, args); return Result<T>(methodName + "()"); }
		public T GetStatic<T>(string fieldName) { return Result<T>(fieldName); }
		public void SetStatic<T>(string fieldName, T value) { }
		public void Dispose() { }
		public override string ToString() { return className; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
