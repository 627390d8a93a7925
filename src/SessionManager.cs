using System;
using UnityEngine;

/// <summary>
/// The endless run: started from the slot machine, ended by a bail or by leaving through the
/// pause menu. Ending it records the run in the stats, the high score tables and the profile.
/// </summary>
public class SessionManager : MonoBehaviour
{
    public static SessionManager Instance;

    private bool isActive;
    private bool isBailDialogActive;
    private bool isHighScoreRun;
    private int coinsCollected;
    private int bestCombo;
    private MenuState storeReturnState = MenuState.None;

    void Awake()
    {
        Instance = this;
    }

    public void StartSkating()
    {
        ClearPreviousSession();
        isActive = true;
        EveryplayManager.Instance.StartRecording();
        MenuManager.Instance.ChangeState(MenuState.Playing);
    }

    public void ClearPreviousSession()
    {
        isActive = false;
        isBailDialogActive = false;
        isHighScoreRun = false;
        coinsCollected = 0;
        bestCombo = 0;
    }

    /// <summary>
    /// GameController ends every run here; a short run is handed on to ShortRunManager.
    /// </summary>
    public void EndCurrentSession(EndSessionReason reason)
    {
        if (AppManager.Instance.appState == AppState.ShortRun)
        {
            ShortRunManager.Instance.EndCurrentSession(reason);
            return;
        }
        if (!isActive)
        {
            return;
        }
        Debug.Log("SessionManager: run ended, " + reason);
        isActive = false;
        isHighScoreRun = RecordRun((int)Mathf.Max(0f, Skater.Instance.transform.position.x), bestCombo, coinsCollected);
    }

    /// <summary>
    /// Adds the run to the stats, the local high score tables and the profile. It is a high score
    /// run when it tops any table.
    /// </summary>
    public static bool RecordRun(int distance, int combo, int coins)
    {
        int score = Skater.Instance.GetComponent<ScoreTracker>().GetTotalScore();
        PlayerStats stats = PlayerStats.Instance;
        stats.AddToStat(Stat.TotalScore, score);
        stats.AddToStat(Stat.TotalDistance, distance);
        stats.SetStat(Stat.BestScore, Math.Max(score, stats.GetUnmodifiedPlayerStat(Stat.BestScore)));
        stats.SetStat(Stat.BestDistance, Math.Max(distance, stats.GetUnmodifiedPlayerStat(Stat.BestDistance)));
        stats.SetStat(Stat.BestCombo, Math.Max(combo, stats.GetUnmodifiedPlayerStat(Stat.BestCombo)));
        Profile.Instance.AddSessionCompleted();
        Profile.Instance.AddXP(score);

        string name = DateTime.Now.ToShortDateString();
        bool isTopScore = false;
        isTopScore |= score > 0 && HighScoreData.AddHighScore(HighScoreDataType.Score, name, score) == 0;
        isTopScore |= distance > 0 && HighScoreData.AddHighScore(HighScoreDataType.Distance, name, distance) == 0;
        isTopScore |= combo > 0 && HighScoreData.AddHighScore(HighScoreDataType.Combo, name, combo) == 0;
        isTopScore |= coins > 0 && HighScoreData.AddHighScore(HighScoreDataType.Coins, name, coins) == 0;
        return isTopScore;
    }

    public bool IsActive()
    {
        return isActive;
    }

    public bool IsBailDialogActive()
    {
        return isBailDialogActive;
    }

    public bool IsHighScoreRun()
    {
        return isHighScoreRun;
    }

    public int GetCoinsCollected()
    {
        return coinsCollected;
    }

    public int GetBestComboThisSession()
    {
        return bestCombo;
    }

    /// <summary>
    /// Game time stops while the store is open over the run.
    /// </summary>
    public void OpenStoreMenuInGame()
    {
        storeReturnState = MenuManager.Instance.GetMenuState();
        if (storeReturnState == MenuState.Playing)
        {
            TimeManager.Instance.SetPaused(true);
        }
        MenuManager.Instance.ChangeState(MenuState.ShopMenu);
    }

    /// <summary>
    /// Returns to the screen the store was opened from, or to the previous one when the store was
    /// opened some other way.
    /// </summary>
    public void CloseStoreMenuInGame()
    {
        MenuState returnState = storeReturnState != MenuState.None ? storeReturnState : MenuManager.Instance.GetPreviousMenu();
        storeReturnState = MenuState.None;
        if (returnState == MenuState.Playing)
        {
            TimeManager.Instance.SetPaused(false);
        }
        MenuManager.Instance.ChangeState(returnState);
    }
}
