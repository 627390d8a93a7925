/*
 * Runs the in-run HUD: it keeps references to score, XP, level, soda and button objects, sets them
 * up in Awake and Start, and routes player input to the skater and menus. In the editor, keyboard
 * and mouse input is read each frame in ProcessInput. On devices, FingerGestures tap and
 * finger-down events are handled instead; they are subscribed in OnEnable and removed in
 * OnDisable. Other game code reaches the public setters through the static Instance that Awake
 * assigns.
 */
using UnityEngine;

public class GameplayMenu : Menu {

	/// <summary>
	/// Set in Awake, so the most recently awakened menu is the one other code reaches.
	/// </summary>
	public static GameplayMenu Instance;
	
	public exSpriteFont guiCoins;
	
	public exSprite guiSpinButton;
	
	public GameObject btn_spin;
	public GameObject btn_pause;
	public GameObject btn_starttouch;
	public GameObject btn_drink_add;
	public GameObject lbl_gap;
	public GameObject score_hud;
	public ParticleSystem xp_blue_stars_particleSystem;
	public Transform gui_xpbarTransform;
	public GameObject goal_notice;
	
	public exSprite guiSodaSprite;
	
	public exSpriteFont levelMultiplierHUD;
	public exSpriteFont trickStringHUD;
	public exSpriteFont trickScoreHUD;
	public exSpriteFont totalScoreHUD;
	public GameObject trickPopupHUD;
	
	public ParticleSystem LevelUpStar;
	public exSprite _lvlStar;
	public exSpriteFont _level;
	
	
	private bool isTouch1Active;
	private bool isTouch2Active;
	
	private SkaterInput skaterInput;
	
	void Awake() {
		
		Instance = this;
		
		// Falls back to a scene-wide search for an object named lbl_energy when no sprite was
		// assigned in the inspector.
		if(guiSodaSprite == null) {
			guiSodaSprite = GameObject.Find("lbl_energy").GetComponent<exSprite>();
		}		
		
		// Stops the XP star particles so they do not play when the menu loads.
		xp_blue_stars_particleSystem.Stop();
	}
	
	void Start() {
		goal_notice.SetActive(false);
		lbl_gap.SetActive(false);
		
		SetSpinButtonActive(true);
		
		// The tutorial hides the score HUD and money bar; other states fill the XP bar and the
		// multiplier from the profile and the skater's ScoreTracker.
		if(AppManager.Instance.appState == AppState.Tutorial) {
			SetScoreHUDActive(false);
			SetMoneybarActive(false);
			
		} else {
			SetXPBar(Profile.Instance.GetPercentageProgressToNextLevel());
			
			SetLevelMultiplierText(Skater.Instance.GetComponent<ScoreTracker>().levelMultiplier.ToString());
		}
		
		skaterInput = Skater.Instance.GetComponent<SkaterInput>();
		
		// Resumes an Everyplay recording, such as one paused by the store or pause taps below.
		if(Everyplay.IsPaused()) {
			Everyplay.ResumeRecording();
		}
	}
	
	public void Update() {
		
		ProcessInput();
	}
	
	public void ProcessInput() {

		// In-Game Quit/pause Code
		if (Input.GetKeyDown(KeyCode.Escape)) {
			TimeManager.Instance.SetPaused(true);
			SoundManager.Instance.Play(UISound.UISelect);
			MenuManager.Instance.ChangeState(MenuState.PauseSubMenu);
		}
		
		// Editor-only shortcuts: S queues a spin, and a left click on the start-touch object
		// starts the skater touch directly, because the finger-down handler returns early in the
		// editor.
		if(Application.isEditor) {
			if(Input.GetKeyDown(KeyCode.S)) {
				AddSpin();	
			}
			
			if(Input.GetMouseButtonDown(0)) {
				GameObject fingerSelection = PickObject(Input.mousePosition);
				if(fingerSelection != null) {
					if(fingerSelection == btn_starttouch) {
						Skater.Instance.StartTouch();
					}
				}
			}
		}
	}
		
	private void AddSpin() {
		Skater.Instance.AddSpinToQueue();
		// Stops any running tween and resets the scale before punching, so quick repeated spins do
		// not stack scale changes.
		iTween.Stop(btn_spin);
		btn_spin.transform.localScale = Vector3.one;
		iTween.PunchScale(btn_spin, new Vector3(1.4f, 1.4f, 1f), 0.5f);	
	}

