// SKELETON
using System.Collections.Generic;
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T instance { get { throw new System.NotImplementedException(); } }
}

public class CEvent
{
    public object data;
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
    public const string ON_BILLING_SETUP_FINISHED = "on_billing_setup_finished";
    public const string ON_RETRIEVE_PRODUC_FINISHED = "on_retrieve_produc_finished";
    public const string ON_PRODUCT_PURCHASED = "on_product_purchased";
    public const string ON_PRODUCT_CONSUMED = "on_product_consumed";
    public AndroidInventory inventory = new AndroidInventory();
    public void addProduct(string SKU) { throw new System.NotImplementedException(); }
    public void addEventListener(string eventName, DataEventHandlerFunction handler) { throw new System.NotImplementedException(); }
    public void removeEventListener(string eventName, DataEventHandlerFunction handler) { throw new System.NotImplementedException(); }
    public void loadStore(string base64EncodedPublicKey) { throw new System.NotImplementedException(); }
    public void retrieveProducDetails() { throw new System.NotImplementedException(); }
    public void purchase(string SKU) { throw new System.NotImplementedException(); }
    public void consume(string SKU) { throw new System.NotImplementedException(); }
}

public class AndroidInventory
{
    public List<GoogleProductTemplate> products = new List<GoogleProductTemplate>();
    public bool IsProductPurchased(string SKU) { throw new System.NotImplementedException(); }
}

public class BillingResult
{
    public int response;
    public string message = string.Empty;
    public GooglePurchaseTemplate purchase;
    public bool isSuccess { get { throw new System.NotImplementedException(); } }
    public bool isFailure { get { throw new System.NotImplementedException(); } }
}

public class GooglePurchaseTemplate
{
    public string orderId = string.Empty;
    public string packageName = string.Empty;
    public string SKU = string.Empty;
    public long time;
    public string token = string.Empty;
    public string originalJson = string.Empty;
}

public class GoogleProductTemplate
{
    public string SKU = string.Empty;
    public string price = string.Empty;
}

public static class AndroidMessage
{
    public static void Create(string title, string message) { throw new System.NotImplementedException(); }
}
