using UnityEngine;

/// <summary>
/// Screen flash source named by GuiGame.flashSource; its screenshot code is empty in the first commit.
/// </summary>
public class Flash : MonoBehaviour
{
}
