// Stand-in for the Google Play in-app billing plugin: init is logged and nothing is ever bought; the manager's
// events are raised only by a test through the Raise* methods.
using System;
using UnityEngine;

public static class IABAndroid
{
	public static void init(string publicKey)
	{
		Debug.Log("IABAndroid.init(" + publicKey + ")");
	}
}

public static class IABAndroidManager
{
	public static event Action<bool> billingSupportedEvent;
	public static event Action<string, string> purchaseSignatureVerifiedEvent;
	public static event Action<string> purchaseSucceededEvent;
	public static event Action<string> purchaseCancelledEvent;
	public static event Action<string> purchaseRefundedEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action transactionsRestoredEvent;
	public static event Action<string> transactionRestoreFailedEvent;

	public static void RaiseBillingSupported(bool isSupported)
	{
		if (billingSupportedEvent != null) billingSupportedEvent(isSupported);
	}

	public static void RaisePurchaseSignatureVerified(string signedData, string signature)
	{
		if (purchaseSignatureVerifiedEvent != null) purchaseSignatureVerifiedEvent(signedData, signature);
	}

	public static void RaisePurchaseSucceeded(string productId)
	{
		if (purchaseSucceededEvent != null) purchaseSucceededEvent(productId);
	}

	public static void RaisePurchaseCancelled(string productId)
	{
		if (purchaseCancelledEvent != null) purchaseCancelledEvent(productId);
	}

	public static void RaisePurchaseRefunded(string productId)
	{
		if (purchaseRefundedEvent != null) purchaseRefundedEvent(productId);
	}

	public static void RaisePurchaseFailed(string productId)
	{
		if (purchaseFailedEvent != null) purchaseFailedEvent(productId);
	}

	public static void RaiseTransactionsRestored()
	{
		if (transactionsRestoredEvent != null) transactionsRestoredEvent();
	}

	public static void RaiseTransactionRestoreFailed(string error)
	{
		if (transactionRestoreFailedEvent != null) transactionRestoreFailedEvent(error);
	}
}
