/*
 * Shows the end-of-run results screen: it counts the distance, score and coin labels up from zero,
 * shows the local top three for the selected category, and then reveals the exit buttons. Start
 * reads the run's totals from the skater and from the manager for the current app state, and
 * starts three staggered TallyTotals coroutines. Each finished tally adds to
 * tallyTotalsCompleteCount, and the third one calls FinishUpdatingMenu. A tap on the next button
 * before then calls FinishUpdatingMenu early, which stops the rest and writes the final values.
 * Taps are stored and acted on by HandleButtonClick a tenth of a second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EndGameMenu : Menu
{
	public exSpriteFont m_gameover_coins;
	public exSpriteFont lbl_score_value;
	public exSpriteFont lbl_combo_value;
	public exSpriteFont lbl_distance_value;
	public GameObject wingsHighScore;
	public GameObject btnExitNext;
	public GameObject btnExitRetry;
	public GameObject btn_drink_add;
	public GameObject btn_score;
	public GameObject btn_distance;
	public GameObject btn_combo;
	public GameObject btn_watch_replay;
	/// <summary>
	/// One particle system is shared: each finished tally and the high-score award move it to their
	/// own position before playing it.
	/// </summary>
	public ParticleSystem particleFx;

	static Color32 hotPinkColor = new Color32(0xe9, 0x05, 0x8e, 255); // E9 05 8E
	static Color32 brightBlueColor = new Color32(0x01, 0x8d, 0xc9, 255); // 01 8D C9
	
	private int finalDistance;
	/// <summary>
	/// Counts finished tallies. FinishUpdatingMenu forces it to 3, so tallyTotalsComplete also
	/// reads true once the tallies have been skipped.
	/// </summary>
	private int tallyTotalsCompleteCount;
	private HighScoreDataType highScoreDataType;
	private bool tallyTotalsComplete
	{
		get
		{
			if(tallyTotalsCompleteCount == 3)
				return true;
			return false;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		// The retry and replay buttons stay hidden until FinishUpdatingMenu and StopRecording show
		// them.
		btnExitRetry.SetActive(false);
		btn_watch_replay.SetActive(false);
		tallyTotalsCompleteCount = 0;
		
		iTween.ScaleFrom(btnExitNext, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "delay", 0f, "easetype", iTween.EaseType.easeOutBack));
		
		SoundManager.Instance.Play(UISound.UIMenuOkButtonAppear);
		
		ShowLocalHighScores();
		wingsHighScore.SetActiveLite(false);
		
		m_gameover_coins.text = string.Empty;
		lbl_score_value.text = string.Empty;
		lbl_distance_value.text = string.Empty;
	
		
		int new_total_coins = 0;
		float new_total_dist = 0;
		
		// A negative x position counts as zero distance.
		if(Skater.Instance.transform.position.x < 0)
			new_total_dist = 0;
		else
			new_total_dist = Skater.Instance.transform.position.x;
		
		// Endless mode keeps the skater's x position as the distance, while ShortRun replaces it
		// with the manager's count. In any other state the coins stay at 0 and the combo label is
		// left as it was.
		switch (AppManager.Instance.appState)
		{
		case AppState.Endless:
			lbl_combo_value.text = SessionManager.Instance.GetBestComboThisSession().ToString("0,0");
			new_total_coins = SessionManager.Instance.GetCoinsCollected();
			break;
		case AppState.ShortRun:
			lbl_combo_value.text = ShortRunManager.Instance.GetBestComboThisSession().ToString("0,0");
			new_total_coins = ShortRunManager.Instance.GetCoinsCollected();
			new_total_dist = ShortRunManager.Instance.GetDistanceTraveled();
			break;
		default:
			break;
		}
		
		 finalDistance = (int)new_total_dist;
			
		// The delays of 0.5, 1.5 and 2.5 seconds start the tallies in order: distance, then score,
		// then coins. Only the coin tally has isTotalScore set, so it runs the high-score check
		// when it ends.
		Hashtable dict_dist = new Hashtable();
		dict_dist.Add("total", finalDistance);
		dict_dist.Add("ex_txt", lbl_distance_value);
		dict_dist.Add("delay", 0.5f);
		dict_dist.Add("UISound", UISound.UITallyDistanceLp);
		dict_dist.Add("isTotalScore", false);
		
		Hashtable dict_score = new Hashtable();
		dict_score.Add("total", Skater.Instance.GetComponent<ScoreTracker>().GetTotalScore());
		dict_score.Add("ex_txt", lbl_score_value);
		dict_score.Add("delay", 1.50f);
		dict_score.Add("UISound", UISound.UITallyScoreLp);
		dict_score.Add("isTotalScore", false);
		
		Hashtable dict_total_coins = new Hashtable();
		dict_total_coins.Add("total", new_total_coins);
		dict_total_coins.Add("ex_txt", m_gameover_coins);
		dict_total_coins.Add("delay", 2.50f);
		dict_total_coins.Add("UISound", UISound.UITallyCoinLp);
		dict_total_coins.Add("isTotalScore", true);
		
		// These coroutines are started by name, so the StopCoroutine("TallyTotals") call in
		// FinishUpdatingMenu can stop all three at once.
		StartCoroutine("TallyTotals", dict_dist);
		StartCoroutine("TallyTotals", dict_score);
		StartCoroutine("TallyTotals", dict_total_coins);
	}
	
	void Update()
	{
		// Escape leaves for the goals menu at once, even if the tallies are still running.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			SoundManager.Instance.Play(UISound.UISelect);
			MenuManager.Instance.ChangeState(MenuState.GoalsEndMenu);
		}
	}
	
	void ShowWeeklyScores()
	{
		if(GooglePlayServicesManager.Instance.IsAuthenticated())
		{
			// Reads indices 0 to 2 directly, so both arrays must hold at least three entries.
			int[] scores = GooglePlayServicesManager.Instance.GetScores(LeaderboardType.High_Score, GPBoardTimeSpan.WEEK);
			string[] names = GooglePlayServicesManager.Instance.GetScoreNames(LeaderboardType.High_Score, GPBoardTimeSpan.WEEK);
			SetHighScoreEntry(1,names[0],scores[0]);
			SetHighScoreEntry(2,names[1],scores[1]);
			SetHighScoreEntry(3,names[2],scores[2]);
		}
		else
		{
			ShowLocalHighScores();
		}
	}
	
	void ShowGlobalScores()
	{
		if(GooglePlayServicesManager.Instance.IsAuthenticated())
		{
			int[] scores = GooglePlayServicesManager.Instance.GetScores(LeaderboardType.High_Score, GPBoardTimeSpan.ALL_TIME);
			string[] names = GooglePlayServicesManager.Instance.GetScoreNames(LeaderboardType.High_Score, GPBoardTimeSpan.ALL_TIME);
			SetHighScoreEntry(1,names[0],scores[0]);
			SetHighScoreEntry(2,names[1],scores[1]);
			SetHighScoreEntry(3,names[2],scores[2]);
		}
		else
		{
			ShowLocalHighScores();
		}
	}
	
	/// <summary>
	/// Counts a label up to tallyArgs["total"] in steps of a tenth of the total, then shows the exact
	/// value with separators and counts itself complete.
	/// </summary>
	IEnumerator TallyTotals(Hashtable tallyArgs)
	{
		int new_total = (int)tallyArgs["total"];
		exSpriteFont ui_total = (exSpriteFont)tallyArgs["ex_txt"];
		float delay = (float)tallyArgs["delay"];
		// The sound arrives boxed as a UISound enum, is unboxed to its int value and is cast back.
		UISound uiSound = (UISound)((int)tallyArgs["UISound"]);
		
		yield return new WaitForSeconds(delay);
		
		int shownTotal = 0;
		
		// The step is a tenth of the total, with a minimum of 1. With a total of 57 the step is 5:
		// the label shows 5, 10 … 55, 60 and is then set to the exact "57". A total of 5 counts up
		// by 1 in five steps, and a total of 0 skips the loop.
		int add_amt = (int)(new_total * 0.1f);
		add_amt = add_amt < 1 ? 1 : add_amt;
		SoundManager.Instance.Play(uiSound);
		while(shownTotal < new_total)
		{
			shownTotal += add_amt;
			
			ui_total.text = shownTotal.ToString();
			
			yield return new WaitForSeconds(0.01f);
		}
		SoundManager.Instance.Stop((int)uiSound);
		// Plays the UISound member that follows the loop sound once the loop has stopped.
		SoundManager.Instance.Play(uiSound+1);
		ui_total.text = new_total.ToString("0,0");
		iTween.ShakeRotation(ui_total.gameObject, Vector3.up, 0.2f);
		
		particleFx.transform.position = ui_total.transform.position;
		particleFx.Play();
		
		if((bool)tallyArgs["isTotalScore"])
		{
			CheckForHighScoreAward();
		}
		
		// Reaching 3 means this is the last tally to finish, and that tally calls
		// FinishUpdatingMenu.
		tallyTotalsCompleteCount += 1;
		
		if(tallyTotalsComplete)
		{
			FinishUpdatingMenu();
		}
	}
	
	void CheckForHighScoreAward()
	{
		bool isHighScoreRun = false;
		
		switch (AppManager.Instance.appState)
		{
		case AppState.Endless:
			// The check asks the manager for the current mode. The shown score values play no part
			// in it.
			isHighScoreRun = SessionManager.Instance.IsHighScoreRun();
			break;
		case AppState.ShortRun:
			isHighScoreRun = ShortRunManager.Instance.IsHighScoreRun();
			break;
		default:
			break;
		}
		
		if(isHighScoreRun)
		{
			wingsHighScore.SetActiveLite(true);
			
			iTween.ScaleFrom(wingsHighScore, iTween.Hash("scale", Vector3.one * 2f, "time", 0.5f, "easetype", iTween.EaseType.easeOutExpo));
		
			particleFx.transform.position = wingsHighScore.transform.position;
			particleFx.Play();
		
			SoundManager.Instance.Play(SPFXSound.SPFXHighScore, false);
		}
	}
	
	void FinishUpdatingMenu()
	{
		// Stops every running tally, with its sound. A stopped coin tally never reaches its own
		// high-score check, so it runs here.
		if(!tallyTotalsComplete)
			CheckForHighScoreAward();
		StopCoroutine("TallyTotals");
		SoundManager.Instance.Stop((int)UISound.UITallyDistanceLp);
		SoundManager.Instance.Stop((int)UISound.UITallyScoreLp);
		SoundManager.Instance.Stop((int)UISound.UITallyCoinLp);
		tallyTotalsCompleteCount = 3;
		
		// Stops the intro tween and resets the scale before the button pops in again, so that a
		// scale-in still running from Start does not leave it part-sized.
		iTween.Stop(btnExitNext);
		btnExitNext.transform.localScale = Vector3.one;
		iTween.ScaleFrom(btnExitNext, iTween.Hash("scale", Vector3.zero, "time", 0.75f, "delay", 0f, "easetype", iTween.EaseType.easeOutBack));
		
		btnExitRetry.SetActive(true);
		iTween.ScaleFrom(btnExitRetry, iTween.Hash("scale", Vector3.zero, "time", 0.75f, "delay", 0.1f, "easetype", iTween.EaseType.easeOutBack));
	
		// Writes the final values directly, because the stopped tallies may have left partial
		// counts on the labels.
		lbl_distance_value.text = finalDistance.ToString("0,0");
		lbl_score_value.text = Skater.Instance.GetComponent<ScoreTracker>().GetTotalScore().ToString("0,0");
		
		switch(AppManager.Instance.appState)
		{
		case AppState.Endless:
			m_gameover_coins.text = SessionManager.Instance.GetCoinsCollected().ToString("0,0");
			break;
		case AppState.ShortRun:
			m_gameover_coins.text = ShortRunManager.Instance.GetCoinsCollected().ToString("0,0");
			break;
		}
		
		// The recording stops 0.1s later through StopRecording, and the replay button only appears
		// if Everyplay is available.
		if(Everyplay.IsRecording())
			Invoke("StopRecording", 0.1f);
	}
	
	void StopRecording()
	{
		EveryplayManager.Instance.StopRecording();
		
		if(EveryplayManager.Instance.IsEveryplayAvailable())
		{
			btn_watch_replay.SetActive(true);
			iTween.ScaleFrom(btn_watch_replay, iTween.Hash("scale", Vector3.zero, "time", 0.75f, "delay", 0.2f, "easetype", iTween.EaseType.easeOutBack));
		}
	}
	
	void FingerGestures_OnFingerTap (int fingerIndex, Vector2 fingerPos)
	{
		fingerSelection = PickObject(fingerPos);
		// The button is acted on 0.1s after the tap, using the selection stored here. A second tap
		// inside that time replaces the first.
		CancelInvoke("HandleButtonClick");
		Invoke("HandleButtonClick", 0.1f);
	}
	
	void HandleButtonClick()
	{
		// The next button has two uses. Before the tallies finish, a tap skips them; after they
		// finish, a tap leaves for the goals menu.
		if(fingerSelection == btnExitNext)
		{
			if(tallyTotalsComplete)
			{
				SoundManager.Instance.Play(UISound.UISelect);
				MenuManager.Instance.ChangeState(MenuState.GoalsEndMenu);
			}
			else
			{
				SoundManager.Instance.Play(UISound.UISelect);
				FinishUpdatingMenu();
			}
		}
		else if(fingerSelection == btnExitRetry)
		{
			SoundManager.Instance.Play(UISound.UISelect);

			// Retry restarts the same mode. In any other state only the select sound plays.
			switch (AppManager.Instance.appState)
			{
			case AppState.Endless:
				AppManager.Instance.GoTo(AppState.Endless);
					break;
			case AppState.ShortRun:
				AppManager.Instance.GoTo(AppState.ShortRun);
					break;
			}
		}
		else if(fingerSelection == btn_drink_add)
		{
			switch (AppManager.Instance.appState)
			{
			case AppState.Endless:
				SessionManager.Instance.OpenStoreMenuInGame();
				break;
			case AppState.ShortRun:
				ShortRunManager.Instance.OpenStoreMenuInGame();
				break;
			}
		}
		else if(fingerSelection == btn_score)
		{
			// Tapping the category that is already selected does nothing, with no sound and no
			// refresh.
			if(highScoreDataType == HighScoreDataType.Score)
				return;
			
			SoundManager.Instance.Play(UISound.UISelect);
			ShowScores(HighScoreDataType.Score);
		}
		else if(fingerSelection == btn_distance)
		{
			if(highScoreDataType == HighScoreDataType.Distance)
				return;
			
			SoundManager.Instance.Play(UISound.UISelect);
			ShowScores(HighScoreDataType.Distance);
		}
		else if(fingerSelection == btn_combo)
		{
			if(highScoreDataType == HighScoreDataType.Combo)
				return;
			
			SoundManager.Instance.Play(UISound.UISelect);
			ShowScores(HighScoreDataType.Combo);
		}
		else if(fingerSelection == btn_watch_replay)
		{
			Everyplay.PlayLastRecording();
		}
	}
	
	void ShowScores(HighScoreDataType dataType)
	{
		// The selected category is stored first, because ShowLocalHighScores reads it to choose
		// which table to load.
		highScoreDataType = dataType;

		exSpriteFont fontScore = btn_score.GetComponent<exSpriteFont>();
		exSpriteFont fontDistance = btn_distance.GetComponent<exSpriteFont>();
		exSpriteFont fontCombo = btn_combo.GetComponent<exSpriteFont>();
		// The selected tab is drawn in hot pink and the other two in bright blue, and the selected
		// button gets a scale punch.
		switch (highScoreDataType)
		{
		case HighScoreDataType.Score:
			fontScore.botColor = hotPinkColor;
			fontScore.topColor = hotPinkColor;
			fontDistance.botColor = brightBlueColor;
			fontDistance.topColor = brightBlueColor;
			fontCombo.botColor = brightBlueColor;
			fontCombo.topColor = brightBlueColor;
			iTween.PunchScale(btn_score, new Vector3(1.5f, 1.5f, 1f), 0.5f);
			break;

		case HighScoreDataType.Distance:
			fontScore.botColor = brightBlueColor;
			fontScore.topColor = brightBlueColor;
			fontDistance.botColor = hotPinkColor;
			fontDistance.topColor = hotPinkColor;
			fontCombo.botColor = brightBlueColor;
			fontCombo.topColor = brightBlueColor;
			iTween.PunchScale(btn_distance, new Vector3(1.5f, 1.5f, 1f), 0.5f);
			break;

		case HighScoreDataType.Combo:
			fontScore.botColor = brightBlueColor;
			fontScore.topColor = brightBlueColor;
			fontDistance.botColor = brightBlueColor;
			fontDistance.topColor = brightBlueColor;
			fontCombo.botColor = hotPinkColor;
			fontCombo.topColor = hotPinkColor;
			iTween.PunchScale(btn_combo, new Vector3(1.5f, 1.5f, 1f), 0.5f);
			break;
		}

		ShowLocalHighScores();
	}
	
	void ShowLocalHighScores()
	{
        // Get high score values
        long[] scores = HighScoreData.GetValuesForHighScoreData(highScoreDataType, true);
        string[] names = HighScoreData.GetNamesForHighScoreData(highScoreDataType, true);
        
        // Rows beyond the stored entries are blanked. The names array is indexed by the score
        // count, so it must be at least as long.
        if(scores.Length >= 1)
        {
            SetHighScoreEntry(1, names[0], scores[0]);
        }
        else
        {
            SetHighScoreEntry(1, string.Empty, 0);
        }
		
        if(scores.Length >= 2)
        {
            SetHighScoreEntry(2, names[1], scores[1]);
        }
        else
        {
            SetHighScoreEntry(2, string.Empty, 0);
        }
		
        if(scores.Length >= 3)
        {
            SetHighScoreEntry(3, names[2], scores[2]);
        }
        else
        {
            SetHighScoreEntry(3, string.Empty, 0);
        }
	}
	
	void SetHighScoreEntry(int number, string name, long score)
	{
		if(number < 1 || number > 3)
		{
			Debug.LogError("EndGameMenu::SetHighScoreEntry: Number " + number + " is not a valid entry");
			return;
		}
		
		// A score of 0 shows as an empty string, so blank rows have no number. Larger scores get
		// group separators, e.g. 1234567 becomes "1,234,567" under a comma culture.
		string strScore = score.ToString("#,#");
		if(score == 0)
		{
			strScore = string.Empty;
		}

		// The row is found by a child path relative to this menu, built from the entry number,
		// e.g. "line2".
		GameObject lineObj = transform.Find("end_screen/global_totals/line" + number).gameObject;
		lineObj.transform.Find("lbl_friend_name").gameObject.GetComponent<exSpriteFont>().text = name;
		lineObj.transform.Find("lbl_friend_score").gameObject.GetComponent<exSpriteFont>().text = strScore;
	}
	
	void OnEnable()
	{
		// The tap handler is only subscribed while the menu is enabled, so a disabled menu does
		// not react to taps.
		FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
	}
	
	void OnDisable()
	{
		FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
	}
}
