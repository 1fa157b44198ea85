// Stand-in for Prime31 StoreKit's StoreKitBinding (iOS in-app purchase), written for this game: the calls into the store, answered through StoreKitManager's events.
public static class StoreKitBinding
{
	public static bool canMakePayments()
	{
		return true;
	}

	public static void purchaseProduct(string productIdentifier, int quantity)
	{
		StoreKitManager.OnPurchase(productIdentifier);
	}

	// Nothing was bought, so there is nothing to restore.
	public static void restoreCompletedTransactions()
	{
	}

	public static void requestProductData(string[] productIdentifiers)
	{
		StoreKitManager.OnProductList(productIdentifiers);
	}
}
