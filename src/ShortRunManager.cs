using UnityEngine;

/// <summary>
/// A short run at one of the spots in shortRunList, three per city. The component is enabled only
/// while a short run is on.
/// </summary>
public class ShortRunManager : MonoBehaviour
{
    public static ShortRunManager Instance;

    public GameObject[] shortRunList = new GameObject[0];
    public int currentShortRunID;

    public bool IsBailDialogActive { get; private set; }

    private float startX;
    private bool isHighScoreRun;

    void Awake()
    {
        Instance = this;
        enabled = false;
    }

    /// <summary>
    /// Puts the skater at the chosen spot and shows the HUD.
    /// </summary>
    public void StartShortRun()
    {
        Skater.Instance.transform.position = shortRunList[currentShortRunID].transform.position;
        startX = Skater.Instance.transform.position.x;
        IsBailDialogActive = false;
        isHighScoreRun = false;
        enabled = true;
        EveryplayManager.Instance.StartRecording();
        MenuManager.Instance.ChangeState(MenuState.Playing);
    }

    public void EndCurrentSession(EndSessionReason reason)
    {
        if (!enabled)
        {
            return;
        }
        Debug.Log("ShortRunManager: run ended, " + reason);
        enabled = false;
        isHighScoreRun = SessionManager.RecordRun((int)GetDistanceTraveled(), GetBestComboThisSession(), GetCoinsCollected());
    }

    public float GetDistanceTraveled()
    {
        return Mathf.Max(0f, Skater.Instance.transform.position.x - startX);
    }

    public bool IsHighScoreRun()
    {
        return isHighScoreRun;
    }

    /// <summary>
    /// The run's coins and combo are counted by SessionManager, which AppManager clears for every run.
    /// </summary>
    public int GetCoinsCollected()
    {
        return SessionManager.Instance.GetCoinsCollected();
    }

    public int GetBestComboThisSession()
    {
        return SessionManager.Instance.GetBestComboThisSession();
    }

    public void OpenStoreMenuInGame()
    {
        SessionManager.Instance.OpenStoreMenuInGame();
    }

    public void CloseStoreMenuInGame()
    {
        SessionManager.Instance.CloseStoreMenuInGame();
    }
}
