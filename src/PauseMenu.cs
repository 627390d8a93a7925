using UnityEngine;
using System.Collections;

public class PauseMenu : Menu {
	/// <summary>
	/// Each value records what a Yes tap on the confirmation box will do. WAIT means no action is
	/// pending, and hiding the box resets exitStatus to it.
	/// </summary>
	public enum ExitStatus {RESTART, MAIN, WAIT }

	public exAtlas guiAtlas;
	public exSprite btnSettings;
	
	public exSprite btnExitToMain;
	public exSprite btnNoMain;
	public exSprite btnYesMain;

    public GameObject confirmationBox;
    public GameObject btn_resume;
    public GameObject btn_devpanel;

    //for adding rules menu
    public GameObject howToPlay;
    public GameObject btn_grinds;
    public GameObject btn_manuals;
    public GameObject btn_ollie;
    public GameObject btn_specials;
    public GameObject btn_spins;
    public GameObject btn_tricks;

    public GameObject btn_next; //progress the goals
    public GameObject btn_prev; //change the goals
    public GoalBanner goal_banner_1;
    public GoalBanner goal_banner_2;
    public GoalBanner goal_banner_3;

    /// <summary>
    /// Set to MAIN when the exit button opens the confirmation box, and read only when the Yes
    /// button is tapped.
    /// </summary>
    ExitStatus exitStatus;

    /// <summary>
    /// True while the settings menu or dev panel is open over this menu. While it is set, both taps
    /// and Escape are ignored until SubMenuHasBeenClosed clears it.
    /// </summary>
    bool isSubMenuOpen = false;

    DevPanel devPanel;

    /// <summary>
    /// Hiding the confirmation box here also sets exitStatus to WAIT. The debug buttons start
    /// hidden. They are shown only in the editor or when debug options are allowed, and then only
    /// if the player can complete goals.
    /// </summary>
    void Awake()
    {
        ConfirmationPopUp(false);
        btn_devpanel.SetActive(false);
        btn_next.SetActive(false);
        btn_prev.SetActive(false);

        if (Application.isEditor || AppManager.Instance.AllowDebugOptions)
        {
            if (AppManager.Instance.CanPlayerCompleteGoals())
            {
                btn_devpanel.SetActive(true);
                btn_next.SetActive(true);
                btn_prev.SetActive(true);
            }
        }
    }
	
	/// <summary>
	/// In Endless mode the goal banners take the place of the how-to-play tips; in every other mode
	/// the tips are shown and the banners hidden. The settings and exit buttons then grow from zero
	/// scale over 0.5 s with a bouncing ease, after a 0.2 s delay.
	/// </summary>
	void Start(){
        //reset button here
        isExitOn = false;

        if (AppManager.Instance.appState == AppState.Endless)
        {
            howToPlay.SetActive(false);
            SetGoalBannersVisible(true);
        }
        else
        {
            SetHowToPlaySubMenuVisible(true);
            SetGoalBannersVisible(false);
        }

		iTween.ScaleFrom( btnSettings.gameObject, iTween.Hash(
			"scale", Vector3.zero, 
			"time", 0.5f,
			"delay", 0.2f,
			"easetype", iTween.EaseType.easeOutBounce
			));

		iTween.ScaleFrom( btnExitToMain.gameObject, iTween.Hash(
			"scale", Vector3.zero, 
			"time", 0.5f,
			"delay", 0.2f,
			"easetype", iTween.EaseType.easeOutBounce
			));
    }

    /// <summary>
    /// All three banners are switched together. When shown, each is refreshed from goal slots 0, 1
    /// and 2, so calling this again after the goal set changes redraws them with the new goals.
    /// </summary>
    private void SetGoalBannersVisible(bool isVisible)
    {
        goal_banner_1.gameObject.SetActive(isVisible);
        goal_banner_2.gameObject.SetActive(isVisible);
        goal_banner_3.gameObject.SetActive(isVisible);
        if (isVisible)
        {
            goal_banner_1.UpdateBanner(GoalManager.Instance.GetGoalData(0));
            goal_banner_2.UpdateBanner(GoalManager.Instance.GetGoalData(1));
            goal_banner_3.UpdateBanner(GoalManager.Instance.GetGoalData(2));
        }
    }
	
	public bool isExitOn {set; get;}
	public float my_timer {set; get;}
	
	void Update() {
		// Escape (the Android back key) resumes, matching the resume button, unless a sub menu is
		// open, as taps are ignored then too.
		if(Input.GetKeyDown(KeyCode.Escape) && !isSubMenuOpen)
        {
            ResumePlay();
		}
	}

