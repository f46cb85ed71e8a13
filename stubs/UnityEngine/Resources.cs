// Stand-in for the Unity engine: Resources (registered assets, else files in the output's Resources folder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();
		static readonly JsonSerializerOptions json = new JsonSerializerOptions {
			IncludeFields = true,
			AllowTrailingCommas = true,
			ReadCommentHandling = JsonCommentHandling.Skip,
			Converters = { new JsonStringEnumConverter() }
		};

		internal static void Clear()
		{
			foreach (Object o in loaded.Values)
				if (!(o is null))
					o.destroyed = true;
			loaded.Clear();
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		/// A registered asset (a GameObject, or its component of the type), else "<path>.txt" as a TextAsset or
		/// "<path>.json" as the ScriptableObject type (or a TextAsset); null when there is none.
		public static Object Load(string path, Type type)
		{
			if (PlayerLoop.assetPaths.TryGetValue(path, out Object asset) && asset) {
				if (type.IsInstanceOfType(asset))
					return asset;
				if (asset is GameObject go && typeof(Component).IsAssignableFrom(type))
					return go.GetComponent(type);
				return null;
			}
			if (loaded.TryGetValue((path, type), out Object cached) && cached)
				return cached;
			Object result = FromFile(path, type);
			if (result != null) {
				result.name = Path.GetFileName(path);
				loaded[(path, type)] = result;
			}
			return result;
		}

		static Object FromFile(string path, Type type)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (typeof(ScriptableObject).IsAssignableFrom(type) && type != typeof(ScriptableObject) && File.Exists(file + ".json")) {
				try {
					return (Object)JsonSerializer.Deserialize(File.ReadAllText(file + ".json"), type, json);
				} catch (JsonException e) {
					PlayerLoop.Fail(e);
					return null;
				}
			}
			if (type.IsAssignableFrom(typeof(TextAsset)))
				foreach (string ext in new[] { ".txt", ".json" })
					if (File.Exists(file + ext))
						return new TextAsset(File.ReadAllText(file + ext));
			return null;
		}
	}
}
