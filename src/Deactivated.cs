/*
 * Turns its whole object tree off when the object awakes, then removes this component.
 */
using UnityEngine;

public class Deactivated : MonoBehaviour 
{
    protected void Awake()
    {
        useGUILayout = false;
        gameObject.SetActiveRecursively(false);
        Destroy(this);
    }
}
