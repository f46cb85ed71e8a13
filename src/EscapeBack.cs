/*
 * On Escape, which Unity also reports for the Android back key, moves the UIPanelManager found by
 * ComponentHelper.GetParentComponent back one step. With no manager found, it only logs.
 */
using UnityEngine;

public class EscapeBack : MonoBehaviour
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
}
