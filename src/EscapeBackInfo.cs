/*
 * Handles leaving the info screen: Escape always records the button event, then sends a main-menu
 * page view and steps back when a parent UIPanelManager is found.
 */
using UnityEngine;

public class EscapeBackInfo : MonoBehaviour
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
            print("info back android");
			GoogleAnaylitcs.trackButtonEvent("Info back android button", "0");
			
			UIPanelManager parent = ComponentHelper.GetParentComponent<UIPanelManager>(this);
            if (parent)
            {
                GoogleAnaylitcs.pageView("/MainMenu");
                 parent.MoveBack();
            }
        }
    }
	
    /// <summary>
    /// The on-screen back path only records analytics and moves no panel itself.
    /// </summary>
    protected void Execute()
    {
        print("info back gui");
		GoogleAnaylitcs.trackButtonEvent("Info back gui button", "0");
        GoogleAnaylitcs.pageView("/MainMenu");
	}
}
