/*
 * Brings the assigned panel in 0.1 seconds after start. Invoke finds showCallForAction by name, so
 * renaming that method breaks the call.
 */
using UnityEngine;

public class CallForAction : MonoBehaviour 
{
    public UIPanelBase panel;

	protected void Start () 
    {
        Invoke("showCallForAction", 0.1f);	
	}
	
   private void showCallForAction()
    {
        UIPanelManager.instance.BringIn(panel);
    }
}
