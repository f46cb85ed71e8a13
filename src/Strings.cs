/*
 * Localised text and per-language fonts, loaded lazily from Resources under names built from the
 * system language and cached in statics.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Strings 
{
	static Material fontMaterial;
	static SpriteFont font;
	static Dictionary<string, string> localized;
	
	public static SystemLanguage GetSystemLanguage()
	{
		return Application.systemLanguage;
	}
	
	static Dictionary<string, string> getLocalized()
	{
		if (localized == null)
		{
			localized = new Dictionary<string, string>();
			// For example, an English system gives the asset name strings.English.
			string matname = string.Format("strings.{0}", GetSystemLanguage());
			
			Debug.Log(matname);
			
			TextAsset config = (TextAsset)Resources.Load(matname, typeof(TextAsset));
			// A missing asset leaves an empty but non-null table, so loading is never retried and
			// Get returns every key unchanged.
			if (config)
			{
				string[] split = config.text.Split('\n');
				foreach (var item in split)
				{
					// Text after a second '=' is dropped, so the line a=b=c stores b under a.
					string[] pair = item.Split('=');
					if (pair.Length >= 2)
					{
						// Keys are lowercased and trimmed to match Get; a repeated key keeps its last
						// text.
						localized[pair[0].ToLower().Trim()] = pair[1];
					}
					else if (pair.Length == 1)
					{
						// A line without '=' maps to itself, so its key is also its text.
						localized[pair[0].ToLower().Trim()] = pair[0];
					}
				}
			}
		}
		return localized;
	}
	
	public static string Get(string key)
	{
		if (string.IsNullOrEmpty(key))
		{
			return key;
		}
		string result;
		// Lookups ignore case and surrounding spaces, so " Play " finds an entry written as play=.
		if (getLocalized().TryGetValue(key.ToLower().Trim(), out result))
		{
			return result;
		}
		return key;
	}
	
	public static Material GetFontMaterial()
	{
		if (!fontMaterial)
		{
			string matname = string.Format("font.{0}", GetSystemLanguage());
			fontMaterial = (Material)Resources.Load(matname, typeof(Material));
			
			// Falls back to the English material; if that also fails, null is returned and the
			// load is tried again on the next call.
			if (!fontMaterial)
			{
				matname = string.Format("font.{0}", SystemLanguage.English);
				fontMaterial = (Material)Resources.Load(matname, typeof(Material));
			}
		}
		return fontMaterial;
	}
	
	public static SpriteFont GetFont()
	{
		if (font == null)
		{
			string matname = string.Format("fontAsset.{0}", GetSystemLanguage());
			TextAsset asset = (TextAsset)Resources.Load(matname, typeof(TextAsset));
			if (!asset)
			{
				matname = string.Format("fontAsset.{0}", SystemLanguage.English);
				asset = (TextAsset)Resources.Load(matname, typeof(TextAsset));
			}
			font = new SpriteFont(asset);
		}
		return font;
	}
}
