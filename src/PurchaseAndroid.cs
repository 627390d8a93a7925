/*
 * Connects the shop to Android in-app billing through the AndroidInAppPurchaseManager singleton
 * and runs each purchase as a chain of one-shot event handlers. Awake registers the SKUs and
 * starts billing setup. Once setup succeeds, product details are fetched, and
 * OnRetrieveProductsFinished copies store prices into the shop's ProductData and finalizes them. A
 * purchase goes PurchaseProduct, purchase, OnProductPurchased, VerifyProductPurchase, then
 * OnProductPurchasedVerified, which either consumes the item (OnProductConsumed then redeems it)
 * or redeems it at once. Each handler removes its own listener when it fires, and product lookups
 * match SKUs against the shop menu's ProductData array.
 */
using UnityEngine;
using Boomlagoon.JSON;
using System;

public class PurchaseAndroid : PurchaseClass {

	/// <summary>
	/// The key handed to loadStore when billing setup starts in Awake.
	/// </summary>
	private static string GoogleAppKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
	private static string GoogleAppKeyTest = "YOUR_GOOGLE_PLAY_PUBLIC_KEY_TEST";


	/// <summary>
	/// Set only by OnBillingConnected from the setup result; it keeps its default of false until
	/// setup reports back.
	/// </summary>
	private bool inAppBillSupported;

	public override void OnAwake()
	{
		
	}

	public override void OnExit()
	{
		
	}

	/// <summary>
	/// Runs when ShopMenu adds this component; Unity calls Awake inside AddComponent on an active
	/// object, so setup starts before SetShopMenu has been called. The SKUs registered here must
	/// match the identifiers assigned in SetProductIdentifiers, or store products will not line up
	/// with shop entries.
	/// </summary>
	public void Awake() {
		Log ("Awake ()");

		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct("com.sollenex.mobile.epicskater.google.t02_soft");
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct("com.sollenex.mobile.epicskater.google.t05_soft");
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct("com.sollenex.mobile.epicskater.google.t10_soft");
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct("com.sollenex.mobile.epicskater.google.t02_hard");
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct("com.sollenex.mobile.epicskater.google.t05_hard");
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct("com.sollenex.mobile.epicskater.google.t10_hard");
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct("com.sollenex.mobile.epicskater.google.t05_nbp");
		
		// Registered before loadStore so the handler is attached by the time setup finishes; the
		// handler removes itself, so it runs once.
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener(AndroidInAppPurchaseManager.ON_BILLING_SETUP_FINISHED, OnBillingConnected);
		
		SA_Singleton<AndroidInAppPurchaseManager>.instance.loadStore(GoogleAppKey);
		
		// A random id is created on the first run and kept in PlayerPrefs; the "N" format gives 32
		// hex digits with no dashes, and later runs keep the stored value.
		if(!PlayerPrefs.HasKey("developerPayload")){
			string developerPayload = Guid.NewGuid().ToString("N");
			PlayerPrefs.SetString("developerPayload", developerPayload);
		}
		
	}

	/*------------------------------------

	Public Methods

	------------------------------------*/

	public override bool AreInAppPurchasesSupported() {
		// Returns true whatever the billing setup outcome, so ShopMenu's support checks never
		// block a purchase on Android.
		Log ("AreInAppPurchasesSupported ()");
		return true;
	}

	/// <summary>
	/// Only logs, because on Android prices arrive through OnRetrieveProductsFinished, which
	/// OnBillingConnected starts.
	/// </summary>
	public override void RequestProductData() {
		Log ("RequestProductData ()");
	}

