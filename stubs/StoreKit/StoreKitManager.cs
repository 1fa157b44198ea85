// Stand-in for Prime31 StoreKit's StoreKitManager (iOS in-app purchase), written for this game: the store's answers, raised as events. Off the device no purchase is paid.
using System;
using System.Collections.Generic;
using UnityEngine;

public class StoreKitManager : MonoBehaviour
{
	public static event Action<string> purchaseCancelledEvent;
	public static event Action<StoreKitTransaction> purchaseSuccessfulEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<List<StoreKitProduct>> productListReceivedEvent;

	internal static void OnProductList(string[] productIdentifiers)
	{
		// Off the device the store knows no products.
		if (productListReceivedEvent != null) productListReceivedEvent(new List<StoreKitProduct>());
	}

	internal static void OnPurchase(string productIdentifier)
	{
		Debug.Log("StoreKit: purchase " + productIdentifier + " cancelled");
		if (purchaseCancelledEvent != null) purchaseCancelledEvent("cancelled");
	}
}

public class StoreKitProduct
{
}

public class StoreKitTransaction
{
}
