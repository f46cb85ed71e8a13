using UnityEngine;

/// <summary>
/// Screen flash source named by GuiGame.flashSource; it has no behaviour of its own.
/// </summary>
public class Flash : MonoBehaviour
{
}
