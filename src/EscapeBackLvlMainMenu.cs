/*
 * Back handling for the unlock screen reached from the main menu: Escape tracks the press, then
 * reports a main-menu page view and steps back when a parent UIPanelManager exists.
 */
using UnityEngine;

public class EscapeBackLvlMainMenu : MonoBehaviour
{

    protected void Start()
    {
        useGUILayout = false;
    }

	
	

    protected void Update()
    {
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			print("back");
			print("UnlockLvl MainMenu back android");
			GoogleAnaylitcs.trackButtonEvent("UnlockLvl MainMenu back android button", "0");
			
			UIPanelManager parent = ComponentHelper.GetParentComponent<UIPanelManager>(this);
			if (parent)
			{
				GoogleAnaylitcs.pageView("/MainMenu");
		        parent.MoveBack();
               
		    }
		   
        }
    }

	/// <summary>
	/// Analytics only; this method moves no panel.
	/// </summary>
	protected void Execute()
    {
		print("UnlockLvl MainMenu back gui");
		GoogleAnaylitcs.trackButtonEvent("UnlockLvl MainMenu gui button", "0");
        GoogleAnaylitcs.pageView("/MainMenu");
	}

  
}
