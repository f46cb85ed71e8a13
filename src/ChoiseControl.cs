/*
 * Counts games in PlayerPrefs "GameCount" on each start and decides what to show: the control
 * choice on the very first game, an ad on even counts and the rate-us panel on multiples of 5. The
 * other methods are button handlers for those panels. Each closes or replaces its panel and
 * records the answer in PlayerPrefs or UserPrefs.
 */
using UnityEngine;


public class ChoiseControl : MonoBehaviour {

    public UIPanelBase panel;
	public UIPanelBase panelRateUs;
	
	public UIAd ad;
	
	private void Awake()
	{
		
		Debug.Log("Creating RevMob Session");

	}

	protected void Start () 
    {
		int gameCount = PlayerPrefs.GetInt("GameCount", 0);
		gameCount = gameCount + 1;
		print("game number " + gameCount);
        // Only a first launch reaches 1 here, since the reset below stores 1 and the next start
        // reads 2.
        if(gameCount == 1)
        {
           Invoke("show", 0.1f);
		}

		if (gameCount % 2 == 0)
		{

			Ad.Instance.Get((item) => 
			{ 
				ad.Show(item);
                });
	}		
		// Trace: a stored 4 becomes 5, which skips the ad, shows rate-us and stores 1. Later
		// starts see 2 (ad), 3, 4 (ad), then 5 again.
		if (gameCount % 5 == 0)
		{
			Invoke("ShowRateUs", 0.1f);
			gameCount = 1;
		}
		
		PlayerPrefs.SetInt("GameCount", gameCount);
		PlayerPrefs.Save();
	}

    void show()
    {
        // Russian and Ukrainian system languages skip the control choice entirely. For others, the
        // "choiseControl" flag lets the choice appear only once.
        if(Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian)
        {
			UIPanelManager parent = ComponentHelper.GetParentComponent<UIPanelManager>(this.panel);
			parent.BringIn("MainMenu");
			print("langues supprt");
		}
         else if (PlayerPrefs.GetInt("choiseControl", 0) == 0)
        {
            PlayerPrefs.SetInt("choiseControl", 1);
            
            UIPanelManager parent = ComponentHelper.GetParentComponent<UIPanelManager>(this.panel);
            parent.BringIn(this.panel);
            print("show control choice");
        }

        else
        {
            UIPanelManager parent = ComponentHelper.GetParentComponent<UIPanelManager>(this.panel);
            parent.BringIn("MainMenu");
            print("show main menu already show choise control");
        }
    }

    public void Tilt()
    {
        GoogleAnaylitcs.trackButtonEvent("choiseControl tilt", "0");
        UserPrefs.Buttons = false;
        UIPanelManager parent = ComponentHelper.GetParentComponent<UIPanelManager>(this.panel);
        parent.MoveBack();
        facebookQuestion();
    }

    public void Buttons()
    {
        GoogleAnaylitcs.trackButtonEvent("choiseControl button", "0");
        UserPrefs.Buttons = true;
        UIPanelManager parent = ComponentHelper.GetParentComponent<UIPanelManager>(this.panel);
        parent.MoveBack();
        facebookQuestion();
    }

    void facebookQuestion()
    {
        if (ProductInfo.Instance.isFacebook)
        {
            // The answer goes to Facebook.Enabled, which stores 1 for yes and -1 for no.
            YesNoPanel.Find().Quest("Do you want connect to facebook?", (bool res) => Facebook.Enabled = res);
        }
    }

    public void RateNow()
    {
	    GoogleAnaylitcs.trackButtonEvent("Rate Now Button", "0");
		// Setting RateUsDontShow makes ShowRateUs go straight to the main menu from then on.
		PlayerPrefs.SetInt("RateUsDontShow", 1);
		Application.OpenURL("market://details?id=com.prilelor.trialx2_gl2_demo");
		UIPanelManager parent = ComponentHelper.GetParentComponent<UIPanelManager>(this.panel);
		parent.BringIn("MainMenu");
	}
	public void DoNotRate()
	{
	    // No flag is set here, so the rate-us panel returns at the next multiple of 5.
	    GoogleAnaylitcs.trackButtonEvent("Do not rate now", "0");
	
		UIPanelManager parent = ComponentHelper.GetParentComponent<UIPanelManager>(this.panel);
		parent.BringIn("MainMenu");
	}
	public void DoNotRateAgain()
	{
	    GoogleAnaylitcs.trackButtonEvent("Do Not rate again", "0");
	
		PlayerPrefs.SetInt("RateUsDontShow", 1);
		
		UIPanelManager parent = ComponentHelper.GetParentComponent<UIPanelManager>(this.panel);
		parent.BringIn("MainMenu");
	}
	
  void ShowRateUs()
    {
        if (PlayerPrefs.GetInt("RateUsDontShow", 0) == 0)
        {
            
            UIPanelManager parent = ComponentHelper.GetParentComponent<UIPanelManager>(this.panel);
            parent.BringIn(this.panelRateUs);

        }
        else
        {
            UIPanelManager parent = ComponentHelper.GetParentComponent<UIPanelManager>(this.panel);
            parent.BringIn("MainMenu");
        }
    }
    
}
