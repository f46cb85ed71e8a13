/*
 * Deletes its GameObject at start unless ProductInfo.Instance.isBilling is set.
 */
using UnityEngine;

public class BillingObject : MonoBehaviour 
{

	protected void Start () 
	{
        if (!ProductInfo.Instance.isBilling)
		{
        Destroy(gameObject);
		}
	}
}
