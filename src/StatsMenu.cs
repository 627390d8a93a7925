/*
 * Runs a stat-upgrade menu with six stat rows, bought and refunded one level at a time with the
 * profile's coins. A finger tap picks the object under the finger and, 0.1 s later, a dispatch on
 * that object's name adds, removes or describes a stat, or leaves for another menu or state.
 * OpenStatsMenu hides every row and starts BounceRowsDelay, which scales the rows back in one
 * after another. Only after the last row does that coroutine set okToClick, so taps before then
 * schedule no click. Exit, retry, OK and Escape all call PurchaseStats, which plays a sound if
 * anything was bought, clears each row's purchase count and checks an achievement.
 */
using System.Collections;
using UnityEngine;

public class StatsMenu : Menu
{
    public bool UseAlternateFingerGesture;

    public GameObject btnExitMain;

    public GameObject btnRetry;

    public GameObject btn_drink_add;

    public GameObject btn_free;

    /// <summary>
    /// Shows the description of the row last touched. Start sets it to a single space, and Shake
    /// scales it in each time it changes.
    /// </summary>
    public exSpriteFont guiDescription;

    public StatRow ollieStat;

    public StatRow speedStat;

    public StatRow trickStat;

    public StatRow manualStat;

    public StatRow grindStat;

    public StatRow spinStat;

    /// <summary>
    /// Lock overlays for the spin and manual rows. OpenStatsMenu hides them, and BounceRowsDelay
    /// shows each one only while the profile has not unlocked that move.
    /// </summary>
    public GameObject spinLock;

    public GameObject manualLock;

    /// <summary>
    /// Start hides this at once unless every stat is maxed; if all are maxed it stays up for 3 s
    /// and HidePerkAlert then hides it.
    /// </summary>
    public GameObject box_perk_alert;

    /// <summary>
    /// Keeps Shake from restarting while its 0.3 s scale-in is still running, so quick repeated
    /// taps do not stack tweens on the description.
    /// </summary>
    private bool canShake = true;

    /// <summary>
    /// False from OpenStatsMenu until BounceRowsDelay ends. While it is false, taps still set
    /// fingerSelection but schedule no HandleButtonClick.
    /// </summary>
    private bool okToClick;

    public StatsMenu()
    {
    }

    /// <summary>
    /// name is the parent object's name of the tapped plus button, and each case matches one row.
    /// The coin check comes before Increase, so a row that could level up is still refused when
    /// coins run short. Coins are spent only when Increase returns true. Example: with 100 coins
    /// and an upgradeCost of 150, the error sound plays and nothing changes.
    /// </summary>
    private void AddStat(string name)
    {
        bool increased = false;
        int price = 0;
        if (name != null)
        {
            switch (name)
            {
                case "grind_stat":
                    {
                        // upgradeCost is read before Increase, so the charge is the cost shown
                        // before the level changes, even if Increase alters upgradeCost.
                        price = this.grindStat.upgradeCost;
                        // With too few coins increased stays false and the error sound plays. An
                        // unknown row name also leaves increased false and gives the same result.
                        if (Profile.Instance.GetCoins() >= price)
                        {
                            increased = this.grindStat.Increase();
                            break;
                        }
                        else
                        {
                            break;
                        }
                    }
                case "manual_stat":
                    {
                        price = this.manualStat.upgradeCost;
                        if (Profile.Instance.GetCoins() >= price)
                        {
                            increased = this.manualStat.Increase();
                            break;
                        }
                        else
                        {
                            break;
                        }
                    }
                case "ollie_stat":
                    {
                        price = this.ollieStat.upgradeCost;
                        if (Profile.Instance.GetCoins() >= price)
                        {
                            increased = this.ollieStat.Increase();
                            break;
                        }
                        else
                        {
                            break;
                        }
                    }
                case "speed_stat":
                    {
                        price = this.speedStat.upgradeCost;
                        if (Profile.Instance.GetCoins() >= price)
                        {
                            increased = this.speedStat.Increase();
                            break;
                        }
                        else
                        {
                            break;
                        }
                    }
                case "spin_stat":
                    {
                        price = this.spinStat.upgradeCost;
                        if (Profile.Instance.GetCoins() >= price)
                        {
                            increased = this.spinStat.Increase();
                            break;
                        }
                        else
                        {
                            break;
                        }
                    }
                case "trick_stat":
                    {
                        price = this.trickStat.upgradeCost;
                        if (Profile.Instance.GetCoins() >= price)
                        {
                            increased = this.trickStat.Increase();
                            break;
                        }
                        else
                        {
                            break;
                        }
                    }
            }
        }
        if (!increased)
        {
            SoundManager.Instance.Play(UISound.UIMenuError);
        }
        else
        {
            // If price is 0 a successful increase is free; nothing here rejects a zero price.
            Profile.Instance.UseCoins(price);
        }
    }

