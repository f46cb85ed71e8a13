/*
 * Kept only in demo products, where Execute records the press and opens
 * ProductInfo.Instance.fullVersionLink. Elsewhere, Start deletes its GameObject.
 */
using UnityEngine;

public class FullGameButton : MonoBehaviour 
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
		GoogleAnaylitcs.trackButtonEvent("Full game Levels button", "0");
        Application.OpenURL(ProductInfo.Instance.fullVersionLink);
	}
}
