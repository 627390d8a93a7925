/*
 * Runs the slot-machine bonus screen shown before a skate session. The player spins three reels
 * for a free spin every 15 minutes, for 100 coins, or, right after a spin, for a respin whose
 * price doubles each time it is used. Taps are routed through HandleButtonClick to StartDaSpin,
 * UpgradeSlot, GoSkate or menu changes. StartDaSpin picks three different bonus items, cycles each
 * reel with InvokeRepeating, and stops the reels one after another with StopSpinner.
 * HandleWinnings then runs ApplyWinnings, which sets each won bonus to level 1 on the ScoreTracker
 * and opens the upgrade buttons, which raise a bonus to level 2 for 25 coins.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SlotMachine : Menu
{
	public GameObject       spinBanner;
	public GameObject btn_drink_add;
    public GameObject btnGoSkate;

	public GameObject btnSpin;
	public GameObject btnReSpin;

	public GameObject btnClose;

	public UpgradeButton    btnUpgrade1;
	public UpgradeButton    btnUpgrade2;
	public UpgradeButton    btnUpgrade3;
	public GameObject bonusMessage;
	public GameObject spinCoin;
	public GameObject btn_free;
	public exSpriteFont lbl_respin_cost;
	public exSpriteFont spinBtnMsg;	// message to user about when next spin is available
	public exSpriteFont nextTimeMsg; // alt message to spinBtnMsg
	int     _upgradeCost = 25;
	int     _reSpinCost = 25;
	int _spinCost = 100;
	/// <summary>
	/// Switched only through SetFreeSpinAvailable; Update reads it to pick between the "Free Spin"
	/// label and the countdown.
	/// </summary>
	bool isFreeSpinAvailable = true;
	float minutesBetweenFreeSpins = 15f;
	int	_minutes;
	int	_seconds;

    public exAtlas          guiAtlas;

    public SlotReel[]       slotReels;

	/// <summary>
	/// Counts down from 0.5 s after the screen opens; GoSkate ignores presses until it reaches
	/// zero, and Update clamps it there.
	/// </summary>
	float allowGoSkateToBePressedCountdown = 0.5f;

	List<BonusItem>         _bonusItems;

	int                     _questionMark;
	int                     _buySpriteIndex;
	int                     _purchasedSpriteIndex;

	/// <summary>
	/// Starts at _reSpinCost in Start and doubles on each paid respin, for example 25, then 50,
	/// then 100. It is only reset in Start.
	/// </summary>
	int                     _currentRespinCost;

	private System.DateTime currentDate;
	private int secondsSinceLast;

	private void Awake() {
		btn_free.transform.Find("kred").gameObject.SetActive(false);
		btn_free.transform.Find("coin").gameObject.SetActive(true);
		btn_free.transform.Find("text").GetComponent<exSpriteFont>().text = "Free Coins";
 	}

    void Start()
    {
        // Must run before the reels are set below, because it also fills _questionMark.
        DefineBonusItems();

        _buySpriteIndex = guiAtlas.GetIndexByName("ui_btn_spinner_buy");
        _purchasedSpriteIndex = guiAtlas.GetIndexByName("ui_btn_spinner_buy_grey");

	    btn_drink_add = transform.Find("slots_border/money_bar/btn_drink_add").gameObject;

        btnUpgrade1.btnImage = btnUpgrade1.parent.GetComponent<exSprite>();
        btnUpgrade2.btnImage = btnUpgrade2.parent.GetComponent<exSprite>();
        btnUpgrade3.btnImage = btnUpgrade3.parent.GetComponent<exSprite>();

		lastFreeSpinDateTime = Profile.Instance.GetLastSpinDateTime();

		iTween.ScaleFrom( btnSpin, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "delay", 0.2f, "easetype", iTween.EaseType.easeOutElastic) );
        iTween.ScaleFrom(btnGoSkate, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "delay", 0.2f, "easetype", iTween.EaseType.easeOutElastic));

		lastFreeSpinDateTime = Profile.Instance.GetLastSpinDateTime();
		// Decides at open time whether a free spin is ready from the stored time of the last free
		// spin; after that, Update rechecks it once a second.
		System.TimeSpan difference = System.DateTime.Now.Subtract(lastFreeSpinDateTime);
		if (difference.TotalMinutes >= minutesBetweenFreeSpins)
		{
			SetFreeSpinAvailable(true);
		}
		else
		{
			SetFreeSpinAvailable(false);
		}

        btnReSpin.SetActive(false);
        isRespin = false;
        btnClose.SetActive(true);
        btnGoSkate.SetActive(true);
		spinBanner.SetActive(true);
        InitializeUpgradeButtons();
		bonusMessage.SetActive(false);

        // Every reel shows the question-mark sprite with a blank label until the first spin.
        foreach (SlotReel reel in slotReels)
        {
            reel.item.SetSprite(guiAtlas, _questionMark);
            reel.label.text = " ";
        }
		_currentRespinCost = _reSpinCost;
		lbl_respin_cost.text = _currentRespinCost.ToString("#,#");

		SoundManager.Instance.Play( UISound.UISlotMachineAppear );

		scoreTracker = Skater.Instance.GetComponent<ScoreTracker>();
    }

	void SetFreeSpinAvailable(bool value)
	{
		isFreeSpinAvailable = value;
	}

	void Update()
	{
		allowGoSkateToBePressedCountdown -= Time.deltaTime;
		if (allowGoSkateToBePressedCountdown < 0)
		{
			allowGoSkateToBePressedCountdown = 0;
		}

		if (isFreeSpinAvailable == true)
		{
			if (spinBtnMsg.text != "Free Spin")
			{
				spinBtnMsg.text = "Free Spin";
				nextTimeMsg.text = "Right Now!";
				spinCoin.SetActiveLite(false);
			}
		}
		else
		{
			// countdown starts at 0, so the first frame without a free spin refreshes the timer at
			// once; after that it refreshes once a second.
			countdown -= Time.deltaTime;
			if (countdown <= 0)
			{
				countdown = 1;

				System.TimeSpan difference = System.DateTime.Now.Subtract(lastFreeSpinDateTime);
				if (difference.TotalMinutes >= minutesBetweenFreeSpins)
				{
					// set the flag that it should be now
					SetFreeSpinAvailable(true);
					spinCoin.SetActiveLite(true);
				}
				else
				{
					// Shows the time left as mm:ss. For example, 3 min 20 s after the last free
					// spin, this gives (15 - 1) - 3 = 11 and 59 - 20 = 39, so "11:39".
					double minutes = (minutesBetweenFreeSpins - 1) - difference.Minutes;
					double seconds = (59 - difference.Seconds);

					nextTimeMsg.text = string.Format("{0:00}:{1:00}", minutes, seconds);
					spinBtnMsg.text = _spinCost.ToString();
	
					SetFreeSpinAvailable(false);
				}
			}
		}

		ProcessInput();
	}

    void DefineBonusItems()
    {
        // The list order sets the item indices used by StartDaSpin: 0 Coin, 1 Grind, 2 Air, 3 Gap,
        // 4 Distance, 5 Manual, 6 TotalScore, 7 SodaCost.
        _bonusItems = new List<BonusItem>();
        BonusItem bonus;

        bonus = new BonusItem();
        bonus.label = "Double Coins";
        bonus.upgradePrompt = "Upgrade to\n Triple Coins"; 
        bonus.labelUpgraded = "Triple Coins";
        bonus.index = guiAtlas.GetIndexByName("ui_slotItems_doubleCoins");
        bonus.bonusType = BonusType.Coin;
        _bonusItems.Add(bonus);


        bonus = new BonusItem();
        bonus.label = "+15% Grind \nPoint Bonus";
        bonus.upgradePrompt = "Upgrade\n to +25%"; 
        bonus.labelUpgraded = "+25% Grind \nPoint Bonus";
        bonus.index = guiAtlas.GetIndexByName("ui_slotItem_grindBonus");
        bonus.bonusType = BonusType.GrindTrick;
        _bonusItems.Add(bonus);


        bonus = new BonusItem();
        bonus.label = "+15% Air Trick \nPoints Bonus";
        bonus.upgradePrompt = "Upgrade\n to +25%"; 
        bonus.labelUpgraded = "+25% Air Trick \nPoints Bonus";
        bonus.index = guiAtlas.GetIndexByName("ui_slotItem_airBonus");
        bonus.bonusType = BonusType.AirTrick;
        _bonusItems.Add(bonus);

        bonus = new BonusItem();
        bonus.label = "+15% Gap \nPoints Bonus";
        bonus.upgradePrompt = "Upgrade\n to +25%"; 
        bonus.labelUpgraded = "+25% Gap \nPoints Bonus";
        bonus.index = guiAtlas.GetIndexByName("ui_slotItem_gapBonus");
        bonus.bonusType = BonusType.Gap;
        _bonusItems.Add(bonus);


        bonus = new BonusItem();
        bonus.label = "+15% Distance \nPoints Bonus";
        bonus.upgradePrompt = "Upgrade\n to +25%"; 
        bonus.labelUpgraded = "+25% Distance \nPoints Bonus";
        bonus.index = guiAtlas.GetIndexByName("ui_slotItem_distanceBonus");
        bonus.bonusType = BonusType.DistancePoints;
        _bonusItems.Add(bonus);


        bonus = new BonusItem();
        bonus.label = "+15% Manual \nPoints Bonus";
        bonus.upgradePrompt = "Upgrade\n to +25%"; 
        bonus.labelUpgraded = "+25% Manual \nPoints Bonus";
        bonus.index = guiAtlas.GetIndexByName("ui_slotItem_manualBonus");
        bonus.bonusType = BonusType.ManualTrick;
        _bonusItems.Add(bonus);

        bonus = new BonusItem();
        bonus.label = "2x Total Score \nMultiplier Bonus";
        bonus.upgradePrompt = "Upgrade to\n 3x Multiplier"; 
        bonus.labelUpgraded = "3x Total Score \nMultiplier Bonus";
        bonus.index = guiAtlas.GetIndexByName("ui_slotItem_scoreMultplier");
        bonus.bonusType = BonusType.TotalScore;
        _bonusItems.Add(bonus);


        bonus = new BonusItem();
        bonus.label = "-1 Off \nGet Up Cost";
        bonus.upgradePrompt = "Upgrade to\n -2 Cost"; 
        bonus.labelUpgraded = "-2 Off \nGet Up Cost";
        bonus.index = guiAtlas.GetIndexByName("ui_slotItem_minus1GetUp");
        bonus.bonusType = BonusType.SodaCost;
        _bonusItems.Add(bonus);

		_questionMark = guiAtlas.GetIndexByName("ui_slotItem_questionMark");
    }

	/// <summary>
	/// Runs 2.5 s after a spin starts, after the last reel has stopped at 2.0 s, so every reel's
	/// bonusItem already holds its final result.
	/// </summary>
	void ApplyWinnings()
	{
		btnUpgrade1.parent.collider.enabled = true;
		btnUpgrade2.parent.collider.enabled = true;
		btnUpgrade3.parent.collider.enabled = true;

		UpgradeButton[] upgradeButtons = new UpgradeButton[]{
			btnUpgrade1, btnUpgrade2, btnUpgrade3
		};

		// Indexes upgradeButtons by reel position, so this expects three reels. Each won bonus
		// starts at level 1; UpgradeSlot later raises it to 2.
		for (int i = 0; i < slotReels.Length; i++)
		{
			scoreTracker.SetBonusLevel(slotReels[i].bonusItem.bonusType, 1);
			upgradeButtons[i].label.text = slotReels[i].bonusItem.upgradePrompt;
		}
	}

	void OnEnable()
	{
		FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
	}

	void OnDisable()
	{
		FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
	}

	void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos)
	{
		// The target is picked at tap time, but the click is handled 0.1 s later. A second tap
		// inside that window overwrites fingerSelection and cancels the pending click, so only the
		// last tap is acted on, once.
		fingerSelection = PickObject(fingerPos);
		CancelInvoke("HandleButtonClick");
		Invoke("HandleButtonClick", 0.1f);
	}

	/// <summary>
	/// Called before each spin and at open. Colliders stay off until ApplyWinnings turns them on,
	/// so an upgrade cannot be bought while the reels are still turning.
	/// </summary>
	void InitializeUpgradeButtons()
	{
		btnUpgrade1.parent.collider.enabled = false;
		btnUpgrade2.parent.collider.enabled = false;
		btnUpgrade3.parent.collider.enabled = false;

		btnUpgrade1.btnImage.SetSprite(guiAtlas, _buySpriteIndex);
		btnUpgrade2.btnImage.SetSprite(guiAtlas, _buySpriteIndex);
		btnUpgrade3.btnImage.SetSprite(guiAtlas, _buySpriteIndex);

		btnUpgrade1.parent.SetActive(false);
		btnUpgrade2.parent.SetActive(false);
		btnUpgrade3.parent.SetActive(false);

		btnUpgrade1.label.text = " ";
		btnUpgrade2.label.text = " ";
		btnUpgrade3.label.text = " ";
	}

	void StartDaSpin()
	{
		// Checks the payment in order: a pending respin at the doubling price, then a free spin,
		// then the 100-coin spin. If the player cannot pay, the error sound plays and the method
		// returns before any state changes.
		if (isRespin == true)
		{
			if (Profile.Instance.GetCoins() >= _currentRespinCost)
			{
				Profile.Instance.UseCoins(_currentRespinCost);

				_currentRespinCost *= 2;
				lbl_respin_cost.text = _currentRespinCost.ToString("#,#");
			}
			else 
			{
				SoundManager.Instance.Play( UISound.UIMenuError );
				return;
			}
		}
		else if (isFreeSpinAvailable == true)
		{
			SetFreeSpinAvailable(false);
			// Stores the spin time in the profile so the 15-minute wait carries over when the
			// screen is reopened.
			lastFreeSpinDateTime = System.DateTime.Now;
			Profile.Instance.SetLastSpinDateTime(lastFreeSpinDateTime);
		}
		else if (Profile.Instance.GetCoins() >= _spinCost)
		{
			Profile.Instance.UseCoins(_spinCost);
		}
		else
		{
			SoundManager.Instance.Play( UISound.UIMenuError );
			return ;
		}

		// Earlier bonuses are cleared before the new spin, so a respin replaces the old results
		// instead of adding to them.
		scoreTracker.Reset_Bonuses();
        InitializeUpgradeButtons();

        btnGoSkate.SetActive(false);
        btnClose.SetActive(false);
        btnReSpin.SetActive(false);
        // Cleared so that the next spin is charged as a normal or free spin until HandleWinnings
        // offers a respin again.
        isRespin = false;
        
		spinBanner.SetActive(false);
		bonusMessage.SetActive(false);
        
        List<int> availableIndices = new List<int>();
        for (int itemIndex = 0; itemIndex < _bonusItems.Count; itemIndex++)
        {
			// Index 5 is the Manual bonus in DefineBonusItems' order, so it cannot be won until
			// the profile has Manual unlocked.
			if(Profile.Instance.HasUnlockedManual() == false)
			{
				// Don't add in Manual as an option if the player has no access to the Manual bonus yet.
				if(itemIndex == 5)
					continue;
			}

            availableIndices.Add(itemIndex);
        }
        // Each pick is removed before the next one, so the three reels always get different items.
        // This needs at least three candidates; there are 8, or 7 without Manual.
        idx1 = availableIndices[Random.Range(0, availableIndices.Count)];
        availableIndices.Remove(idx1);
        idx2 = availableIndices[Random.Range(0, availableIndices.Count)];
        availableIndices.Remove(idx2);
        idx3 = availableIndices[Random.Range(0, availableIndices.Count)];
        
        // The Spin methods move idx1 to idx3 on every 0.15 s tick. StopSpinner was given the
        // picked index by value, so each reel still stops on its picked item.
        InvokeRepeating("Spin1", 0.00f, 0.15f);
        InvokeRepeating("Spin2", 0.00f, 0.15f);
        InvokeRepeating("Spin3", 0.00f, 0.15f);
        
        // The reels stop in turn at 1.0, 1.5 and 2.0 s, each revealing its upgrade button.
        StartCoroutine(StopSpinner(slotReels[0], idx1, 1.0f, "Spin1", btnUpgrade1));
        StartCoroutine(StopSpinner(slotReels[1], idx2, 1.5f, "Spin2", btnUpgrade2));
        StartCoroutine(StopSpinner(slotReels[2], idx3, 2.0f, "Spin3", btnUpgrade3));
        
        StartCoroutine("HandleWinnings");

     	SoundManager.Instance.Play( UISound.UISlotMachineLp );
    }

    void GoSkate()
    {
		if (allowGoSkateToBePressedCountdown > 0)
		{
			// return if go skate button has been pressed too recently
			return;
		}

		SoundManager.Instance.Play( UISound.UISelect );
        CancelInvoke("UpdateTimer");
		nextTimeMsg.text = string.Empty;
		spinBtnMsg.text = string.Empty;
		spinCoin.SetActiveLite(false);

        // Uses fingerSelection, the object picked by the tap that reached here through
        // HandleButtonClick.
        KongregateManager.Instance.NavAction("Gameplay", null, fingerSelection.ToString(), "Go to");

        switch (AppManager.Instance.appState)
        {
            case AppState.Endless:
                SessionManager.Instance.StartSkating();
                break;

            case AppState.ShortRun:
                ShortRunManager.Instance.StartShortRun();
                break;
        }
    }
        
    private void HandleButtonClick()
    {
		// Compares the object picked by the last tap with each button in turn; a tap on anything
		// else does nothing.
		if (fingerSelection == btn_drink_add)
		{
			SoundManager.Instance.Play( UISound.UISelect );
			MenuManager.Instance.ChangeState(MenuState.ShopMenu);
		}
		else if (fingerSelection == btnGoSkate)
		{
			GoSkate();
		}
		else if (fingerSelection == btnClose)
		{
			AppManager.Instance.GoTo(AppState.MainMenu);
		}
		else if (fingerSelection == btnSpin)
		{
			StartDaSpin();
		}
		else if (fingerSelection == btnReSpin)
		{
			StartDaSpin();
		}
		else if (fingerSelection == btnUpgrade1.parent)
		{
			UpgradeSlot(1);
		}
		else if (fingerSelection == btnUpgrade2.parent)
		{
			UpgradeSlot(2);
		}
		else if (fingerSelection == btnUpgrade3.parent)
		{
			UpgradeSlot(3);
		}
		else if (fingerSelection == btn_free)
		{
			MenuManager.Instance.ChangeState(MenuState.FreeCoinsMenu);
		}
	}

	void UpgradeSlot(int slotNumber)
	{
		// The coin check is done here, and HandleUpgrade deducts the coins, so the two steps must
		// stay together.
		if (Profile.Instance.GetCoins() < _upgradeCost)
		{
			SoundManager.Instance.Play( UISound.UIMenuError );
			return ;
		}

		// slotNumber runs from 1 to 3 and maps to reel index slotNumber - 1.
		BonusItem bonus = slotReels[slotNumber-1].bonusItem;

		scoreTracker.SetBonusLevel(bonus.bonusType, 2);
		
		slotReels[slotNumber-1].label.text = bonus.labelUpgraded;
		
		switch (slotNumber)
		{
		case 1:
			HandleUpgrade(btnUpgrade1);
			btnUpgrade1.btnFx.gameObject.SetActive(false);
			break;
		case 2:
			HandleUpgrade(btnUpgrade2);
			btnUpgrade2.btnFx.gameObject.SetActive(false);
			break;
		case 3:
			HandleUpgrade(btnUpgrade3);
			btnUpgrade3.btnFx.gameObject.SetActive(false);
			break;
		} 
	}
	
	void HandleUpgrade(UpgradeButton upgradeButton)
	{
		// Buying an upgrade takes away the pending respin offer, so the next spin is again free or
		// costs 100 coins.
		btnReSpin.SetActive(false);
		isRespin = false;
		
		Profile.Instance.UseCoins(_upgradeCost);
		SoundManager.Instance.Play( SPFXSound.SPFXHighScore );

		upgradeButton.fx.Play();
		// The button's collider is turned off, so each reel's bonus can be upgraded only once per
		// spin.
		upgradeButton.parent.collider.enabled = false;
		upgradeButton.btnImage.SetSprite(guiAtlas, _purchasedSpriteIndex);

		upgradeButton.label.text = "UPGRADED!";
	}

    IEnumerator HandleWinnings()
    {
        yield return new WaitForSeconds(2.0f);
        yield return new WaitForSeconds(0.5f);

        SoundManager.Instance.Play( UISound.UISlotMachineEndWithMedal );

        btnGoSkate.SetActive(true);

        // Turning this on marks the next spin as a respin, so StartDaSpin charges
        // _currentRespinCost.
        isRespin = true;
        btnReSpin.SetActive(true);
	
		bonusMessage.SetActive(true);

        iTween.ScaleFrom(btnReSpin, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic));
        iTween.ScaleFrom(btnGoSkate, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic));
        
        ApplyWinnings();
    }

    IEnumerator StopSpinner(SlotReel reel, int idx, float time, string spinMethodName, SlotReel upgradeButton)
    {
    yield return new WaitForSeconds(time);
    // Stops that reel's InvokeRepeating cycle before the final item is set, so a late tick cannot
    // replace it.
    CancelInvoke(spinMethodName);
    
    SetBonusItemForSlot(reel, idx);
    reel.fx.Play();

    SoundManager.Instance.Play( UISound.UISlotMachineResult );
    upgradeButton.parent.SetActive(true);
    
    }

    void Spin1()
    {
        idx1 = SetBonusItemForSlot(slotReels[0], idx1);
        // SetBonusItemForSlot returns the next index; this wraps it back to 0 after the last item
        // so the reel cycles through every bonus item.
        if (idx1 >= _bonusItems.Count) idx1 = 0;
    }

    void Spin2()
    {
        idx2 = SetBonusItemForSlot(slotReels[1], idx2);
        if (idx2 >= _bonusItems.Count) idx2 = 0;
    }

    void Spin3()
    {
        idx3 = SetBonusItemForSlot(slotReels[2], idx3);
        if (idx3 >= _bonusItems.Count) idx3 = 0;
    }

    /// <summary>
    /// Shows item index on the reel, stores it as that reel's result, and returns index+1. The
    /// caller is responsible for wrapping the returned value.
    /// </summary>
    int SetBonusItemForSlot(SlotReel reel, int index)
    {
        reel.item.SetSprite(guiAtlas, _bonusItems[index].index);
        reel.label.text = _bonusItems[index].label;
        reel.bonusItem = _bonusItems[index];
        index++;
        return index;
    }
	
	void ProcessInput()
	{
	}

    int         idx1;
    int idx2;
    int idx3;

    bool isRespin;
    float countdown;

    ScoreTracker    scoreTracker;

	System.DateTime lastFreeSpinDateTime;
}
