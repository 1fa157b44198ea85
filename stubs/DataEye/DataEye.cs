// Stand-in for DataEye analytics (DCAgent, DCAccount, DCEvent, DCCoin, DCVirtualCurrency), written for this game: events are logged to the console, nothing is sent.
using UnityEngine;

public class DCAgent
{
	static readonly DCAgent s_Instance = new DCAgent();

	public static DCAgent getInstance() { return s_Instance; }

	public static void setReportMode(DCReportMode mode) { Debug.Log("DataEye: report mode " + mode); }

	public static void onKillProcessOrExit() { Debug.Log("DataEye: exit"); }

	/// <summary>
	/// Only logs the ids and stores nothing, so no other DataEye call in this stub needs it to be
	/// called first.
	/// </summary>
	public void initWithAppIdAndChannelId(string appId, string channelId) { Debug.Log("DataEye: init " + appId + " " + channelId); }
}

public static class DCAccount
{
	// No account is signed in.
	public static string getAccountId() { return string.Empty; }
}

public static class DCEvent
{
	public static void onEvent(string eventId) { Debug.Log("DataEye: event " + eventId); }
}

public static class DCCoin
{
	public static void lost(string reason, string coinType, long lost, long left) { Debug.Log("DataEye: coin lost " + reason + " " + coinType + " " + lost + " left " + left); }

	public static void gain(string reason, string coinType, long gain, long left) { Debug.Log("DataEye: coin gain " + reason + " " + coinType + " " + gain + " left " + left); }
}

public static class DCVirtualCurrency
{
	public static void paymentSuccess(string orderId, string iapId, float currencyAmount, string currencyType, string paymentType)
	{
		Debug.Log("DataEye: payment " + orderId + " " + iapId + " " + currencyAmount + " " + currencyType + " " + paymentType);
	}
}