    /// <summary>
    /// Hiding only deactivates the panel. Showing checks the three unlockable tip buttons. An
    /// unlocked one has its "locked" child overlay deactivated. A locked one has its collider
    /// disabled, so a tap cannot select it. Grinds, ollie and tricks have no unlock check here.
    /// </summary>
    void SetHowToPlaySubMenuVisible(bool isVisible)
    {
        howToPlay.SetActive(isVisible);

        if (isVisible)
        {
            if (Profile.Instance.HasUnlockedManual())
            {
                btn_manuals.transform.Find("locked").gameObject.SetActive(false);
            }
            else
            {
                btn_manuals.collider.enabled = false;
            }

            if (Profile.Instance.HasUnlockedSpin())
            {
                btn_spins.transform.Find("locked").gameObject.SetActive(false);
            }
            else
            {
                btn_spins.collider.enabled = false;
            }

            if (Profile.Instance.HasUnlockedSpecialTricks())
            {
                btn_specials.transform.Find("locked").gameObject.SetActive(false);
            }
            else
            {
                btn_specials.collider.enabled = false;
            }
        }
    }

    /// <summary>
    /// Showing is guarded by activeSelf, so a second show does not restart the pop-in animation.
    /// Hiding also resets exitStatus to WAIT, so a later Yes tap does nothing until the exit button
    /// sets MAIN again.
    /// </summary>
    void ConfirmationPopUp(bool show)
    {
        if (show)
        {
            if (!confirmationBox.activeSelf)
            {
                confirmationBox.SetActive(true);

                iTween.ScaleFrom(confirmationBox, iTween.Hash(
                    "scale", Vector3.zero,
                    "time", 0.5f,
                    "delay", 0.2f,
                    "easetype", iTween.EaseType.easeOutBounce
                    ));
            }
        }
        else
        {
            confirmationBox.SetActive(false);
            exitStatus = ExitStatus.WAIT;
        }
    }


	/// <summary>
	/// This handler is added in OnEnable and removed in OnDisable, so taps reach it only while this
	/// menu is enabled.
	/// </summary>
	void FingerGestures_OnFingerTap( int fingerIndex, Vector2 fingerPos ) {
		fingerSelection = PickObject( fingerPos );
        // The tap is handled 0.1 s later rather than at once; fingerSelection is shared state, so
        // a second tap inside that window overwrites it and cancels the first, pending click.
        CancelInvoke("HandleButtonClick");
        Invoke("HandleButtonClick", 0.1f);
    }

    /// <summary>
    /// Each button is tested by a separate if rather than else-if, so a match does not stop the
    /// later checks. Every test compares against the one object held in fingerSelection.
    /// </summary>
    void HandleButtonClick()
    {
        if (isSubMenuOpen)
        {
            return;
        }

        if (fingerSelection == null)
        {
            return;
        }

        if(fingerSelection == btn_resume) {
            ResumePlay();
        }
		// Yes acts on the pending exitStatus. MAIN leaves through ExitToMainPressed. RESTART hides
		// the box and re-enters the current mode, but only for Endless or ShortRun. WAIT does
		// nothing.
		if(fingerSelection == btnYesMain.gameObject) {
			switch (exitStatus) {
			case ExitStatus.MAIN:
                StartCoroutine("ExitToMainPressed");
				break;
			case ExitStatus.RESTART:
                ConfirmationPopUp(false);
                switch (AppManager.Instance.appState)
                {
                    case AppState.Endless:
                        AppManager.Instance.GoTo(AppState.Endless);
                        break;
                    case AppState.ShortRun:
                        AppManager.Instance.GoTo(AppState.ShortRun);
                        break;
                }
				break;
			}
		}
        // Opening a sub menu hides this menu's own controls and sets isSubMenuOpen.
        // SubMenuHasBeenClosed must then be called to restore them and re-enable input.
        if (fingerSelection == btnSettings.gameObject)
        {
            SoundManager.Instance.Play(UISound.UISelect);
            MenuManager.Instance.OpenSubMenu(MenuState.SettingsMenu);
            SetMenuVisible(false);
            isSubMenuOpen = true;

        }
		if(fingerSelection == btnNoMain.gameObject) {
            SoundManager.Instance.Play(UISound.UISelect);
			ConfirmationPopUp(false);
        }
		if(fingerSelection == btnExitToMain.gameObject) {
            SoundManager.Instance.Play(UISound.UISelect);

            // Practice and tutorial exit at once. Other modes first show the confirmation box and
            // set exitStatus to MAIN, so the Yes button will leave for the main menu.
            if(AppManager.Instance.appState == AppState.Practice ||
                AppManager.Instance.appState == AppState.Tutorial)
            {
                StartCoroutine("ExitToMainPressed");
            }
            else
            {
                ConfirmationPopUp(true);
                exitStatus = ExitStatus.MAIN;
            }
		}


        if (fingerSelection == btn_devpanel)
        {
            SoundManager.Instance.Play(UISound.UISelect);

            MenuManager.Instance.OpenSubMenu(MenuState.DevPanel);

            SetMenuVisible(false);
            isSubMenuOpen = true;
        }

        if (fingerSelection == btn_grinds)
        {
            MenuManager.Instance.OpenTipMenu(TipType.Grind);
        }
        if (fingerSelection == btn_manuals)
        {
            MenuManager.Instance.OpenTipMenu(TipType.Manual);
        }
        if (fingerSelection == btn_ollie)
        {
            MenuManager.Instance.OpenTipMenu(TipType.Ollie);
        }
        if (fingerSelection == btn_specials)
        {
            MenuManager.Instance.OpenTipMenu(TipType.Frontflip);
        }
        if (fingerSelection == btn_spins)
        {
            MenuManager.Instance.OpenTipMenu(TipType.Spin);
        }
        if (fingerSelection == btn_tricks)
        {
            MenuManager.Instance.OpenTipMenu(TipType.Kickflip);
        }
        // After the goal set steps forward or back, the banners are redrawn so they show the newly
        // loaded goals.
        if (fingerSelection == btn_next)
        {
            GoalManager.Instance.LoadNextGoalSet();
            SetGoalBannersVisible(true);
        }
        if (fingerSelection == btn_prev)
        {
            GoalManager.Instance.LoadPreviousGoalSet();
            SetGoalBannersVisible(true);
        }
    }

