/*
 * Exercises the coin shop, its hub, free coins and ads against the Android in-app purchase manager
 * singleton and the ad manager: tests open a screen, feed product prices into the store, approve
 * the next purchase or leave it to fail, tap buttons and check coins, sodas, player stats, menu
 * state and messages. Some outcomes show only in diagnostic output, so Logged captures
 * Console.Error around an action. Interstitial tests drive AdManager directly through its saved
 * daily count and last-shown time, and through the two ad provider components added to a new
 * object.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ShopTests : SceneTest
{
    static AndroidInAppPurchaseManager Store
    {
        get { return SA_Singleton<AndroidInAppPurchaseManager>.instance; }
    }

    static GameObject Reminder
    {
        // Null whenever the ad-free reminder is not on screen.
        get { return GameObject.Find("btn_ad_free_reminder(Clone)"); }
    }

    /// <summary>
    /// Opens the coin shop as the menus do; the store, which answers on later frames, is given the
    /// prices of the products the shop registers.
    /// </summary>
    static ShopMenu OpenShop(string bundlePrice = "$4.99")
    {
        MenuManager.Instance.ChangeState(MenuState.ShopMenu);
        ShopMenu shop = Open<ShopMenu>();
        ProductData[] products = shop.GetProductData();
        for (int i = 0; i < products.Length; i++)
        {
            // Prices by index: 0 gives $1.99, 1 $2.99, 2 $3.99, then 3 starts again at $1.99; the
            // bundle's index gets bundlePrice instead.
            Store.AddProductDetails(products[i].productIdentifier, i == (int)StoreProduct.EpicBundle ? bundlePrice : "$" + (i % 3 + 1) + ".99");
        }
        return shop;
    }

    static string Price(GameObject button)
    {
        return button.transform.Find("price").GetComponent<exSpriteFont>().text;
    }

    /// <summary>
    /// Returns whatever the action wrote to Console.Error; the finally restores the previous writer
    /// even if the action throws.
    /// </summary>
    static string Logged(System.Action action)
    {
        TextWriter before = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetError(before);
        }
        return log.ToString();
    }

    [Fact]
    public void PricesComeFromTheStoreAndOnlyAPaidPurchaseAddsCoins()
    {
        ShopMenu shop = OpenShop();
        // Prices stay empty until the store answers on a later frame; the bundle's price gets a
        // "One Time Deal!" prefix.
        Assert.Equal("", Price(shop.btnCoinsSmall));
        Engine.Run(0.1f);
        Assert.Equal("$1.99", Price(shop.btnCoinsSmall));
        Assert.Equal("$3.99", Price(shop.btnDrinksLarge));
        Assert.Equal("One Time Deal! $4.99", Price(shop.btn_combo));

        // Without an approved purchase it fails: the on-screen error shows, "purchase fail" is
        // logged, no coins arrive and the back button returns.
        string log = Logged(() => Tap(shop.btnCoinsSmall));
        Assert.Equal("There was an error while purchasing this product", OnScreenError.Instance.GetComponent<exSpriteFont>().text);
        Assert.Contains("purchase fail", log);
        Assert.Equal(0, Profile.Instance.GetCoins());
        Assert.True(shop.btn_back.activeSelf);

        // An approved medium pack gives 3000 coins, counts them as purchased, is not left owned in
        // the store inventory, and marks the profile as a purchaser.
        Store.ApproveNextPurchase();
        Tap(shop.btnCoinsMedium);
        Assert.Equal(3000, Profile.Instance.GetCoins());
        Assert.Equal(3000, PlayerStats.Instance.GetUnmodifiedPlayerStat(Stat.CoinsPurchased));
        Assert.False(Store.inventory.IsProductPurchased(shop.GetProductData()[(int)StoreProduct.Tasty_Coins].productIdentifier));
        Assert.True(Profile.Instance.HasPurchasedItem());
        Assert.True(shop.btn_back.activeSelf);
    }

    [Fact]
    public void TheStoreOpenedFromTheSlotMachineReportsItsContext()
    {
        AppManager.Instance.GoTo(AppState.Endless);
        // Waits for the slot machine to pop in before tapping its drink button.
        Engine.Run(0.8f);
        string log = Logged(() => Tap(Open<SlotMachine>().btn_drink_add));
        Assert.Equal(MenuState.ShopMenu, Screen);
        Assert.Contains("storeContext is Slot_Machine", log);
    }

    [Fact]
    public void TheBundleGivesCoinsAndSodasOnceAndItsDealAndTheReminderStayAway()
    {
        ShopMenu shop = OpenShop();
        Engine.Run(0.1f);
        Store.ApproveNextPurchase();
        // The bundle gives 5000 coins and 20 sodas and hides its deal.
        Tap(shop.btn_combo);
        Assert.Equal(5000, PlayerStats.Instance.GetUnmodifiedPlayerStat(Stat.CoinsPurchased));
        Assert.Equal(20, PlayerStats.Instance.GetUnmodifiedPlayerStat(Stat.SodasPurchased));
        Assert.False(shop.combo_deal.activeSelf);

        Tap(shop.btn_back);
        // Reopening the shop keeps the deal hidden and the reminder away, and the totals show the
        // bundle was paid out once.
        MenuManager.Instance.ChangeState(MenuState.ShopMenu);
        Engine.Run(0.1f);
        Assert.False(Open<ShopMenu>().combo_deal.activeSelf);
        Assert.Null(Reminder);
        Assert.Equal(5000, Profile.Instance.GetCoins());
        Assert.Equal(20, Profile.Instance.GetSodas());
    }

    [Fact]
    public void ASecondPurchaseWhileOneIsInProgressIsDenied()
    {
        ShopMenu shop = OpenShop();
        Engine.Run(0.1f);
        Store.ApproveNextPurchase();
        Scene.Tap(shop.btnCoinsSmall);
        // Steps at most 30 frames until the back button hides, which marks the first purchase as
        // under way.
        for (int i = 0; i < 30 && shop.btn_back.activeSelf; i++)
        {
            Engine.Step();
        }
        Assert.True(shop.lbl_verifying.activeSelf);

        // The stand-in store answers on the next frame, sooner than a second tap can arrive.
        Store.ApproveNextPurchase();
        // Called directly rather than by a tap so the attempt lands while the first purchase is
        // verifying; only the small pack's 1000 coins arrive.
        shop.TryToBuyProduct(shop.GetProductData()[(int)StoreProduct.Delicious_Coins]);
        Engine.Run(0.2f);
        Assert.Equal(1000, Profile.Instance.GetCoins());
    }

    [Fact]
    public void ATapBeforeAllPricesAreInBuysNothing()
    {
        // An empty bundle price means not all prices are in, so even an approved tap buys nothing.
        ShopMenu shop = OpenShop(bundlePrice: "");
        Engine.Run(0.1f);
        Store.ApproveNextPurchase();
        Tap(shop.btnCoinsSmall);
        Assert.Equal(0, Profile.Instance.GetCoins());
        Assert.False(Profile.Instance.HasPurchasedItem());
        Assert.True(shop.btn_back.activeSelf);
    }

    [Fact]
    public void BackOutsideARunGoesToTheMainMenuAndClosesTheAdFreeReminder()
    {
        ShopMenu shop = OpenShop();
        Engine.Run(0.1f);
        // Outside a run the shop brings up the ad-free reminder; going back to the main menu
        // removes it.
        Assert.NotNull(Reminder);
        Tap(shop.btn_back);
        Assert.Equal(MenuState.MainMenu, Screen);
        Assert.Null(Reminder);
    }

    [Fact]
    public void TheStoreOpenedFromTheHudPausesGameTimeAndReturnsToTheHud()
    {
        StartRun();
        Tap(Open<GameplayMenu>().btn_drink_add);
        Assert.Equal(MenuState.ShopMenu, Screen);
        // Opened from the HUD, the shop stops game time; back restarts it and returns to the HUD.
        Assert.Equal(0f, TimeManager.Instance.DeltaGameTime());

        Tap(Open<ShopMenu>().btn_back);
        Assert.Equal(MenuState.Playing, Screen);
        Assert.True(TimeManager.Instance.DeltaGameTime() > 0f);
    }

    [Fact]
    public void EachHubButtonLeadsToItsScreen()
    {
        var buttons = new (Func<ShopSubMenu, GameObject> button, MenuState screen)[]
        {
            (hub => hub.btn_shop, MenuState.ShopMenu),
            (hub => hub.btn_drink_add, MenuState.ShopMenu),
            (hub => hub.btn_skateShop, MenuState.CasMenu),
            (hub => hub.btn_free, MenuState.FreeCoinsMenu),
            (hub => hub.btn_back, MenuState.MainMenu),
        };
        // Each pass re-enters the hub and waits for it to pop in, since the previous tap left it.
        foreach (var (button, screen) in buttons)
        {
            MenuManager.Instance.ChangeState(MenuState.ShopSubMenu);
            Engine.Run(0.8f);
            Tap(button(Open<ShopSubMenu>()));
            Assert.Equal(screen, Screen);
        }
    }

    [Fact]
    public void AWatchedVideoEarnsFiftyCoinsAndBackReturnsToTheHub()
    {
        MenuManager.Instance.ChangeState(MenuState.ShopSubMenu);
        Engine.Run(0.8f);
        Tap(Open<ShopSubMenu>().btn_free);
        FreeCoinsMenu free = Open<FreeCoinsMenu>();
        // A watched video gives 50 coins, counted as earned, and reports it in the video menu.
        Tap(free.btn_video_icon);
        Engine.Run(0.1f);
        VideoAdMenu video = Open<VideoAdMenu>();
        Assert.Equal("Video watched! Reward added", video.message.text);
        Assert.Equal(50, Profile.Instance.GetCoins());
        Assert.Equal(50, PlayerStats.Instance.GetUnmodifiedPlayerStat(Stat.CoinsEarned));

        // Back closes the video menu but leaves the free-coins menu, whose own back returns to the
        // hub.
        Tap(video.btn_back);
        Assert.Null(Open<VideoAdMenu>());
        Tap(free.btn_back);
        Assert.Equal(MenuState.ShopSubMenu, Screen);
    }

    [Fact]
    public void TheOffersButtonOpensTheOfferWall()
    {
        MenuManager.Instance.ChangeState(MenuState.FreeCoinsMenu);
        Engine.Step();
        string log = Logged(() =>
        {
            Tap(Open<FreeCoinsMenu>().btn_offers_text);
            Engine.Run(0.1f);
        });
        Assert.Contains("Offer wall opened", log);
    }

    [Fact]
    public void AnAbortedVideoGivesNothingAndNoOffersSaysCheckAgainSoon()
    {
        MenuManager.Instance.ChangeState(MenuState.FreeCoinsMenu);
        Engine.Step();
        Tap(Open<FreeCoinsMenu>().btn_video_text);
        Engine.Run(0.1f);
        VideoAdMenu video = Open<VideoAdMenu>();
        int coins = Profile.Instance.GetCoins();

        // An aborted video leaves the coins unchanged and shows the error; a later "no offers"
        // answer replaces it with "Check again soon!".
        AdManager.Instance.OnMBEResultReceived("CLOSE_ABORTED");
        Assert.Equal(coins, Profile.Instance.GetCoins());
        Assert.Equal("Error: No currency awarded (Sorry!)", video.message.text);

        AdManager.Instance.OnSPBrandEngageResponseReceived(false);
        Assert.Equal("Check again soon!", video.message.text);
        Assert.True(video.message.gameObject.activeSelf);
    }

    /// <summary>
    /// No ad after one session or for a purchaser; with 9 ads today one shown 4 minutes ago is too
    /// recent but 6 is enough; 10 ads an hour ago hit the daily cap, while 25 hours ago starts a
    /// new day.
    /// </summary>
    [Theory]
    [InlineData(1, false, 0, 60, false)]
    [InlineData(2, true, 0, 60, false)]
    [InlineData(2, false, 9, 4, false)]
    [InlineData(2, false, 9, 6, true)]
    [InlineData(2, false, 10, 60, false)]
    [InlineData(2, false, 10, 25 * 60, true)]
    public void InterstitialsWaitForTheSecondRunAndKeepTheirSpacingAndDailyCap(int sessions, bool purchased, int adsToday, int minutesAgo, bool expected)
    {
        for (int i = 0; i < sessions; i++)
        {
            Profile.Instance.AddSessionCompleted();
        }
        Profile.Instance.SetHasPurchasedItem(purchased);
        SaveData.SetInt("InterstitialVideosToday", adsToday);
        SaveData.SetDateTime("LastInterstitialVideoDate", DateTime.Now.AddMinutes(-minutesAgo));
        Assert.Equal(expected, AdManager.Instance.NeedsInterstitialAd());
    }

    [Fact]
    public void AShownInterstitialIsCountedAndMovesOnWhenClosedAndWithoutOneTheMenuMovesOnAtOnce()
    {
        AdManager ads = AdManager.Instance;
        // A shown interstitial moves the menu to the state set beforehand, counts one ad for
        // today, stamps the time and brings up the reminder.
        ads.RequestInterstitialAds();
        ads.SetNextMenuState(MenuState.MainMenu);
        ads.ShowInterstitialAd();
        Assert.Equal(MenuState.MainMenu, Screen);
        Assert.Equal(1, SaveData.GetInt("InterstitialVideosToday"));
        Assert.True(DateTime.Now - SaveData.GetDateTime("LastInterstitialVideoDate") < TimeSpan.FromMinutes(1));
        Assert.NotNull(Reminder);

        // The closed ad is used up; none is available until the next request.
        ads.SetNextMenuState(MenuState.ShopSubMenu);
        ads.ShowInterstitialAd();
        Assert.Equal(MenuState.ShopSubMenu, Screen);
        Assert.Equal(1, SaveData.GetInt("InterstitialVideosToday"));

        // An ad that fails to open moves the menu on too.
        ads.SetNextMenuState(MenuState.MainMenu);
        ads.OnSPInterstitialStatusErrorReceived("no fill");
        Assert.Equal(MenuState.MainMenu, Screen);
    }

    /// <summary>
    /// An object carrying both video ad providers, started, with the ads' availability in.
    /// </summary>
    static GameObject AdProviders()
    {
        GameObject ads = new GameObject("Ads");
        ads.AddComponent<AdColony_InterstitialAds>();
        ads.AddComponent<AdColony_RewardedAds>();
        // The second step is what lets the providers report an ad available.
        Engine.Step();
        Engine.Step();
        return ads;
    }

    [Fact]
    public void VideoAdProvidersCloseTheInterstitialThroughAdManagerAndGrantTheReward()
    {
        GameObject ads = AdProviders();
        AdColony_InterstitialAds interstitial = ads.GetComponent<AdColony_InterstitialAds>();
        AdColony_RewardedAds rewarded = ads.GetComponent<AdColony_RewardedAds>();
        Assert.True(interstitial.isAdAvailable);
        Assert.True(rewarded.isAdAvailable);

        AdManager.Instance.SetNextMenuState(MenuState.MainMenu);
        // Closing the interstitial goes through AdManager, so the menu moves to the state set
        // there.
        interstitial.ShowAd();
        Engine.Step();
        Assert.Equal(MenuState.MainMenu, Screen);
        Assert.NotNull(Reminder);

        Profile.Instance.SetVideoAdReward(5);
        // Reward type 1 pays in sodas: 5 sodas counted as earned and no coins.
        Profile.Instance.SetVideoAdRewardType(1);
        rewarded.ShowAd();
        Engine.Step();
        Assert.Equal(5, Profile.Instance.GetSodas());
        Assert.Equal(5, PlayerStats.Instance.GetUnmodifiedPlayerStat(Stat.SodasEarned));
        Assert.Equal(0, Profile.Instance.GetCoins());
    }
}
