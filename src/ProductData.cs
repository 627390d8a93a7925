// SKELETON
using UnityEngine;

public class ProductData
{
    public string description;
    public ProductType productType;
    public int coinAmount;
    public int drinkAmount;
    public GameObject buttonObject;
    public bool consumable;
    public string productIdentifier;
    public ProductData(string description, ProductType productType, int amount, GameObject buttonObject) { throw new System.NotImplementedException(); }
    public ProductData(string description, ProductType productType, int coinAmount, int drinkAmount, GameObject buttonObject) { throw new System.NotImplementedException(); }
    public bool isAvailableForPurchase { get { throw new System.NotImplementedException(); } }
    public void SetProductIdenfitifer(string productIdentifier) { throw new System.NotImplementedException(); }
    public void SetPricePrefix(string prefix) { throw new System.NotImplementedException(); }
    public bool SetPriceString(string price) { throw new System.NotImplementedException(); }
    public void BounceIcon() { throw new System.NotImplementedException(); }
}
