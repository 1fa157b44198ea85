/*
 * Runs in-app purchases through StoreKit and reports the results to AndroidSDK's PaySuccess and
 * PayFailed, which end whatever payment AndroidSDK has recorded. Init subscribes to the StoreKit
 * events and requests product data, and purchases need a product list to have been received.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 充值苹果pay
/// </summary>
public class PayIphone
{
    public static readonly PayIphone Instance = new PayIphone();
    List<StoreKitProduct> m_ProductList;

    public void Init()
    {
        m_ProductList = new List<StoreKitProduct>();
        // Calling Init again adds a second set of handlers, so each event would then be handled
        // twice.
        StoreKitManager.purchaseCancelledEvent += StoreKitManager_purchaseCancelledEvent;
        StoreKitManager.purchaseSuccessfulEvent += StoreKitManager_purchaseSuccessfulEvent;
        StoreKitManager.purchaseFailedEvent += StoreKitManager_purchaseFailedEvent;
        StoreKitManager.productListReceivedEvent += StoreKitManager_productListReceivedEvent;
		SendProduct ();
    }
    public static void BillIphone(string pCode)
    {
        pCode = PayData.GetPayCode(pCode);
        // A purchase is made only when a product list has arrived and payments are allowed.
        // Otherwise the products are requested again if none are known, and failure is reported at
        // once with a null message. Init must run first, because the list is null before it.
        if (Instance.m_ProductList.Count > 0 &&StoreKitBinding.canMakePayments())
        {
            StoreKitBinding.purchaseProduct(pCode, 1);
        }
        else
        {
            if (Instance.m_ProductList.Count <= 0)
            {
                Instance.SendProduct();
            }
            Instance.StoreKitManager_purchaseFailedEvent(null);
        }
    }

    void StoreKitManager_productListReceivedEvent(List<StoreKitProduct> pAllProducts)
    {
        m_ProductList = pAllProducts;
    }

    void StoreKitManager_purchaseSuccessfulEvent(StoreKitTransaction obj)
    {
        AndroidSDK.PaySuccess(string.Empty);
    }

    void StoreKitManager_purchaseFailedEvent(string obj)
    {
        AndroidSDK.PayFailed(obj);
    }

    void StoreKitManager_purchaseCancelledEvent(string obj)
    {
        // Cancellation is reported as a failure.
        AndroidSDK.PayFailed(obj);
    }

    public void Restore()
    {
        StoreKitBinding.restoreCompletedTransactions();
    }

    void SendProduct()
    {
        Dictionary<int, BillingCode> pTable = CsvTable<BillingCode>.GetTable();
        // The identifiers are the IOS_CODE of every table row, in the table's enumeration order.
        string[] productIdentifiers = new string[pTable.Count];
        int i = 0;
        foreach (BillingCode pItem in pTable.Values)
        {
            productIdentifiers[i++] = pItem.IOS_CODE;
        }
        StoreKitBinding.requestProductData(productIdentifiers);
    }
}
