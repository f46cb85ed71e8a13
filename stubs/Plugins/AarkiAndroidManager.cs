// Stand-in for the Aarki offer-wall Android plugin's event manager: the balance events are raised only by a
// test through the Raise* methods.
using System;

public static class AarkiAndroidManager
{
	public static event Action<string, int> userBalanceRetrievedEvent;
	public static event Action<string, string> userBalanceFailedEvent;

	public static void RaiseUserBalanceRetrieved(string placementId, int balance)
	{
		if (userBalanceRetrievedEvent != null) userBalanceRetrievedEvent(placementId, balance);
	}

	public static void RaiseUserBalanceFailed(string placementId, string error)
	{
		if (userBalanceFailedEvent != null) userBalanceFailedEvent(placementId, error);
	}
}
