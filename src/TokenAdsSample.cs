using System;
using UnityEngine;

/// <summary>
/// Demo screen for the TokenAds offer wall: buttons for offers, popup and point balance.
/// </summary>
public class TokenAdsSample : MonoBehaviour {
	
	// public members
	public Font font;
	
	// private members
	private string m_iOSAppId = "YOUR_IOS_APP_ID";
	private string m_iOSSecretKey = "YOUR_IOS_SECRET_KEY";
	
	private string m_AndroidAppId = "YOUR_ANDROID_APP_ID";
	private string m_AndroidSecretKey = "YOUR_ANDROID_SECRET_KEY";
	
	private string m_clientId = String.Empty;
	
	private string m_itemId = String.Empty;
	
	private string m_customParams = "ow_ctr=60";
 
	private bool m_verbose = true;
	private string m_getPointsValue;
	
	private GUIStyle style = new GUIStyle();
	
	
	// Use this for initialization
	void Start () {
		// Initialise once before any other TokenAds call.
		TokenAds.InitTokenAds(m_iOSAppId, m_iOSSecretKey, m_AndroidAppId, m_AndroidSecretKey, m_clientId, m_itemId);
	}
	
	// Update is called once per frame
	void Update () {
		// Escape is the Android back key here and quits the app.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
	
	/**
	 * Subscribe to all events from the SDK
	 */
	void OnEnable()
	{
		TokenAdsListener.TokenAdsGetPointsSuccessEvent += new TokenAdsListener.delegateTokenAdsGetPointsSuccess(TokenAdsGetPointsSuccess);
		TokenAdsListener.TokenAdsGetPointsFailEvent += new TokenAdsListener.delegateTokenAdsGetPointsFail(TokenAdsGetPointsFail);
	}
 
	/**
	 * Unsubscribe from all events from the SDK
	 */
	void OnDisable()
	{
		TokenAdsListener.TokenAdsGetPointsSuccessEvent -= TokenAdsGetPointsSuccess;
		TokenAdsListener.TokenAdsGetPointsFailEvent -= TokenAdsGetPointsFail;
	}
	
	/*** SDK Event handler ***
	 * event listener for when the adaptor returns the updated points of the user 
	 * after running TokenAds.GetPoints()
	 */ 
	public void TokenAdsGetPointsSuccess(string val) 
	{
		m_getPointsValue = val;
	}
	
	/*** SDK Event handler ***
	 * event listener for when the adaptor fail to return the updated points of the user 
	 * after running TokenAds.GetPoints()
	 */
	public void TokenAdsGetPointsFail(string val) 
	{
		// Failures show in the same label as successes, so the text alone tells them apart.
		m_getPointsValue = val;
	}
	
 
	/**
	 * Buttons
	 */
	void OnGUI() {
		GUI.skin.button.font = font;	
		if(GUI.Button(new Rect(0, 0, 300, 100), "TokenAds.ShowOffers"))
		{
			TokenAds.ShowOffers();
		}
		
	 
		if(GUI.Button(new Rect(0, 120, 300, 100), "TokenAds.ShowPopup"))
		{
			TokenAds.ShowPopup();
		}
 
		if(GUI.Button(new Rect(0, 240, 300, 100), "TokenAds.GetPoints"))
		{
			TokenAds.GetPoints();
		}
 
		GUI.Label(new Rect(0, 380, 300, 100), "GetPoints return:");
		GUI.Label(new Rect(0, 500, 300, 100), m_getPointsValue);
				
		
	}
}