	/// <summary>
	/// Fills both the local identifier table and the shop's ProductData entries by StoreProduct
	/// index. The productData array must already hold an object at every index, which
	/// ShopMenu.Awake ensures before calling this.
	/// </summary>
	public override void SetProductIdentifiers(ProductData[] productData) {
		Log ("SetProductIdentifiers (ProductData[] productData)");
		productIdentifiers = new string[System.Enum.GetValues(typeof(StoreProduct)).Length];
		productIdentifiers[(int)StoreProduct.Starter_Coins] = "com.sollenex.mobile.epicskater.google.t02_soft";
		productIdentifiers[(int)StoreProduct.Tasty_Coins] = "com.sollenex.mobile.epicskater.google.t05_soft";
		productIdentifiers[(int)StoreProduct.Delicious_Coins] = "com.sollenex.mobile.epicskater.google.t10_soft";
		productIdentifiers[(int)StoreProduct.Starter_Drink] = "com.sollenex.mobile.epicskater.google.t02_hard";
		productIdentifiers[(int)StoreProduct.Tasty_Drink] = "com.sollenex.mobile.epicskater.google.t05_hard";
		productIdentifiers[(int)StoreProduct.Delicious_Drink] = "com.sollenex.mobile.epicskater.google.t10_hard";
		productIdentifiers[(int)StoreProduct.EpicBundle] = "com.sollenex.mobile.epicskater.google.t05_nbp";

		productData[(int)StoreProduct.Starter_Coins].SetProductIdenfitifer ("com.sollenex.mobile.epicskater.google.t02_soft");//Small Pack
		productData[(int)StoreProduct.Tasty_Coins].SetProductIdenfitifer ("com.sollenex.mobile.epicskater.google.t05_soft");//Med Pack
		productData[(int)StoreProduct.Delicious_Coins].SetProductIdenfitifer ("com.sollenex.mobile.epicskater.google.t10_soft");//Large Pack
		productData[(int)StoreProduct.Starter_Drink].SetProductIdenfitifer ("com.sollenex.mobile.epicskater.google.t02_hard");
		productData[(int)StoreProduct.Tasty_Drink].SetProductIdenfitifer ("com.sollenex.mobile.epicskater.google.t05_hard");
		productData[(int)StoreProduct.Delicious_Drink].SetProductIdenfitifer ("com.sollenex.mobile.epicskater.google.t10_hard");

		// Skipped once the profile records the bundle as bought, so that entry is not assigned the
		// bundle SKU here.
		if (!Profile.Instance.PurchasedBundle ()) {
			productData[(int)StoreProduct.EpicBundle].SetProductIdenfitifer ("com.sollenex.mobile.epicskater.google.t05_nbp");
		}

	}

	/*------------------------------------

	Billing Handlers

	------------------------------------*/

	private void OnBillingConnected(CEvent e) {
		// The payload is cast with as, so data of another type gives null here.
		BillingResult res = e.data as BillingResult;
		// Removed first so a later setup event does not run this handler again.
		SA_Singleton<AndroidInAppPurchaseManager>.instance.removeEventListener(AndroidInAppPurchaseManager.ON_BILLING_SETUP_FINISHED, OnBillingConnected);
		
		Log("OnBillingConnected(CEvent e) = " + res.isSuccess.ToString());
		
		// On success, product details are requested; their prices come back in
		// OnRetrieveProductsFinished.
		if (res.isSuccess) {
			SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener(AndroidInAppPurchaseManager.ON_RETRIEVE_PRODUC_FINISHED, OnRetrieveProductsFinished);
			SA_Singleton<AndroidInAppPurchaseManager>.instance.retrieveProducDetails();
			
			inAppBillSupported = true;
			
			Log("inAppBillSupported = true;");
			
		} else {
			inAppBillSupported = false;
			Log("inAppBillSupported = false;");
		}
	}

	/*------------------------------------

	Purchase Handlers

	------------------------------------*/

