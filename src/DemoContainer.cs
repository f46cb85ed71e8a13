/*
 * Deletes its GameObject at start unless ProductInfo.Instance.isAd is set.
 */
using UnityEngine;

public class DemoContainer : MonoBehaviour 
{

	protected void Start () 
	{
        if (!ProductInfo.Instance.isAd)
		{
            Destroy(gameObject);
		}
	}
}
