/*
 * Holds the colliders for the throttle, drag, jump and tilt buttons as inspector references; at
 * start it only turns off the legacy GUI layout pass.
 */
using UnityEngine;

public class ControllerUI : MonoBehaviour
{    
    public Collider throttleButton;
    public Collider dragButton;
    public Collider jumpButton;
    public Collider tiltLeftButton;
    public Collider tiltRightButton;

    protected void Start()
	{
        useGUILayout = false;
    }
}
