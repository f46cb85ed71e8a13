using UnityEngine;

/// <summary>
/// One house ad; Clicked is kept in PlayerPrefs so a clicked ad is not offered again.
/// </summary>
[System.Serializable]
public class AdItem
{
	public string id;
	public string title;
	public Texture2D image;
	public string linkUrl;

	public bool Clicked
	{
		get
		{
			return PlayerPrefs.GetInt("AdClicked" + id, 0) == 1;
		}
		set
		{
			PlayerPrefs.SetInt("AdClicked" + id, value ? 1 : 0);
			PlayerPrefs.Save();
		}
	}
}
