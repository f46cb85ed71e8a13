/*
 * Escape moves the UIPanelManager found by ComponentHelper.GetParentComponent back one step.
 * Execute only records a main-menu page view and does no navigation.
 */
using UnityEngine;

public class EscapeBackChoiseControl : MonoBehaviour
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
            UIPanelManager parent = ComponentHelper.GetParentComponent<UIPanelManager>(this);
            if (parent)
            {
                 parent.MoveBack();
                
            }
           
        }
    }

    protected void Execute()
    {
	    GoogleAnaylitcs.pageView("/MainMenu");
	}
}
