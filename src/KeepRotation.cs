/*
 * Only turns off the legacy GUI layout pass at start; its Update has no body.
 */
using UnityEngine;

public class KeepRotation : MonoBehaviour
{
    protected void Start()
    {
        useGUILayout = false;
    }

    protected void Update()
    {
    }
}
