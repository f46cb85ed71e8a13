/*
 * Pairs a country with a banner network name, set through the two-argument constructor or setters
 * and read back through the getters.
 */
using UnityEngine;

[System.Serializable]
public class BannerInfo : MonoBehaviour {


	private string Country;
	private string BannerNetwork;
	
	public BannerInfo()
	{
	}
	
	public BannerInfo(string countryID, string bannerID)
	{
		Country = countryID;
		BannerNetwork = bannerID;
	}
	
	public string getCountry()
	{
		return Country;	
	}
	
	public string getBannerNetwork()
	{
		return BannerNetwork;
	}
	
	public void setCountry(string country)
	{
		Country=country;
	}
	
	public void setBannerNetwork(string banner)
	{
		BannerNetwork = banner;
	}
}
