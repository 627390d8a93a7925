using UnityEngine;

/// <summary>
/// Which part of the game the player is in, and the moves between them. The game opens on the
/// daily reward screen.
/// </summary>
public class AppManager : MonoBehaviour
{
    public static AppManager Instance;

    public AppState appState = AppState.MainMenu;
    public bool AllowDebugOptions;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        CasManager.Instance.CheckForCustomOutfitAndBoard();
        CasManager.Instance.CheckForObsoleteOutfitAndBoard();
        MenuManager.Instance.ChangeState(MenuState.DailyRewardsMenu);
    }

    /// <summary>
    /// MainMenu resets the skater and shows the main menu. Endless and ShortRun reset the skater,
    /// prepare the run and show the pre-run slot machine, whose Go Skate starts it.
    /// </summary>
    public void GoTo(AppState state)
    {
        TimeManager.Instance.SetPaused(false);
        appState = state;
        switch (state)
        {
            case AppState.MainMenu:
                GameController.Instance.ResetSkater();
                break;
            case AppState.Endless:
            case AppState.ShortRun:
                Skater.Instance.ResetSkater();
                SessionManager.Instance.ClearPreviousSession();
                GameController.gameState = GameController.State.PrepPlaying;
                MenuManager.Instance.ChangeState(MenuState.SlotsMenu);
                break;
        }
    }

    public void LoadTutorial(TutorialType tutorialType)
    {
        appState = AppState.Tutorial;
        Skater.Instance.ResetSkater();
        TutorialManager.Instance.StartTutorial(tutorialType);
        GameController.gameState = GameController.State.PrepTutorial;
    }

    public bool IsSessionActive()
    {
        return appState != AppState.MainMenu;
    }

    /// <summary>
    /// Goals are played for in endless runs only.
    /// </summary>
    public bool CanPlayerCompleteGoals()
    {
        return appState == AppState.Endless;
    }
}
