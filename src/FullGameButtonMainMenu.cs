/*
 * Main-menu version of the full-game button: deleted at start outside demo products; otherwise it
 * records a main-menu event and opens fullVersionLink.
 */
using UnityEngine;

public class FullGameButtonMainMenu : MonoBehaviour 
{
    protected void Start()
    {
        useGUILayout = false;
        if (!ProductInfo.Instance.isDemo)
        {
            Destroy(gameObject);
        }
	}

    protected void Execute()
    {
	    GoogleAnaylitcs.trackButtonEvent("Full game MainMenu button", "0");
        Application.OpenURL(ProductInfo.Instance.fullVersionLink);
	}
}
