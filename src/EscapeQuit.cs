/*
 * Asks for confirmation before quitting, whether triggered by Escape or by a button calling
 * Execute, using the scene's YesNoPanel.
 */
using UnityEngine;

public class EscapeQuit : MonoBehaviour
{
    protected void Start()
    {
        useGUILayout = false;
    }

    protected void Update()
    {
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Execute();
        }
    }

    public void Execute()
    {
	    // Both analytics calls are sent before asking, so every attempt is counted, even when no
	    // YesNoPanel exists and nothing else happens.
	    GoogleAnaylitcs.pageView("/Quit");
		GoogleAnaylitcs.trackButtonEvent("Quit button", "0");
		
        YesNoPanel panel = (YesNoPanel) FindObjectOfType(typeof (YesNoPanel));
        if (panel)
        {
            panel.Quest(Strings.Get("Do you want to quit the game?"), (bool res) =>
                                     {
                                         if (res)
                                         {
                                             // Application.Quit is ignored in the Unity editor,
                                             // and the yes event is tracked after the call.
                                             Application.Quit();
											 GoogleAnaylitcs.trackButtonEvent("Quit yes button", "0");
                                         }
										 else
										 {
											 GoogleAnaylitcs.trackButtonEvent("Quit no button", "0");
										 }
											 
                                     });
        }
    }
}
