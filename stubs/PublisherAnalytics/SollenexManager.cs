// Stand-in for the publisher's analytics and receipt-check service (not the service itself): each
// report is only logged.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SollenexManager
{
    public static readonly SollenexManager Instance = new SollenexManager();

    public void PurchaseStart(string productId, int quantity, Dictionary<string, object> data)
    {
        Debug.Log("Publisher analytics: purchase start " + productId + " x" + quantity + " " + Describe(data));
    }

    public void PurchaseComplete(Dictionary<string, object> data)
    {
        Debug.Log("Publisher analytics: purchase complete " + Describe(data));
    }

    public void PurchaseFail(string reason, string errorCode)
    {
        Debug.Log("Publisher analytics: purchase fail " + reason + " (" + errorCode + ")");
    }

    /// <summary>Logs the receipt; nothing is checked.</summary>
    public void VerifyPurchase(ProductData productData, GooglePurchaseTemplate purchase)
    {
        Debug.Log("Publisher receipt check: " + productData.productIdentifier + ", order " + purchase.orderId + ", receipt " + purchase.originalJson);
    }

    static string Describe(Dictionary<string, object> data)
    {
        return "{" + string.Join(", ", data.Select(pair => pair.Key + "=" + pair.Value)) + "}";
    }
}
