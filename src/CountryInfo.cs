/*
 * A serializable record of one country: code, name, continent, coordinates and a language list,
 * filled by one of three constructors.
 */
using System.Collections.Generic;

/// <summary>
/// Country info.
/// </summary>
[System.Serializable]
public class CountryInfo
{
    public float lng = 0;
    public float lat = 0;
    public string countryCode = string.Empty;
    public string countryName = string.Empty;
    public string continentName = string.Empty;
	public List<string> languages = new List<string>();

	public CountryInfo(string newCountryCode, string newCountryName, string newContinentName) 
	{
		countryCode = newCountryCode;
		countryName = newCountryName;
		continentName = newContinentName;
		// This constructor leaves the coordinates at zero and, like the five-argument one, leaves
		// languages an empty list.
		lng = 0;
		lat = 0;
	}
	
	public CountryInfo(string newCountryCode, string newCountryName, string newContinentName,
		float newLng, float newLat) 
	{
		countryCode = newCountryCode;
		countryName = newCountryName;
		continentName = newContinentName;
		lng = newLng;
		lat = newLat;
	}
	
	public CountryInfo(string newCountryCode, string newCountryName, string newContinentName,
		float newLng, float newLat, string[] newLanguages) 
	{
		countryCode = newCountryCode;
		countryName = newCountryName;
		continentName = newContinentName;
		lng = newLng;
		lat = newLat;
		// Languages are appended to the list made by the field initializer; a null array throws
		// NullReferenceException.
		for (int i = 0; i < newLanguages.Length; i++)
		{
			languages.Add(newLanguages[i]);
		}
	}
}
