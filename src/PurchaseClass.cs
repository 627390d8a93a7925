/*
 * Base for the store back ends that ShopMenu drives: it holds the shop reference that a back end
 * reports to and declares the calls ShopMenu makes on it.
 */
using UnityEngine;

public abstract class PurchaseClass : MonoBehaviour {

	protected ShopMenu shopMenu;
	
	// This needs to be populated with string references for each product:
	protected string[] productIdentifiers;

	public abstract void OnAwake();
	public abstract void OnExit();
	
	public abstract bool AreInAppPurchasesSupported();
	public abstract void PurchaseProduct(ProductData productData);
	public abstract void RequestProductData();

	public abstract void SetProductIdentifiers(ProductData[] productData);

	public virtual void ConsumeProduct(ProductData productData) {}

	/// <summary>
	/// Must be called before store callbacks that read shopMenu run.
	/// </summary>
	public void SetShopMenu(ShopMenu shopMenu) {
		this.shopMenu = shopMenu;
	}

	protected void Log(string text) {
		Debug.Log ("IAB::1 " + text);
	}

	public virtual void OnProductPurchasedVerified(ProductData productData) {}
}