	void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos) 
    {	
		fingerSelection = PickObject(fingerPos);
		
		if(fingerSelection == null) {
			return;
		}
		
		if(fingerSelection == btn_drink_add) {
			if(Everyplay.IsRecording()) {
				Everyplay.PauseRecording();
			}
			
			// Only Endless and ShortRun open a store; in any other state the tap just pauses
			// recording.
			switch(AppManager.Instance.appState) {
				case AppState.Endless:
					SessionManager.Instance.OpenStoreMenuInGame();
					break;
				
				case AppState.ShortRun:
					ShortRunManager.Instance.OpenStoreMenuInGame();
					break;
			}
		
		} else if(fingerSelection == btn_pause) {
			if(Everyplay.IsRecording()) {
				Everyplay.PauseRecording();
			}
			
			TimeManager.Instance.SetPaused(true);
			SoundManager.Instance.Play(UISound.UISelect);
			// Opens the pause menu after 0.02 seconds through Invoke by method name, so renaming
			// OpenPauseMenu silently breaks this call.
			Invoke ("OpenPauseMenu", 0.02f);	

		} else if(fingerSelection == btn_spin) {
			AddSpin();
			
		}
	}
	
	void OpenPauseMenu() {
				
			MenuManager.Instance.ChangeState(MenuState.PauseSubMenu);
	}
	
		
	void FingerGestures_OnFingerDown( int fingerIndex, Vector2 fingerPos) {

		// In the editor the mouse path in ProcessInput handles the start touch; on devices the
		// touch is registered with its finger index so SkaterInput can track that finger.
		if(Application.isEditor) {
			return;
		}
		
		fingerSelection = PickObject(fingerPos);
		
		if(fingerSelection == null) {
			return;
		}
							
		if(fingerSelection == btn_starttouch) {
			skaterInput.AddTouch(fingerIndex);
		}
	}
	
	void OnEnable()
    {
        // subscribe to the events you're interested in
        FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
        FingerGestures.OnFingerDown += FingerGestures_OnFingerDown;
    }
 
    void OnDisable()
    {
        // IMPORTANT: ALWAYS unsubscribe to events. Avoids unwanted
        // reference to the object and therefore allows garbage
        // collection.
        FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
        FingerGestures.OnFingerDown -= FingerGestures_OnFingerDown;
    }
	//Setter functions
	
	public void SetScoreHUDActive(bool value) {
		
		score_hud.SetActive(value);
	}
	
	public void SetMoneybarActive(bool value) {
		
		// Looks up a child named money_bar and logs an error instead of toggling when it is
		// absent.
		if(transform.Find ("money_bar")) {
			transform.Find ("money_bar").gameObject.SetActive(value);
		} else {
			Debug.LogError("MenuInGame::SetMoneybarActive: Could not find money_bar");	
		}
	}
	
	public void SetPauseButtonActive(bool visible) {
		btn_pause.SetActive(visible);		
	}

	public void SetSpinButtonActive(bool visible) {
		// The button is shown only when it is requested and the profile has unlocked spin; in
		// every other case it is hidden.
		if(visible && Profile.Instance.HasUnlockedSpin()) {
			btn_spin.SetActive(true);
		} else if(btn_spin != null) {
			btn_spin.SetActive(false);
		} else {
			Debug.LogWarning("Can't deactivate a null object!");
		}
	}
	
	public void PopSodaHUD() {
		
		if(guiSodaSprite != null && guiSodaSprite.gameObject != null) {
			iTween.PunchScale(guiSodaSprite.gameObject, new Vector3(2f, 2f, 2f), 1f);
			iTween.ShakeRotation(guiSodaSprite.gameObject, new Vector3(0f, 0f, 100f), 0.75f);
		}
	}
	
	public void SetGoalNoticeVisible(bool isVisible) {
		
		goal_notice.SetActive(isVisible);
	}
	
	public void ShowGoalNotice(string text) {
		goal_notice.SetActive(true);
		// Expects a child named goal_notice_text that carries an exSpriteFont.
		goal_notice.transform.Find("goal_notice_text").GetComponent<exSpriteFont>().text = text;
		iTween.PunchScale(goal_notice, new Vector3(1.2f, 0.5f, 1f), 1f);
	}
	
	public void SetLevelMultiplierText(string text) {
		levelMultiplierHUD.text = text;
	}
	
	public void SetTrickStringText(string text) {			
		trickStringHUD.text = text;
	}
	
	public void SetTrickStringPopup(string text, Vector3 pos) {
		// Spawns a new popup copy at pos with the trick string's rotation; the prefab must carry a
		// HugeNumber component.
		GameObject trickStringGO = (GameObject)Instantiate(trickPopupHUD, pos, trickStringHUD.gameObject.transform.rotation);
		trickStringGO.gameObject.GetComponent<HugeNumber>().SetText(text);
	}
	
	public void SetComboScoreText(string text) {		
		trickScoreHUD.text = text;
	} 
	
	public void SetTotalScoreText(string text) {		
		totalScoreHUD.text = text;
	} 
	
	public GameObject GetTrickStringHUDObject() {
		
		return trickStringHUD.gameObject;
	}
	
	//XP Bar
	public void SetXPBar(float pct) {
		// Scales the bar along x only: pct 0.5 gives a width of 0.85 and pct 1 gives 1.7.
		gui_xpbarTransform.localScale = new Vector3(pct*1.7f,1f,1f);
	}

	public void PlayLevelUp() {
		LevelUpStar.Play();
		iTween.PunchScale(_lvlStar.gameObject,new Vector3(4f,4f,4f),2f);
	}

	public void SetLevel(int value) {
		_level.text = value.ToString();
	}
	
	public void ShakeXPStar(float shakeAmount) {
		// Splits the amount evenly across the axes at a quarter each, so shakeAmount 2 shakes 0.5
		// on every axis for half a second.
		float axisShakeAmount = shakeAmount/4f;
		iTween.ShakePosition(_lvlStar.gameObject,new Vector3(axisShakeAmount,axisShakeAmount,axisShakeAmount), 0.5f);
	}
}
