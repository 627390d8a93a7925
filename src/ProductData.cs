using UnityEngine;

/// <summary>
/// A store product and its button: the price is shown on the button's child "price".
/// </summary>
public class ProductData
{
    public string description;
    public ProductType productType;
    public int coinAmount;
    public int drinkAmount;
    public GameObject buttonObject;
    public bool consumable;
    public string productIdentifier;

    private string pricePrefix = string.Empty;
    private Vector3 baseScale;

    /// <summary>
    /// A coin or drink product: amount is the coins of a Coin product and the drinks of a Drink
    /// product.
    /// </summary>
    public ProductData(string description, ProductType productType, int amount, GameObject buttonObject)
        : this(description, productType, productType == ProductType.Drink ? 0 : amount, productType == ProductType.Drink ? amount : 0, buttonObject)
    {
    }

    public ProductData(string description, ProductType productType, int coinAmount, int drinkAmount, GameObject buttonObject)
    {
        this.description = description;
        this.productType = productType;
        this.coinAmount = coinAmount;
        this.drinkAmount = drinkAmount;
        this.buttonObject = buttonObject;
        // Captured once, so each bounce restarts from the original size.
        baseScale = buttonObject.transform.localScale;
    }

    /// <summary>
    /// Only products given an identifier can be bought; the bundle gets none once it is owned.
    /// </summary>
    public bool isAvailableForPurchase
    {
        get { return !string.IsNullOrEmpty(productIdentifier); }
    }

    public void SetProductIdenfitifer(string productIdentifier)
    {
        this.productIdentifier = productIdentifier;
    }

    public void SetPricePrefix(string prefix)
    {
        pricePrefix = prefix;
    }

    /// <summary>
    /// Shows the prefix and price on the button; false when the price is empty (not known yet).
    /// </summary>
    public bool SetPriceString(string price)
    {
        buttonObject.transform.Find("price").GetComponent<exSpriteFont>().text = pricePrefix + price;
        return !string.IsNullOrEmpty(price);
    }

    public void BounceIcon()
    {
        iTween.Stop(buttonObject);
        buttonObject.transform.localScale = baseScale;
        iTween.PunchScale(buttonObject, Vector3.one * 1.2f, 0.2f);
    }

    public override string ToString()
    {
        return description + " (" + productIdentifier + ")";
    }
}
