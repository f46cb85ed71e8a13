using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// House ads: fetches the list from the game's file server and hands out the first ad not yet clicked.
/// </summary>
public class Ad : MonoBehaviour
{
	// The list: items separated by '*', the fields of an item by '+': id+title+imageUrl+linkUrl
	public const string serviceUrl = "http://gamefiles.example/Android/HouseAds/2_85/ads.txt?t=";

	private static Ad instance;

	public static Ad Instance
	{
		get
		{
			if (!instance)
			{
				GameObject o = new GameObject("Ad");
				instance = o.AddComponent<Ad>();
				DontDestroyOnLoad(o);
			}
			return instance;
		}
	}

	/// <summary>
	/// Calls back with the first ad not clicked, its image loaded; no call back on an error or
	/// when every ad was clicked.
	/// </summary>
	public void Get(System.Action<AdItem> callback)
	{
		StartCoroutine(getAd(callback));
	}

	IEnumerator getAd(System.Action<AdItem> callback)
	{
		string url = serviceUrl + DateTime.Now.ToFileTime();
		print(url);

		WWW download = new WWW(url);
		yield return download;
		if (download.error != null) {
			print(download.error);
			yield break;
		}

		foreach (string entry in download.text.Split('*'))
		{
			string[] fields = entry.Trim().Split('+');
			if (fields.Length < 4)
			{
				continue;
			}
			AdItem item = new AdItem();
			item.id = fields[0].Trim();
			item.title = fields[1].Trim();
			item.linkUrl = fields[3].Trim();
			if (item.Clicked)
			{
				continue;
			}

			WWW image = new WWW(fields[2].Trim());
			yield return image;
			if (image.error != null) {
				print(image.error);
				yield break;
			}
			item.image = image.texture;
			callback(item);
			yield break;
		}
	}
}
