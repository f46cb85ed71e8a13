/*
 * Back handling for the options screen: Escape tracks the press, then reports a main-menu page
 * view and steps back when a parent UIPanelManager exists.
 */
using UnityEngine;

public class EscapeBackOptions : MonoBehaviour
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
			GoogleAnaylitcs.trackButtonEvent("Options back android button", "0");
			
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
		print("Options back gui");
		GoogleAnaylitcs.trackButtonEvent("Options back gui button", "0");
        GoogleAnaylitcs.pageView("/MainMenu");
	}

}
