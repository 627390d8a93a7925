/*
 * Runs the in-game shop: it builds a table of ProductData indexed by the StoreProduct enum,
 * attaches a PurchaseAndroid component as the store back end, and turns taps on shop buttons into
 * purchase requests. A tap is raycast to a GameObject and handled a tenth of a second later by
 * HandleButtonPress, which matches it against each product's button. TryToBuyProduct refuses while
 * another purchase runs or prices are not finalized, then hands the product to the back end, which
 * calls RedeemProductPurchase to grant coins or drinks and report completion. SetPurchaseIsActive
 * keeps the busy flag and the verifying overlay in step.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopMenu : MonoBehaviour {
	/// <summary>
	/// Set in Awake; the back end reaches the shop through this field as well as through the
	/// reference passed to SetShopMenu.
	/// </summary>
	public static ShopMenu  Instance;		// instance of the class

	// Gameobjects
	public GameObject btnDrinksSmall;
	public GameObject btnDrinksMedium;
	public GameObject btnDrinksLarge;
	public GameObject btnCoinsSmall;
	public GameObject btnCoinsMedium;
	public GameObject btnCoinsLarge;

	public GameObject combo_deal;

	public GameObject btn_combo;
	public GameObject btn_free;
	public GameObject btn_back;

	// Effects
	public GameObject coinEffectObject;
	public GameObject sodaEffectObject;
	public GameObject coinEffectSpawnPositionObject;
	public GameObject sodaEffectSpawnPositionObject;

	// Other Gameobjects
	public GameObject fx_verifying;
	public GameObject lbl_verifying;
	public GameObject bg_transparentBlack;

	// Data
	private bool isPurchaseAttemptActive = false;
	private bool pricesFinalized = false; //set to true when store data has been successfully retrieved. drink pricing and buy buttons not possible yet.

	public bool UseVelbetraItems = false;

	// references
	private Camera menuCamera;
	private GameObject _touchedObject;

	// consume/order verification
	private ProductData[] productData;
	private PurchaseClass purchaseClass;

	string[] productIdentifiers;

	/// <summary>
	/// Set on each OpenShopMenu call and sent with both purchase start and completion reports; it
	/// stays null until the menu is first opened.
	/// </summary>
	string storeContext;

	/*
	 * context can be Title_Screen, After_Bailing, During_Gameplay or Slot_Machine
	 */

	public void Awake() {
		Instance = this;
		gameObject.name = "ShopMenu";
		fx_verifying.SetActive (false);
		lbl_verifying.SetActive (false);

		// AddComponent runs PurchaseAndroid's Awake right away on an active object, before
		// SetShopMenu below gives it this shop.
		purchaseClass = gameObject.AddComponent<PurchaseAndroid> () as PurchaseClass;

		btn_free.transform.Find ("kred").gameObject.SetActive (false);
		btn_free.transform.Find ("coin").gameObject.SetActive (true);
		btn_free.transform.Find ("text").GetComponent<exSpriteFont>().text = "Free Coins";
		
		if (purchaseClass == null) {
			Debug.LogError ("ShopMenu: This platform (" + Application.platform + ") does not have a purchase class. The Shop Menu will not work.");
		} else {
			purchaseClass.SetShopMenu (this);
		}

		// Sized by the enum's value count, so every StoreProduct index used below is in range.
		productData = new ProductData[System.Enum.GetValues(typeof(StoreProduct)).Length]; // NEED THIS RIGHT AWAY
		int index = 0;

		// coins
		index = (int)StoreProduct.Starter_Coins;
		productData [index] = new ProductData ("Small Coin", ProductType.Coin, 1000, btnCoinsSmall);
		productData[index].consumable = true;

		index = (int)StoreProduct.Tasty_Coins;
		productData [index] = new ProductData ("Medium Coin", ProductType.Coin, 3000, btnCoinsMedium);
		productData[index].consumable = true;
		
		index = (int)StoreProduct.Delicious_Coins;
		productData [index] = new ProductData ("Large Coin", ProductType.Coin, 10000, btnCoinsLarge);
		productData[index].consumable = true;
		// drinks
		index = (int)StoreProduct.Starter_Drink;
		productData [index] = new ProductData ("Small Drink", ProductType.Drink, 5, btnDrinksSmall);
		productData[index].consumable = true;
		
		index = (int)StoreProduct.Tasty_Drink;
		productData [index] = new ProductData ("Medium Drink", ProductType.Drink, 15, btnDrinksMedium);
		productData[index].consumable = true;
		
		index = (int)StoreProduct.Delicious_Drink;
		productData [index] = new ProductData ("Large Drink", ProductType.Drink, 50, btnDrinksLarge);
		productData[index].consumable = true;

		// bundle
		index = (int)StoreProduct.EpicBundle;
		// The bundle is the only non-consumable, so after verification the back end redeems it
		// directly instead of consuming it.
		productData [index] = new ProductData ("Epic Bundle", ProductType.Bundle, 5000, 20, btn_combo);
		productData[index].consumable = false;
		productData [index].SetPricePrefix ("One Time Deal! ");

		//combo deal only if bundle has not yet been purchased
		combo_deal.SetActive(!Profile.Instance.PurchasedBundle());

		// SetProductIdentifiers must follow the table's construction, because it writes into each
		// entry by index.
		purchaseClass.OnAwake ();
		purchaseClass.SetProductIdentifiers (productData);

		
	}

	/// <summary>
	/// The camera is found by name here; until it is found, taps are ignored.
	/// </summary>
	public void Start() {
		menuCamera = GameObject.Find ("GUI Camera").GetComponent<Camera>();

		if(UseVelbetraItems){
			OnScreenError.Instance.DisplayText("Using Velbetra items", 10f);
		}

		// only show ad free reminder if the player hasn't already made a purchase this session
		if (!Profile.Instance.HasPurchasedItem()) {
			AdManager.Instance.ShowAdFreeReminder();
		}
	}
		
	public void OnEnable() {
		// always enable the reference to this component for going between menus
		FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
	}
	public void OnDisable() {
		FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
	}

	/// <summary>
	/// Only hits within 50 units count. CancelInvoke plus Invoke debounces taps, so several taps
	/// within 0.1 s lead to one HandleButtonPress for the last object hit. A miss clears the
	/// target.
	/// </summary>
	void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos) {
		Ray ray;
		if (menuCamera != null) {
			ray = menuCamera.ScreenPointToRay (fingerPos);
		} else {
			return; // don't process touches until the camera is found
		}

		RaycastHit rayHit;
		
		if (Physics.Raycast(ray, out rayHit, 50f)) {
			if(rayHit.collider.gameObject != null) {
				_touchedObject = rayHit.collider.gameObject;
				CancelInvoke("HandleButtonPress");
				Invoke("HandleButtonPress", 0.1f);
				
			}
		} else {
			_touchedObject = null;
		}
	}

	/// <summary>
	/// The context defaults to Title_Screen, becomes After_Bailing or During_Gameplay in the two
	/// run states, and the slots menu overrides all of these. For example, opening the shop from
	/// the slots menu during an Endless run gives Slot_Machine.
	/// </summary>
	public void OpenShopMenu() {
		storeContext = "Title_Screen";

		switch( AppManager.Instance.appState ){
		case AppState.Endless:
			if(SessionManager.Instance.IsBailDialogActive()){
				storeContext = "After_Bailing";
			} else {
				storeContext = "During_Gameplay";
			}
			break;
		case AppState.ShortRun:
			if(ShortRunManager.Instance.IsBailDialogActive){
				storeContext = "After_Bailing";
			} else {
				storeContext = "During_Gameplay";
			}
			break;
		}
		if(MenuManager.Instance.GetMenuState() == MenuState.SlotsMenu){
			storeContext = "Slot_Machine";
		}
		Log("OpenShopMenu storeContext is " + storeContext );

		MusicManager.Instance.OpenShopMenu ();
		// In the editor every price shows Free! and buying redeems at once. PurchaseAndroid always
		// reports support, so it never takes the Not Available branch.
		string drinkFallbackText = string.Empty;

		// Use Free instead of pricing the products if nothing has been retrieved from the store
		if (Application.isEditor) {
			pricesFinalized = true; //need to manually indicate that we are not retrieving any prices
			drinkFallbackText = "Free!";
		} else if (purchaseClass.AreInAppPurchasesSupported () == false) {
			pricesFinalized = true; //need to manually indicate that we are not retrieving any prices
			drinkFallbackText = "Not Available";
		} else {
			pricesFinalized = false; //need to wait for store products to be retrieved
		}
		
		if (pricesFinalized) { //the store was not successfully connected
			Debug.Log ("prices have been finalized before product data was retrieved, which means debug mode. set prices to Free.");
			for(int i = 0; i < productData.Length; i++) {
				productData[i].SetPriceString(drinkFallbackText);
				productData[i].BounceIcon();
			}
			
		} else {
			// Prices are blanked, and pricesFinalized stays false until the back end's product
			// retrieval sets it, so buying is blocked meanwhile.
			for(int i = 0; i < productData.Length; i++) {
				productData[i].SetPriceString(string.Empty); //since we use null for sSKU in order to check if the price is set
			}
			purchaseClass.RequestProductData();
			
		}
		
	}
	
	// Update is called once per frame
	public void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			CloseShopMenu();
		}
	}
	
	/// <summary>
	/// Returns to gameplay when a run is active; otherwise it goes back to the previous menu if
	/// that was CasMenu, or else to the main menu.
	/// </summary>
	public void CloseShopMenu() {
		AdManager.Instance.CloseAdFreeReminder ();
		purchaseClass.OnExit ();
		
		SoundManager.Instance.Play (UISound.UISelect);
		
		// build new behavior around if gameplay is active, the state of the game etc.
		if (AppManager.Instance.appState == AppState.Endless) {
				SessionManager.Instance.CloseStoreMenuInGame ();
		} else if(AppManager.Instance.appState == AppState.ShortRun) {
			ShortRunManager.Instance.CloseStoreMenuInGame ();
		} else { //we are probably in the casino
			MusicManager.Instance.FadeOut(1f); //store closing could lead to credits menu or main menu
			
			if(MenuManager.Instance.GetPreviousMenu() == MenuState.CasMenu){
				MenuManager.Instance.ReturnToPreviousMenu();
			} else {
				MenuManager.Instance.ChangeState(MenuState.MainMenu);
			}
		}
	}

	
	/// <summary>
	/// Called through Invoke after a tap. A product button starts a purchase, the free button tells
	/// the back end to exit and opens the free-coins menu, and the back button closes the shop. The
	/// target is cleared at the end so a stale object is not handled again.
	/// </summary>
	public void HandleButtonPress() {
		for(int i = 0; i < productData.Length; i++) {
			if(_touchedObject == productData[i].buttonObject) {
				TryToBuyProduct(productData[i]);
				break;	
			}
		}

		if (_touchedObject == btn_free) {
			purchaseClass.OnExit ();
			MenuManager.Instance.ChangeState (MenuState.FreeCoinsMenu);
		}
		
		if (_touchedObject == btn_back) {
			CloseShopMenu();
		}
		
		if (Input.GetKeyDown (KeyCode.Escape)) {
			CloseShopMenu();
		}
		
		_touchedObject = null;
	}

	public void AddCoins(int amt) {
				Profile.Instance.AddCoins (amt, false);
	}

	public void AddEnergyDrinks(int amt) {
				Profile.Instance.AddSodas (amt, false);
	}

	/// <summary>
	/// isPurchaseAttemptActive is true from TryToBuyProduct until redemption or a failure path
	/// passes false here, and new purchases are refused meanwhile. The back button is hidden for
	/// that time, though Escape in Update still closes the shop.
	/// </summary>
	public void SetPurchaseIsActive(bool value) {
		isPurchaseAttemptActive = value;
		if (btn_back != null) btn_back.SetActive(!value);

		SetVerifyingScreenVisible(value);
	}

	/// <summary>
	/// Checks run in order: purchase in progress, store support, prices finalized; the icon bounces
	/// even when the request is refused. The start is reported before the busy state is set and
	/// before the back end is called; in the editor the product is redeemed at once, without the
	/// store.
	/// </summary>
	public void TryToBuyProduct(ProductData product) {
		Log ("Request to Purchase " + product.productIdentifier);
		product.BounceIcon();
		if(isPurchaseAttemptActive) {
			Log("Purchase denied: Another purchase is currently in progress");
			return;
		}

		if (!purchaseClass.AreInAppPurchasesSupported())
		{
			Log("Purchase denied: In-App Purchases are not supported on this platform");
			return;
		}

		if (!pricesFinalized) {
			Log("Purchase denied: Prices not yet finalized");
			return;
		}

		Dictionary<string, object> data = new Dictionary<string, object> ();
		data.Add("type", product.description );
		data.Add("discount_percent", 0);
		data.Add("context_of_offer", storeContext );
		SollenexManager.Instance.PurchaseStart (product.productIdentifier, 1, data);

		SetPurchaseIsActive (true);

		if (Application.isEditor) {
			RedeemProductPurchase(product);
		} else {
			purchaseClass.PurchaseProduct (product);
		}
	}

	/// <summary>
	/// Forwards to the back end, which on Android either consumes or redeems the product.
	/// </summary>
	public void OnProductPurchasedVerified(ProductData productData){
		purchaseClass.OnProductPurchasedVerified (productData);
	}

	/// <summary>
	/// Grants by type: a bundle adds both coinAmount and drinkAmount, marks the bundle bought and
	/// hides the combo deal, while a coin or drink product adds only its own amount. Coins are
	/// reported as soft and drinks as hard currency; for example, a coin product reports its
	/// coinAmount as soft and 0 as hard.
	/// </summary>
	public void RedeemProductPurchase(ProductData productData) {
		Log ("RedeemProductPurchase: " + productData.description);
		SetPurchaseIsActive(false);

		int soft = 0;
		int hard = 0;
		switch(productData.productType) {
		case ProductType.Bundle:
			AddCoins(productData.coinAmount);
			soft = productData.coinAmount;
			AddEnergyDrinks(productData.drinkAmount);
			hard = productData.drinkAmount;
			Profile.Instance.SetPurchasedBundle(true);
			combo_deal.SetActive(false);
			break;
		case ProductType.Coin:
			AddCoins(productData.coinAmount);
			soft = productData.coinAmount;
			break;
		case ProductType.Drink:
			AddEnergyDrinks(productData.drinkAmount);
			hard = productData.drinkAmount;
			break;
		}

		Dictionary<string, object> data = new Dictionary<string, object> ();
		data.Add("hard_currency_change", hard );
		data.Add("soft_currency_change", soft );
		data.Add ("resources_change", null);
		data.Add("product_id", productData.productIdentifier );
		data.Add("discount_percent", null);
		data.Add("context_of_offer", storeContext );
		data.Add("type", productData.description );
		SollenexManager.Instance.PurchaseComplete (data);

		Profile.Instance.SetHasPurchasedItem(true);
	}

	/// <summary>
	/// Returns the array itself, not a copy, so the back end's price updates land on the shop's own
	/// entries.
	/// </summary>
	public ProductData[] GetProductData() {
		return productData;
	}

	public void SetPricesFinalized(bool value) {
		pricesFinalized = value;
	}

	/* DEBUG */
	protected void Log(string text) {
		// Prefixes each message with the frame count and the runtime type name.
		Debug.Log(Time.frameCount + ": " + GetType() + ": " + text);
	}

	/* ================= End Verifying Screen ============== */
	private void SetVerifyingScreenVisible(bool isVisible) {
		if (lbl_verifying != null)
			lbl_verifying.SetActive (isVisible);

		if (fx_verifying != null) {
			fx_verifying.SetActive (isVisible);
		}

		// Each branch replaces the whole local position, (0,0,-5) while visible and (0,0,1) when
		// hidden, so any x or y offset is reset to zero.
		if (isVisible) {
			if (bg_transparentBlack != null ){
				bg_transparentBlack.transform.localPosition = Vector3.back * 5;
			}
		} else {
			if (bg_transparentBlack != null ){
				bg_transparentBlack.transform.localPosition = Vector3.forward * 1;
			}
		}
	}


}