    /// <summary>
    /// The menu state to return to is chosen from the app mode. In Endless and ShortRun, a bail
    /// dialog that is still active sends the player to the continue menu instead of straight back
    /// to play. Practice returns to the practice menu. Any mode not listed only plays the select
    /// sound.
    /// </summary>
    void ResumePlay()
    {
        SoundManager.Instance.Play(UISound.UISelect);

        switch (AppManager.Instance.appState)
        {
            case AppState.Challenge:
                MenuManager.Instance.ChangeState(MenuState.Playing);
                break;
            case AppState.Endless:
                if (SessionManager.Instance.IsBailDialogActive() == true)
                {
                    MenuManager.Instance.ChangeState(MenuState.ContinueMenu);
                }
                else
                {
                    MenuManager.Instance.ChangeState(MenuState.Playing);
                }
                break;
            case AppState.ShortRun:
                if (ShortRunManager.Instance.IsBailDialogActive)
                {
                    MenuManager.Instance.ChangeState(MenuState.ContinueMenu);
                }
                else
                {
                    MenuManager.Instance.ChangeState(MenuState.Playing);
                }
                break;
            case AppState.Practice:
                MenuManager.Instance.ChangeState(MenuState.PracticeMenu);
                break;
            case AppState.Tutorial:
                MenuManager.Instance.ChangeState(MenuState.Playing);
                break;
        }
    }

    /// <summary>
    /// The debug buttons are toggled only under the same condition Awake uses, so a build without
    /// debug options keeps them hidden. Showing again repeats Start's choice between tips and goal
    /// banners for Endless versus other modes.
    /// </summary>
    void SetMenuVisible(bool isVisible)
    {
        if (Application.isEditor || AppManager.Instance.AllowDebugOptions)
        {
            btn_devpanel.SetActive(isVisible);
            btn_next.SetActive(isVisible);
            btn_prev.SetActive(isVisible);
        }
        btn_resume.SetActive(isVisible);
        // These children are looked up by path under "ingame_menu" on every call, so renaming or
        // moving them in the hierarchy breaks the lookup.
        transform.Find("ingame_menu/btn_exit").gameObject.SetActive(isVisible);
        transform.Find("ingame_menu/btn_settings").gameObject.SetActive(isVisible);
        transform.Find("ingame_menu/txt_paused").gameObject.SetActive(isVisible);

        if (isVisible)
        {
            if (AppManager.Instance.appState == AppState.Endless)
            {
                SetHowToPlaySubMenuVisible(false);
                SetGoalBannersVisible(true);
            }
            else
            {
                SetHowToPlaySubMenuVisible(true);
                SetGoalBannersVisible(false);
            }
        }
        else
        {
            SetHowToPlaySubMenuVisible(false);
            SetGoalBannersVisible(false);
        }
    }

    /// <summary>
    /// Any recording in progress is stopped first. After a 0.1 s wait the box is hidden and the
    /// current mode is told it is ending: a tutorial exit report, or an Exit_To_Menu session end
    /// for Endless and ShortRun. Only then does the app move to the main menu. Both callers start
    /// this coroutine by its name as a string, so renaming it means updating both calls.
    /// </summary>
    IEnumerator ExitToMainPressed() {
		if (Everyplay.IsRecording())
			EveryplayManager.Instance.StopRecording();

		yield return new WaitForSeconds(0.1f);
        ConfirmationPopUp(false);

        if (AppManager.Instance.appState == AppState.Tutorial)
        {
            TutorialManager.Instance.ReportTutorialExit(true);
        }
        else if (AppManager.Instance.appState == AppState.Endless)
        {
            SessionManager.Instance.EndCurrentSession(EndSessionReason.Exit_To_Menu);
        }
        else if (AppManager.Instance.appState == AppState.ShortRun)
        {
            ShortRunManager.Instance.EndCurrentSession(EndSessionReason.Exit_To_Menu);
        }

        AppManager.Instance.GoTo(AppState.MainMenu);
    }
	
	void OnEnable()	{
		FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
	}
	
	void OnDisable()	{
		FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
	}

    /// <summary>
    /// Reverses what opening the settings menu or dev panel did. It shows this menu's controls
    /// again and clears isSubMenuOpen, so taps and Escape are handled once more.
    /// </summary>
    public void SubMenuHasBeenClosed()
    {
        SetMenuVisible(true);
        isSubMenuOpen = false;
    }

}
