/*
 * Back handling for the unlock screen reached from levels: Escape tracks the press, then reports a
 * "/Levels" page view and steps back when a parent UIPanelManager exists.
 */
using UnityEngine;

public class EscapeBackLvlLevels : MonoBehaviour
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
			print("Options back android");
			GoogleAnaylitcs.trackButtonEvent("UnlockLvl Levels back android button", "0");
			
			UIPanelManager parent = ComponentHelper.GetParentComponent<UIPanelManager>(this);
			if (parent)
			{
				GoogleAnaylitcs.pageView("/Levels");
		        parent.MoveBack();
		        
		    }
		   
        }
    }

	/// <summary>
	/// Records the same "/Levels" page view as the Escape path but moves no panel.
	/// </summary>
	protected void Execute()
    {
		print("Options back gui");
		GoogleAnaylitcs.trackButtonEvent("UnlockLvl Levels back gui button", "0");
        GoogleAnaylitcs.pageView("/Levels");
	}

   
}
