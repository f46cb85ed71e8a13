/*
 * Finds the player's country and fills in its code, name, continent and approximate coordinates
 * from CountryData. Locate takes coordinates from a given code, may reuse a code saved in
 * PlayerPrefs, and otherwise asks GeoPlugin by IP. It then sets success and done, which callers
 * poll because the work runs as a coroutine. LocateNow and the shorter Locate overloads only
 * forward to the two-argument Locate.
 */
using System.Collections;
using System.Globalization;
using UnityEngine;

/// <summary>
/// An IP detection script, using GeoPlugin
/// </summary>
[RequireComponent(typeof(CountryData))]
public class CountryDetection : MonoBehaviour
{
	public string geonamesUsername = string.Empty;
	[HideInInspector]
	public CountryData countryData;

	public bool autoStart = false;
	public bool saveCountryCode = false; // save the Country Code in Player Prefs?

	[HideInInspector] public float lng = 0;
	[HideInInspector] public float lat = 0;

	[HideInInspector] public string countryCode = string.Empty; // XX - unknown
	[HideInInspector] public string countryName = string.Empty;
	[HideInInspector] public string continentName = string.Empty;

	// Flag image
	public string flagPath = "flags/"; // path in the resources folder
	public Vector2 flagDimensions = new Vector2(56f, 42f); // base dimensions of the flag
	[HideInInspector] public Texture2D flagTexture;

	[HideInInspector] public bool done = false;
	[HideInInspector] public bool success = false;
	[HideInInspector] public string statusMessage = string.Empty;

	void Awake()
	{
		if (countryData == null)
			countryData = gameObject.GetComponent<CountryData>();
		if (autoStart)
			StartCoroutine(Locate());
	}

	public void LocateNow()
	{
		StartCoroutine(Locate(string.Empty, true));
	}

	public IEnumerator Locate()
	{
		yield return StartCoroutine(Locate(string.Empty, true));
	}

	public IEnumerator Locate(string useCountryCode)
	{
		yield return StartCoroutine(Locate(useCountryCode, false));
	}

	public IEnumerator Locate(string useCountryCode, bool loadSavedData)
	{
		Debug.Log("Locate: " + (string.IsNullOrEmpty(useCountryCode) ? "Current Location" : useCountryCode) + ", " + (loadSavedData ? "allowed to load saved location" : "ignoring saved data"));
		statusMessage = "Locating...";

		countryCode = useCountryCode;
		countryName = string.Empty;
		continentName = string.Empty;
		flagTexture = null;
		statusMessage = string.Empty;
		done = false;
		success = false;

		// find approx. loc. from cc
		if (!string.IsNullOrEmpty(countryCode))
		{
            if (countryCode == "UK")
            {
                countryCode = "GB";
            }

			int cid = countryData.GetCountryID(countryCode);
			// A negative id means CountryData does not know the code, so lng and lat keep their
			// previous values.
			if (cid >= 0)
			{
				lng = countryData.countryInfo[cid].lng;
				lat = countryData.countryInfo[cid].lat;
			}
		}

		// Order matters here. When loadSavedData is true, LoadSavedCountryCode runs and may
		// overwrite countryCode. An empty useCountryCode still enters the block, but the IP
		// request runs only if the code is still empty or XX. Example: LocateNow with
		// saveCountryCode on and a saved GB skips the network and keeps GB.
		if (!loadSavedData || !LoadSavedCountryCode() || string.IsNullOrEmpty(useCountryCode))
		{
			// Get Country Code from IP
			if (countryCode == string.Empty || countryCode == "XX")
				yield return StartCoroutine(GetCountryCodeViaIP());

			if (countryCode == string.Empty || countryCode == "XX")
			{
				statusMessage = ("Could not determine Location");
				countryCode = "XX";
				// This write ignores saveCountryCode. A later saved-code load then reads XX and
				// falls back to the IP request again.
				PlayerPrefs.SetString("CountryCode", countryCode);
			}
		}

		// Load country info if found
		success = LoadData(countryCode);
		done = true;
		Debug.Log("CountryDetection.Locate: " + (success ? "Located!" : "Could not locate.") + " - " + countryCode + ", " + countryName + ", " + continentName);

		// Save the results
		if (success)
		{
			PlayerPrefs.SetString("CountryCode", countryCode);
		}
	}

	/// <summary>
	/// Load the country code from the PlayerPrefs, instead of the GeoPlugin
	/// </summary>
	public bool LoadSavedCountryCode()
	{
		if (!saveCountryCode)
			return (false);
		if (PlayerPrefs.HasKey("CountryCode"))
		{
			countryCode = PlayerPrefs.GetString("CountryCode");
			return (true);
		}
		return (false);
	}

	/// <summary>
	/// Loads the country info from the country code
	/// </summary>
	/// <param name="useCountryCode">UseCountryCode.</param>
	public bool LoadData(string useCountryCode)
	{
		countryCode = useCountryCode;
		continentName = countryData.GetContinentName(useCountryCode);
		countryName = countryData.GetCountryName(useCountryCode);

		// Success needs both names found and a real code; XX marks an unknown location.
		if (continentName != string.Empty && countryName != string.Empty && countryCode != string.Empty && countryCode != "XX")
		{
			return (true);
		}
		return (false);
	}

	/// <summary>
	/// Gets the country code from the geoplugin's IP information.
	/// </summary>
	/// <returns>The country code from IP.</returns>
	public IEnumerator GetCountryCodeViaIP()
	{
		string url = "http://www.geoplugin.net/json.gp";

		WWW www = new WWW(url);
		float startTime = Time.time;
		// Polls every 0.2 seconds and stops on an error or after 8 seconds of game time. A request
		// still pending then goes to the XX branch.
		while (!www.isDone)
		{
			if (www.error != null || Time.time - startTime > 8f)
			{
				break;
			}
			yield return new WaitForSeconds(0.2f);
		}
		if (www.error != null)
			Debug.Log(www.error);
		if (www.isDone && www.error == null && www.text != null)
		{
			// Takes the two characters after the key. 11 is the length of countryCode, and 3 skips
			// the closing quote, colon and opening quote. So in "countryCode":"US" the start lands
			// on U and the result is US.
			countryCode = www.text.Substring(www.text.IndexOf("countryCode") + 11 + 3, 2);
			Debug.Log("CountryCode from IP: " + countryCode);

			// Location - longitude and Latitude
			int lpos = www.text.IndexOf("longitude") + 9 + 3;
			// The value ends one character before the next comma, which drops its closing quote.
			// For "longitude":"-0.12", the substring is -0.12, and a failed parse leaves 0.
			int llen = www.text.IndexOf(',', lpos) - 1;
			if (!float.TryParse(www.text.Substring(lpos, llen - lpos), NumberStyles.Any, CultureInfo.InvariantCulture, out lng))
				lng = 0;

			lpos = www.text.IndexOf("latitude") + 8 + 3;
			llen = www.text.IndexOf(',', lpos) - 1;
			string latTxt = www.text.Substring(lpos, llen - lpos);
			if (!float.TryParse(latTxt, NumberStyles.Any, CultureInfo.InvariantCulture, out lat))
				lat = 0;
		}
		else
		{
			countryCode = "XX";
		}
	}
}
