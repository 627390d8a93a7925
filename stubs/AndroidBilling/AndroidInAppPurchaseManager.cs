// Stand-in for the Android in-app billing plug-in (not the plug-in itself): an offline store that
// answers on a later frame. Nothing is paid, so a purchase fails unless a test approved it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T live;

    /// <summary>The live T, or a new GameObject named after T carrying one.</summary>
    public static T instance
    {
        get
        {
            if (live == null)
                live = new GameObject(typeof(T).Name).AddComponent<T>();
            return live;
        }
    }

    void Awake()
    {
        if (live == null)
            live = this as T;
    }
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

    readonly List<string> skus = new List<string>();
    readonly Dictionary<string, List<DataEventHandlerFunction>> listeners = new Dictionary<string, List<DataEventHandlerFunction>>();
    readonly List<(int frame, string eventName, BillingResult result)> pending = new List<(int, string, BillingResult)>();
    bool approveNext;
    int orders;

    public void addProduct(string SKU) { skus.Add(SKU); }

    public void addEventListener(string eventName, DataEventHandlerFunction handler)
    {
        if (!listeners.TryGetValue(eventName, out List<DataEventHandlerFunction> list))
            listeners[eventName] = list = new List<DataEventHandlerFunction>();
        list.Add(handler);
    }

    public void removeEventListener(string eventName, DataEventHandlerFunction handler)
    {
        if (listeners.TryGetValue(eventName, out List<DataEventHandlerFunction> list))
            list.Remove(handler);
    }

    public void loadStore(string base64EncodedPublicKey) { Answer(ON_BILLING_SETUP_FINISHED, 0, "Setup successful"); }

    /// <summary>Succeeds; inventory.products holds only what AddProductDetails added.</summary>
    public void retrieveProducDetails() { Answer(ON_RETRIEVE_PRODUC_FINISHED, 0, "Inventory refresh done"); }

    /// <summary>Fails as unpaid unless ApproveNextPurchase was called; an approved purchase is owned until consumed.</summary>
    public void purchase(string SKU)
    {
        if (!approveNext)
        {
            Answer(ON_PRODUCT_PURCHASED, 1, "Payment not completed");
            return;
        }
        approveNext = false;
        orders++;
        // Every field of the purchase is made up here, and originalJson stays empty, while a real
        // Google Play purchase carries the store's own order id and token and its signed receipt
        // JSON.
        GooglePurchaseTemplate bought = new GooglePurchaseTemplate
        {
            orderId = "order." + orders,
            packageName = "com.example.game",
            SKU = SKU,
            time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
            token = Guid.NewGuid().ToString("N")
        };
        inventory.purchases[SKU] = bought;
        Answer(ON_PRODUCT_PURCHASED, 0, "Purchase successful", bought);
    }

    public void consume(string SKU)
    {
        if (inventory.purchases.Remove(SKU, out GooglePurchaseTemplate owned))
            Answer(ON_PRODUCT_CONSUMED, 0, "Consume successful", owned);
        else
            Answer(ON_PRODUCT_CONSUMED, 8, "Item not owned");
    }

    /// <summary>For a host or test: the price retrieveProducDetails reports for SKU.</summary>
    public void AddProductDetails(string SKU, string price)
    {
        inventory.products.Add(new GoogleProductTemplate { SKU = SKU, price = price });
    }

    /// <summary>For a test only: the next purchase goes through as paid (one approval, one purchase).</summary>
    public void ApproveNextPurchase() { approveNext = true; }

    void Answer(string eventName, int response, string message, GooglePurchaseTemplate purchase = null)
    {
        pending.Add((Time.frameCount, eventName, new BillingResult { response = response, message = message, purchase = purchase }));
    }

    /// <summary>Delivers the answers queued on earlier frames.</summary>
    void Update()
    {
        var due = pending.FindAll(p => p.frame < Time.frameCount);
        pending.RemoveAll(p => p.frame < Time.frameCount);
        foreach (var p in due)
            if (listeners.TryGetValue(p.eventName, out List<DataEventHandlerFunction> list))
                foreach (DataEventHandlerFunction handler in list.ToArray())
                    handler(new CEvent { data = p.result });
    }
}

public class AndroidInventory
{
    public List<GoogleProductTemplate> products = new List<GoogleProductTemplate>();
    internal readonly Dictionary<string, GooglePurchaseTemplate> purchases = new Dictionary<string, GooglePurchaseTemplate>();

    public bool IsProductPurchased(string SKU) { return purchases.ContainsKey(SKU); }
}

public class BillingResult
{
    public int response;
    public string message = string.Empty;
    public GooglePurchaseTemplate purchase;
    public bool isSuccess { get { return response == 0; } }
    public bool isFailure { get { return !isSuccess; } }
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
    /// <summary>
    /// Only logs the title and text; the plug-in shows a native Android message dialog instead.
    /// </summary>
    public static void Create(string title, string message) { Debug.Log("Android message: " + title + ": " + message); }
}
