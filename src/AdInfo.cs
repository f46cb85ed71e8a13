/*
 * Holds one country and the ad network names read for it, through setters and getters.
 */
using UnityEngine;

[System.Serializable]
public class  AdInfo : MonoBehaviour {

	private string country;
	private string[] networks;
	
	public AdInfo(string countryFromFile)
	{
		this.country = countryFromFile;
	}

    public AdInfo()
	{
	}
	
	public void SetCountry(string countryFromFile)	
	{
		this.country = countryFromFile;	
	}
	
	public void SetNetworks(string[] networksFromFile) 
	{
		// Copies element by element, so later edits to the caller's array do not reach this
		// object.
		this.networks = new string[networksFromFile.Length];
		for (int i = 0; i < networksFromFile.Length; i++)
		{
			this.networks[i] = networksFromFile[i];
		}
	}
	
	public string GetCountry()	
	{
		return this.country;
	}
	
	public string[] GetNetworks()
	{
		return this.networks;
	}
}
