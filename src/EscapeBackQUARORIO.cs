/*
 * Back handling for the QUARORIO screen: Escape tracks the press, then reports a main-menu page
 * view and steps back when a parent UIPanelManager exists.
 */
using UnityEngine;

public class EscapeBackQUARORIO : MonoBehaviour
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
			print("QUARORIO back android");
			GoogleAnaylitcs.trackButtonEvent("QUARORIO back android button", "0");
			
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
		print("QUARORIO back gui");
		GoogleAnaylitcs.trackButtonEvent("QUARORIO back gui button", "0");
        GoogleAnaylitcs.pageView("/MainMenu");
	}

   
}
