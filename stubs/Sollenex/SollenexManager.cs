// SKELETON
using System.Collections.Generic;

public class SollenexManager
{
    public static readonly SollenexManager Instance = new SollenexManager();
    public void PurchaseStart(string productId, int quantity, Dictionary<string, object> data) { throw new System.NotImplementedException(); }
    public void PurchaseComplete(Dictionary<string, object> data) { throw new System.NotImplementedException(); }
    public void PurchaseFail(string reason, string errorCode) { throw new System.NotImplementedException(); }
    public void VerifyPurchase(ProductData productData, GooglePurchaseTemplate purchase) { throw new System.NotImplementedException(); }
}
