/*
 * Controls the rate-this-app prompt. Unless the player has opted out, each start counts a visit in
 * PlayerPrefs and brings the panel in on every fifth, then resets the count. The panel is also
 * kept in a static field so the game can show it directly. Rate Now closes the panel, opts out and
 * opens the store page. Do Not Rate closes it, and Do Not Rate Again also opts out. When the
 * prompt came from the game, all three load level 4, and the two decline buttons do that instead
 * of closing.
 */
using UnityEngine;

public class RateUs : MonoBehaviour {
    public UIPanelBase panel;
    /// <summary>
    /// showRateUSFromGame uses this, so it stays null until some RateUs has started with the
    /// opt-out flag clear.
    /// </summary>
    public static UIPanelBase staticPanel;

    /// <summary>
    /// Static, so it survives between instances; it marks the current prompt as opened by
    /// showRateUSFromGame and is cleared by whichever button handles that prompt.
    /// </summary>
    public static bool fromGame = false;
	// Use this for initialization
	protected void Start () { 
        if ((PlayerPrefs.GetInt("RateUsDontShow", 0)) == 0)
        {
            // show runs 0.1 seconds later; staticPanel is assigned right after scheduling, before
            // show runs.
            Invoke("show", 0.1f);
            staticPanel = panel;
        }
	}

    private void show()
    {
        // Counter trace: a stored 4 becomes 5, and 5 % 5 == 0, so the panel shows and 0 is stored;
        // a stored 2 becomes 3, and 3 is stored.
        int nrGames = PlayerPrefs.GetInt("RateUs", 0);
        nrGames++;
        if(nrGames % 5 == 0)
        {
            PlayerPrefs.SetInt("RateUs", 0);
            // The panel is brought in through the UIPanelManager found among its own parents
            // rather than the global instance.
            UIPanelManager panelManager = ComponentHelper.GetParentComponent<UIPanelManager>(panel);
            panelManager.BringIn(panel);
        }
        else
        {
            PlayerPrefs.SetInt("RateUs", nrGames);
            print("number of game " + nrGames);
        }
    }

    public static void showRateUSFromGame()
    {
        fromGame = true;
        UIPanelManager panelManager = ComponentHelper.GetParentComponent<UIPanelManager>(staticPanel);
        panelManager.BringIn(staticPanel);
    }
	
	public void RateNow() {
        GoogleAnaylitcs.trackButtonEvent("Rate Now Button", "0");
		UIPanelManager panelManager = ComponentHelper.GetParentComponent<UIPanelManager>(panel);
        panelManager.MoveBack();
        // With this flag set, later Start calls skip both the visit count and the prompt.
        PlayerPrefs.SetInt("RateUsDontShow", 1);
        Application.OpenURL("http://phobos.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=000000000&mt=8");
        if (fromGame) 
        {
            fromGame = false;
            // On the in-game path, level 4 loads after the store link has been opened.
            App.LoadLevel(4);
        }

	}
	
	public void DoNotRate() {
        GoogleAnaylitcs.trackButtonEvent("Do not rate now", "0");
		if (fromGame)
        {
            fromGame = false;
            App.LoadLevel(4);
        }
        else
        {
            UIPanelManager panelManager = ComponentHelper.GetParentComponent<UIPanelManager>(panel);
            panelManager.MoveBack();
        }
	}
	
	public void DoNotRateAgain() {
        GoogleAnaylitcs.trackButtonEvent("Do Not rate again", "0");
        PlayerPrefs.SetInt("RateUsDontShow", 1); 
		if (fromGame)
        {
            fromGame = false;
            App.LoadLevel(4);
        }
        else
        {
            UIPanelManager panelManager = ComponentHelper.GetParentComponent<UIPanelManager>(panel);
            panelManager.MoveBack();
        }
	}


}