    /// <summary>
    /// Turns the free button into its coin variant by hiding the kred child, showing the coin child
    /// and setting the label. Transform.Find returns null for a missing child, so each named child
    /// must exist under btn_free.
    /// </summary>
    private void Awake()
    {
        this.btn_free.transform.Find("kred").gameObject.SetActive(false);
        this.btn_free.transform.Find("coin").gameObject.SetActive(true);
        this.btn_free.transform.Find("text").GetComponent<exSpriteFont>().text = "Free Coins";
    }

    /// <summary>
    /// Reveals the rows in a fixed order: ollie, speed, trick, grind, manual, spin. Each row scales
    /// up from zero over 0.5 s with an overshoot ease, and the rows start 0.1 s apart. The six
    /// waits add up to 0.6 s before okToClick is set.
    /// </summary>
    private IEnumerator BounceRowsDelay()
    {
        this.ollieStat.parent.SetActiveLite(true, false);
        iTween.ScaleFrom(this.ollieStat.parent, iTween.Hash(new object[] { "scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack }));
        yield return new WaitForSeconds(0.1f);
        this.speedStat.parent.SetActiveLite(true, false);
        iTween.ScaleFrom(this.speedStat.parent, iTween.Hash(new object[] { "scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack }));
        yield return new WaitForSeconds(0.1f);
        this.trickStat.parent.SetActiveLite(true, false);
        iTween.ScaleFrom(this.trickStat.parent, iTween.Hash(new object[] { "scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack }));
        yield return new WaitForSeconds(0.1f);
        this.grindStat.parent.SetActiveLite(true, false);
        iTween.ScaleFrom(this.grindStat.parent, iTween.Hash(new object[] { "scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack }));
        yield return new WaitForSeconds(0.1f);
        // The lock is activated first and then set by the unlock check. The lock and its row get
        // the same scale-in, so a locked row and its overlay appear together. ShowEffect(false)
        // marks the row as locked.
        this.manualLock.SetActiveLite(true, false);
        this.manualStat.parent.SetActiveLite(true, false);
        if (!Profile.Instance.HasUnlockedManual())
        {
            this.manualLock.SetActive(true);
            this.manualStat.ShowEffect(false);
        }
        else
        {
            this.manualLock.SetActive(false);
            this.manualStat.ShowEffect(true);
        }
        iTween.ScaleFrom(this.manualStat.parent, iTween.Hash(new object[] { "scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack }));
        iTween.ScaleFrom(this.manualLock, iTween.Hash(new object[] { "scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack }));
        yield return new WaitForSeconds(0.1f);
        this.spinStat.parent.SetActiveLite(true, false);
        this.spinLock.SetActiveLite(true, false);
        // Same lock handling as the manual row, driven by the spin unlock flag.
        if (!Profile.Instance.HasUnlockedSpin())
        {
            this.spinLock.SetActive(true);
            this.spinStat.ShowEffect(false);
        }
        else
        {
            this.spinLock.SetActive(false);
            this.spinStat.ShowEffect(true);
        }
        iTween.ScaleFrom(this.spinStat.parent, iTween.Hash(new object[] { "scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack }));
        iTween.ScaleFrom(this.spinLock, iTween.Hash(new object[] { "scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack }));
        yield return new WaitForSeconds(0.1f);
        this.okToClick = true;
    }

    /// <summary>
    /// Undoes one level and refunds coins. Decrease runs first and upgradeCost is read after it,
    /// the opposite order to AddStat. The refund therefore matches the earlier charge only when
    /// upgradeCost after Decrease equals its value before the matching Increase. A Decrease that is
    /// refused plays the error sound and refunds nothing.
    /// </summary>
    private void DeleteStat(string name)
    {
        bool decreased = false;
        int price = 0;
        if (name != null)
        {
            switch (name)
            {
                case "grind_stat":
                    {
                        decreased = this.grindStat.Decrease();
                        price = this.grindStat.upgradeCost;
                        break;
                    }
                case "manual_stat":
                    {
                        decreased = this.manualStat.Decrease();
                        price = this.manualStat.upgradeCost;
                        break;
                    }
                case "ollie_stat":
                    {
                        decreased = this.ollieStat.Decrease();
                        price = this.ollieStat.upgradeCost;
                        break;
                    }
                case "speed_stat":
                    {
                        decreased = this.speedStat.Decrease();
                        price = this.speedStat.upgradeCost;
                        break;
                    }
                case "spin_stat":
                    {
                        decreased = this.spinStat.Decrease();
                        price = this.spinStat.upgradeCost;
                        break;
                    }
                case "trick_stat":
                    {
                        decreased = this.trickStat.Decrease();
                        price = this.trickStat.upgradeCost;
                        break;
                    }
            }
        }
        if (!decreased)
        {
            SoundManager.Instance.Play(UISound.UIMenuError);
        }
        else
        {
            Profile.Instance.AddCoins(price, false);
        }
    }

    /// <summary>
    /// fingerSelection is a field of the base class, and HandleButtonClick later reads the same
    /// field.
    /// </summary>
    private void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos)
    {
        // A second tap inside the 0.1 s below cancels the first, pending click, as it replaces
        // the selection that click would read.
        base.CancelInvoke("HandleButtonClick");
        this.fingerSelection = base.PickObject(fingerPos);
        // A tap on empty space selects nothing, and because the pending click was already
        // cancelled above, it also drops any earlier tap.
        if (this.fingerSelection == null)
        {
            return;
        }
        // Taps during the row bounce-in are dropped here, after the selection has already been
        // updated.
        if (!this.okToClick)
        {
            return;
        }
        base.Invoke("HandleButtonClick", 0.1f);
    }

    /// <summary>
    /// Sums the pending purchase amount of all six rows. PurchaseStats uses only whether the sum is
    /// above zero.
    /// </summary>
    private int GetCurrentPurchase()
    {
        int purchaseAmount = 0;
        purchaseAmount = purchaseAmount + this.grindStat.GetPurchaseAmount();
        purchaseAmount = purchaseAmount + this.manualStat.GetPurchaseAmount();
        purchaseAmount = purchaseAmount + this.ollieStat.GetPurchaseAmount();
        purchaseAmount = purchaseAmount + this.speedStat.GetPurchaseAmount();
        purchaseAmount = purchaseAmount + this.spinStat.GetPurchaseAmount();
        purchaseAmount = purchaseAmount + this.trickStat.GetPurchaseAmount();
        return purchaseAmount;
    }

    /// <summary>
    /// Dispatches on the tapped object's name. Plus, minus and info buttons sit under a row object
    /// whose name selects the stat. StatInfo runs after AddStat or DeleteStat even when they fail,
    /// so the description always follows the last row touched.
    /// </summary>
    private void HandleButtonClick()
    {
        // fingerSelection is read here, 0.1 s after the tap that set it; a second tap inside that
        // window cancels this call and replaces the target.
        if (this.fingerSelection.name == "btn_plus")
        {
            iTween.PunchScale(this.fingerSelection, iTween.Hash(new object[] { "amount", Vector3.one * 1.5f, "time", 0.5f }));
            this.AddStat(this.fingerSelection.transform.parent.name);
            this.StatInfo(this.fingerSelection.transform.parent.name);
            return;
        }
        if (this.fingerSelection.name == "btn_minus")
        {
            iTween.PunchScale(this.fingerSelection, iTween.Hash(new object[] { "amount", Vector3.one * 1.5f, "time", 0.5f }));
            this.DeleteStat(this.fingerSelection.transform.parent.name);
            this.StatInfo(this.fingerSelection.transform.parent.name);
            return;
        }
        if (this.fingerSelection.name == "btn_info")
        {
            iTween.PunchScale(this.fingerSelection, iTween.Hash(new object[] { "amount", Vector3.one * 1.5f, "time", 0.5f }));
            this.StatInfo(this.fingerSelection.transform.parent.name);
            return;
        }
        // Opens the in-game store through the manager for the current mode, endless or short run.
        // In any other app state the tap does nothing, and PurchaseStats is not called on this
        // path.
        if (this.fingerSelection.name == "btn_drink_add")
        {
            AppState appState = AppManager.Instance.appState;
            if (appState != AppState.Endless)
            {
                if (appState != AppState.ShortRun)
                {
                    return;
                }
                ShortRunManager.Instance.OpenStoreMenuInGame();
                return;
            }
            SessionManager.Instance.OpenStoreMenuInGame();
            return;
        }
        // PurchaseStats runs before the state change, so the pending purchase counts are cleared
        // before leaving.
        if (this.fingerSelection.name == "btn_exitmain")
        {
            this.PurchaseStats();
            SoundManager.Instance.Play(UISound.UISelect);
            AppManager.Instance.GoTo(AppState.MainMenu);
            return;
        }
        // Retry always goes to the endless state, whatever mode the menu was opened from.
        if (this.fingerSelection.name == "btn_retry")
        {
            this.PurchaseStats();
            SoundManager.Instance.Play(UISound.UISelect);
            AppManager.Instance.GoTo(AppState.Endless);
            return;
        }
        // OK finalizes purchases but stays in the menu. The only sound is the one PurchaseStats
        // plays when something was bought.
        if (this.fingerSelection.name == "btn_OK")
        {
            this.PurchaseStats();
            return;
        }
        // Any name not matched above is ignored; btn_free opens the free-coins menu.
        if (this.fingerSelection.name != "btn_free")
        {
            return;
        }
        MenuManager.Instance.ChangeState(MenuState.FreeCoinsMenu);
    }

    /// <summary>
    /// Called by name through Invoke from Start, 3 s after the menu starts, and only when all stats
    /// are maxed.
    /// </summary>
    private void HidePerkAlert()
    {
        this.box_perk_alert.SetActive(false);
    }

    private void OnDisable()
    {
        // Unhooks the handler that OnEnable added, so a disabled menu receives no taps.
        FingerGestures.OnFingerTap -= new FingerGestures.FingerTapEventHandler(this.FingerGestures_OnFingerTap);
    }

    private void OnEnable()
    {
        FingerGestures.OnFingerTap += new FingerGestures.FingerTapEventHandler(this.FingerGestures_OnFingerTap);
    }

    /// <summary>
    /// All rows and locks are hidden first so BounceRowsDelay can reveal them in order, and
    /// okToClick is reset so the menu ignores taps until they are all shown.
    /// </summary>
    public void OpenStatsMenu(bool isFullMenu)
    {
        SoundManager.Instance.Play(UISound.UIMenuSkillFolddown);
        this.okToClick = false;
        this.spinLock.SetActiveLite(false, false);
        this.manualLock.SetActiveLite(false, false);
        this.ollieStat.parent.SetActiveLite(false, false);
        this.speedStat.parent.SetActiveLite(false, false);
        this.trickStat.parent.SetActiveLite(false, false);
        this.manualStat.parent.SetActiveLite(false, false);
        this.grindStat.parent.SetActiveLite(false, false);
        this.spinStat.parent.SetActiveLite(false, false);
        base.StartCoroutine("BounceRowsDelay");
        // Compact layout: exit and retry are hidden and the background, wings and cloud pieces are
        // turned off. Translate is relative, so each call with false moves the menu down another
        // 0.7 units and the banner up another 0.4.
        if (!isFullMenu)
        {
            base.transform.Translate(Vector3.down * 0.7f);
            base.transform.Find("stats_screen/banner").Translate(Vector3.up * 0.4f);
            this.btnExitMain.SetActive(false);
            this.btnRetry.SetActive(false);
            base.transform.Find("stats_screen/bg").gameObject.SetActive(false);
            base.transform.Find("stats_screen/end_wings").gameObject.SetActive(false);
            base.transform.Find("stats_screen/fx_Clouds").gameObject.SetActive(false);
            base.transform.Find("stats_screen/end_wings").gameObject.SetActive(false);
            return;
        }
        // In the full layout the exit button scales in 0.2 s after the rows begin.
        iTween.ScaleFrom(this.btnExitMain, iTween.Hash(new object[] { "scale", Vector3.zero, "time", 0.5f, "delay", 0.2f, "easetype", iTween.EaseType.easeOutBack }));
        // Unity's overloaded bool check treats an unassigned or destroyed btnRetry as false, so
        // the retry tween is skipped. btnExitMain gets no such check.
        if (!this.btnRetry)
        {
            return;
        }
        iTween.ScaleFrom(this.btnRetry, iTween.Hash(new object[] { "scale", Vector3.zero, "time", 0.5f, "delay", 0.2f, "easetype", iTween.EaseType.easeOutBack }));
    }

    /// <summary>
    /// Coins have already moved in AddStat and DeleteStat. This step only plays a sound when the
    /// pending total is positive, clears every row's purchase count and checks the Beefcake
    /// achievement.
    /// </summary>
    private void PurchaseStats()
    {
        if (this.GetCurrentPurchase() > 0)
        {
            SoundManager.Instance.Play(HUDSound.HUDPhoto, false);
        }
        this.ResetPurchase();
        AchievementManager.Instance.CheckAchievement(AchievementName.Beefcake);
    }

    private void ResetPlayerStats()
    {
        this.grindStat.ResetStatLast();
        this.manualStat.ResetStatLast();
        this.ollieStat.ResetStatLast();
        this.speedStat.ResetStatLast();
        this.spinStat.ResetStatLast();
        this.trickStat.ResetStatLast();
    }

    private void ResetPurchase()
    {
        this.grindStat.ResetPurchase();
        this.manualStat.ResetPurchase();
        this.ollieStat.ResetPurchase();
        this.speedStat.ResetPurchase();
        this.spinStat.ResetPurchase();
        this.trickStat.ResetPurchase();
    }

    /// <summary>
    /// Passes the same career menu reference to all six rows.
    /// </summary>
    public void SetCareerMenu(CareerMenu careerMenu)
    {
        this.ollieStat.SetCareerMenu(careerMenu);
        this.speedStat.SetCareerMenu(careerMenu);
        this.trickStat.SetCareerMenu(careerMenu);
        this.manualStat.SetCareerMenu(careerMenu);
        this.grindStat.SetCareerMenu(careerMenu);
        this.spinStat.SetCareerMenu(careerMenu);
    }

    /// <summary>
    /// Sets canShake to false for the 0.3 s that the description takes to scale in from zero, then
    /// sets it back to true.
    /// </summary>
    private IEnumerator Shake()
    {
        this.canShake = false;
        iTween.ScaleFrom(this.guiDescription.gameObject, iTween.Hash(new object[] { "scale", Vector3.zero, "time", 0.3f, "easetype", iTween.EaseType.easeOutBack }));
        yield return new WaitForSeconds(0.3f);
        this.canShake = true;
    }

    /// <summary>
    /// Each row loads its player stat here, before any tap can reach AddStat or DeleteStat.
    /// </summary>
    private void Start()
    {
        if (!PerkManager.Instance.AreAllStatsMaxed())
        {
            this.box_perk_alert.SetActive(false);
        }
        else
        {
            base.Invoke("HidePerkAlert", 3f);
        }
        this.guiDescription.text = " ";
        this.ollieStat.SetPlayerStat();
        this.speedStat.SetPlayerStat();
        this.trickStat.SetPlayerStat();
        this.manualStat.SetPlayerStat();
        this.grindStat.SetPlayerStat();
        this.spinStat.SetPlayerStat();
    }

    /// <summary>
    /// An unknown row name leaves the text unchanged, but the description still shakes if canShake
    /// allows it.
    /// </summary>
    private void StatInfo(string name)
    {
        if (name != null)
        {
            switch (name)
            {
                case "grind_stat":
                    {
                        this.guiDescription.text = this.grindStat.description;
                        break;
                    }
                case "manual_stat":
                    {
                        this.guiDescription.text = this.manualStat.description;
                        break;
                    }
                case "ollie_stat":
                    {
                        this.guiDescription.text = this.ollieStat.description;
                        break;
                    }
                case "speed_stat":
                    {
                        this.guiDescription.text = this.speedStat.description;
                        break;
                    }
                case "spin_stat":
                    {
                        this.guiDescription.text = this.spinStat.description;
                        break;
                    }
                case "trick_stat":
                    {
                        this.guiDescription.text = this.trickStat.description;
                        break;
                    }
            }
        }
        if (this.canShake)
        {
            base.StartCoroutine("Shake");
        }
    }

    /// <summary>
    /// Polls keyboard input once per frame.
    /// </summary>
    private void Update()
    {
        this.ProcessInput();
    }

    /// <summary>
    /// Escape finalizes purchases and plays the select sound but changes no state. It does not
    /// check okToClick, so it also works while the rows are still bouncing in.
    /// </summary>
    private void ProcessInput()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            this.PurchaseStats();
            SoundManager.Instance.Play(UISound.UISelect);
            return;
        }
    }
}
