/*
 * Declares a component whose Start method does nothing.
 */
using UnityEngine;

public class QUARORIODateCheck : MonoBehaviour
{
    void Start()
    {
    }

}
