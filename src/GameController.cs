/*
 * Runs the game's top-level state machine through the static gameState. Update advances the
 * PrepPlaying and PrepTutorial states into Playing, and BeginGameOver into GameOver. Each
 * transition calls menus, sessions, bonuses and stats in a fixed order. ResetSkater returns
 * everything to Menus and the main menu.
 */
using UnityEngine;


public class GameController : MonoBehaviour
{

	public static GameController Instance;
	public Camera guiCamera;
	public GameObject m_skater;
	public Camera bailcam;

	public ScoreTracker scoreTracker;

	public enum State
	{
		Init,
		Menus,
		PrepPlaying,
		PrepTutorial,
		Playing,
		Paused,
		Ragdoll,
		Died,
		BeginGameOver,
		GameOver,
	}

	/// <summary>
	/// Static, so it is shared by all instances. It starts as Init, the enum's zero value, until
	/// another state is assigned.
	/// </summary>
	public static State gameState;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Advances only in GameOver after GlobalVars.ragdollStopped is set. ResetSkater sets it back
	/// to 0.
	/// </summary>
	float ragdollTimer = 0;
	Vector3 mainCameraStartPosition = Vector3.zero;

	void Start()
	{
		if (!scoreTracker)
			scoreTracker = Skater.Instance.GetComponent<ScoreTracker>();

		GlobalVars.ragdollStopped = false;
		mainCameraStartPosition = Camera.main.transform.position;
	}
	// Update is called once per frame
	void Update()
	{
		switch (gameState)
		{
			// The prep states run for a single frame each, because their handlers switch gameState
			// to Playing. States with no case here do nothing in this switch.
			case State.PrepPlaying:
				DoPrepPlaying();
				break;
			case State.PrepTutorial:
				DoTutorialPlaying();
				break;
			case State.Menus:
				break;
			case State.BeginGameOver:
				DoBeginGameOver();
				break;
		}

		if (gameState == State.GameOver && GlobalVars.ragdollStopped)
		{
			// Growth stops once the value passes 1.1 s. At 60 fps it stops after about 67 frames,
			// a little above 1.1.
			if (ragdollTimer <= 1.1f)
				ragdollTimer += Time.deltaTime;
		}

	}

	public void DoPrepPlaying()
	{
		// Tally Start Game Stat.
		PlayerStats.Instance.AddToStat(Stat.TotalGamesPlayed, 1);

		// Old bonuses are cleared before StatCalculations and Select_Bonus run, and Set_Up_Bonuses
		// comes last, after the new slots are filled.
		scoreTracker.Reset_Bonuses();
		PowerUpScript.Instance.Clear_Bonuses();
		StatCalculations.sc.CalculateStats();
		PowerUpScript.Instance.Select_Bonus();
		scoreTracker.Set_Up_Bonuses();
		gameState = State.Playing;
	}

	void DoTutorialPlaying()
	{
		MenuManager.Instance.ChangeState(MenuState.Playing);
		StatCalculations.sc.CalculateStats();
		gameState = State.Playing;
	}

	public void ResetSkaterStartRoll()
	{
		MenuManager.Instance.StartNewSessionOnMainMenuLoad();
		
		ResetSkater();
	}

	public void ResetSkater()
	{
		iTween.CameraFadeFrom(1f, 0.5f);
		// The bail camera is switched off only when resetting from Ragdoll.
		if (gameState == State.Ragdoll)
			bailcam.enabled = false;
		
		ragdollTimer = 0;
		GlobalVars.ragdollStopped = false;
		gameState = State.Menus;
		// Restores the main camera position captured in Start.
		Camera.main.transform.position = mainCameraStartPosition;
		
		Skater.Instance.ResetSkater();
		SessionManager.Instance.ClearPreviousSession();
		TutorialManager.Instance.ClearActiveTutorial();
		MenuManager.Instance.ChangeState(MenuState.MainMenu);
	}

	// END GAME

	public void DoBeginGameOver()
	{
		SkaterCamera.Instance.SetEndGame();
		// The session is ended with reason Bail before the end-game menu opens.
		SessionManager.Instance.EndCurrentSession(EndSessionReason.Bail);
		
		gameState = State.GameOver;
		MenuManager.Instance.ChangeState(MenuState.EndGameMenu);
	}
	
	public State GetGameState()
	{
		return gameState;
	}
}