	public override void PurchaseProduct(ProductData productData) {
		Log("PurchaseProduct (ProductData productData) = " + productData.productIdentifier.ToString());
		
		// An owned consumable is consumed instead of bought again; OnProductConsumed then redeems
		// it, so that earlier purchase is delivered and no new purchase starts. Non-consumables
		// and items not in the inventory go straight to purchase.
		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(productData.productIdentifier)  && productData.consumable) {
			consume (productData.productIdentifier);
		} else {
			purchase (productData.productIdentifier);
		}
	}

	/// <summary>
	/// Adds a one-shot listener on each call; OnProductPurchased removes it when the result
	/// arrives.
	/// </summary>
	public void purchase(string SKU) {
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener(AndroidInAppPurchaseManager.ON_PRODUCT_PURCHASED, OnProductPurchased);
		Log ("purchase(string SKU) = " + SKU);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase(SKU);
	}

	/// <summary>
	/// Same one-shot pattern as purchase, with OnProductConsumed removing the listener.
	/// </summary>
	public void consume(string SKU) {
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener(AndroidInAppPurchaseManager.ON_PRODUCT_CONSUMED, OnProductConsumed);
		Log ("consume(string SKU) = " + SKU);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.consume(SKU);
	}

	private void OnProductPurchased(CEvent e ) {
		SA_Singleton<AndroidInAppPurchaseManager>.instance.removeEventListener(AndroidInAppPurchaseManager.ON_PRODUCT_PURCHASED, OnProductPurchased);
	
		BillingResult res = e.data as BillingResult;

		Log("OnProductPurchased(CEvent e) = " + res.isSuccess.ToString() );
		
		if (res.isSuccess) {
			GooglePurchaseTemplate purchase = res.purchase;
			
			// Rebuilds a purchase JSON from the result's fields and stores it in originalJson,
			// which then travels with the purchase into VerifyProductPurchase and the verification
			// call. Numbers go into the JSON object as double values.
			JSONObject jsonObj = new JSONObject
			                                     { {"orderId", purchase.orderId},
				{"packageName", purchase.packageName},
				{"productId", purchase.SKU},
				{"purchaseTime", (double) purchase.time},
				{"purchaseState", (double) 0},
				{"developerPayload", "simply_payload_" + purchase.SKU},
				{"purchaseToken", purchase.token}
			};
			
			string jsonString = jsonObj.ToString();
			purchase.originalJson = jsonString;
			
			Log ("jsonString = " + jsonString);
			
			ProductData productData = null;
			// The SKU is checked against the shop list before verifying; an unknown SKU is only
			// logged.
			productData = FindProductFromResult (purchase);

			if (productData != null) {
				VerifyProductPurchase (purchase);
			} else {
				Log ("productData == null!!!");
			}
			
		} else {//special handling of user canceling the purchase? v5.3.3 2013-08-19
			// An empty-SKU template is sent through VerifyProductPurchase; when no shop entry has
			// an empty identifier, the lookup takes its not-found path, which clears the busy
			// state and reports the failure.
			GooglePurchaseTemplate purchase = new GooglePurchaseTemplate();
			purchase.SKU = string.Empty;
			if (OnScreenError.Instance) {
				OnScreenError.Instance.DisplayText("There was an error while purchasing this product", 10f);
			}
			// Clears the busy state and the verifying overlay so another purchase can be tried.
			if (ShopMenu.Instance) {
				ShopMenu.Instance.SetPurchaseIsActive(false);
			}
			VerifyProductPurchase(purchase); //KRED constructs a fail report out of an empty purchase template
			Log ("Product Purchase Failed");
		}
		
		Log ("Purchased Responce: " + res.response.ToString() + " " + res.message);
	}

	/// <summary>
	/// Unlike FindProductFromResult, the loop does not break, so if two entries share a SKU the
	/// last one wins. A match goes to the manager's VerifyPurchase and then straight on to
	/// OnProductPurchasedVerified once that call returns. No match clears the shop's busy state and
	/// reports a failure with a reason text.
	/// </summary>
	private void VerifyProductPurchase (GooglePurchaseTemplate purchase) {
		ProductData productData = null;
		bool foundproduct = false;
		ProductData[] productList = shopMenu.GetProductData ();
		
		Log ("purchase.originalJson = " + purchase.originalJson);
		Log ("RedeemProductPurchase (GooglePurchaseTemplate purchase) = " + purchase.SKU);
		for (int i = 0; i < productList.Length; i++) {
			if (productList[i].productIdentifier == purchase.SKU) {
				productData = productList[i];
				foundproduct = true;
			}
		}
		if(foundproduct){
			Log ("if (matchedProductID)");
			SollenexManager.Instance.VerifyPurchase(productData, purchase);
			OnProductPurchasedVerified(productData);
		} else {
			Log ("Could not identify product associated with (" + purchase.SKU + ")");
			shopMenu.SetPurchaseIsActive (false);
			SollenexManager.Instance.PurchaseFail("Could not identify product ID", "Unknown");
		}
	}

	/// <summary>
	/// For consumables this starts consume, and the item is redeemed only when OnProductConsumed
	/// reports success; non-consumables, such as the bundle, are redeemed at once.
	/// </summary>
	public override void OnProductPurchasedVerified(ProductData productData) {
		Log("OnProductPurchasedVerified(ProductData productData)" + productData.ToString());

		if (productData != null) {
			if (productData.consumable) { // also consumables must be verified before use
				consume (productData.productIdentifier);
			} else {
				ShopMenu.Instance.RedeemProductPurchase(productData);
			}
		} else {
			Log ("productData == null!!!");
		}
	}

	/*------------------------------------

	Consume Handlers

	------------------------------------*/

	private void OnProductConsumed(CEvent e) {
		// For consumables, redemption happens only here; on failure, an Android dialog shows the
		// response code and message.
		SA_Singleton<AndroidInAppPurchaseManager>.instance.removeEventListener(AndroidInAppPurchaseManager.ON_PRODUCT_CONSUMED, OnProductConsumed);
		BillingResult res = e.data as BillingResult;
		
		Log("OnProductConsumed(CEvent e) = " + res.isSuccess.ToString());
		
		if (res.isSuccess) {
			ProductData productData = null;
			// The lookup uses the SKU from the purchase carried by the consume result.
			productData = FindProductFromResult (res.purchase);
			
			if (productData != null) {
				ShopMenu.Instance.RedeemProductPurchase(productData);
			} else {
				Log ("productData == null!!!");
			}
			
		} else {
			AndroidMessage.Create("Product Consume Failed", res.response.ToString() + " " + res.message);
		}
		
		Log ("Cousume Responce: " + res.response.ToString() + " " + res.message);
	}

	/// <summary>
	/// Linear search that returns the first shop entry whose identifier equals the purchase SKU, or
	/// null when none matches.
	/// </summary>
	private ProductData FindProductFromResult (GooglePurchaseTemplate purchase) {
		ProductData[] productList = shopMenu.GetProductData ();
		
		Log ("FindProductFromResult() " + purchase.ToString());
		for (int i = 0; i < productList.Length; i++) {
			if (productList[i].productIdentifier == purchase.SKU) {
				return productList[i];
			}
		}
		return null;
	}


	/*------------------------------------

	Retrieve Product Handlers

	------------------------------------*/

	private void OnRetrieveProductsFinished(CEvent e) {
		BillingResult res = e.data as BillingResult;
		SA_Singleton<AndroidInAppPurchaseManager>.instance.removeEventListener(AndroidInAppPurchaseManager.ON_RETRIEVE_PRODUC_FINISHED, OnRetrieveProductsFinished);

		Log("OnRetrieveProductsFinished(CEvent e) = " + res.isSuccess.ToString());

		// Only logs the outcome; the price copy below runs either way, using whatever the
		// inventory holds.
		if(res.isFailure) {
			Log("result.isFailure");
		} else if(res.isSuccess) {
			Log("result.isSuccess");
		} else {
			Log("result.other");
		}

		System.Collections.Generic.List<GoogleProductTemplate> productList = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.products;
		ProductData[] productsList = shopMenu.GetProductData ();

		// Stays true unless a matched entry rejects its price. Store products with no matching
		// available entry leave it unchanged, and an empty store list leaves it true.
		bool allPricesSet = true;

		foreach (GoogleProductTemplate gpt in productList) {
			Log(gpt.ToString () + "\n");

			Log (productsList.Length.ToString());

			for (int i = 0; i < productsList.Length; i++ ) {
				// Only entries marked available for purchase take a price, and the break stops at
				// the first match.
				if (productsList[i].productIdentifier == gpt.SKU && productsList[i].isAvailableForPurchase) {
					Log (gpt.price.ToString ());
					bool tmp = productsList[i].SetPriceString(gpt.price);
					if (tmp == false) {
						allPricesSet = false;
					}
					break;
				}
			}
		}

		// This is the flag TryToBuyProduct checks; until it is set, every purchase attempt is
		// refused.
		if (allPricesSet) {
			shopMenu.SetPricesFinalized (true);
		}
	}


}
