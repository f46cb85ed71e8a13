/*
 * Back handling for the levels screen: the Escape event is always tracked, while the page view and
 * MoveBack need a parent UIPanelManager.
 */
using UnityEngine;

public class EscapeBackLevels : MonoBehaviour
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
			print("levels back android");
			GoogleAnaylitcs.trackButtonEvent("Levels back android button", "0");
			
			UIPanelManager parent = ComponentHelper.GetParentComponent<UIPanelManager>(this);
			if (parent)
			{
                GoogleAnaylitcs.pageView("/MainMenu");
                parent.MoveBack();

            }
           
        }
    }

    /// <summary>
    /// Analytics only: this path does not call MoveBack.
    /// </summary>
    protected void Execute()
    {
        print("info back gui");
		GoogleAnaylitcs.trackButtonEvent("Levels back gui button", "0");
        GoogleAnaylitcs.pageView("/MainMenu");
    }

}
