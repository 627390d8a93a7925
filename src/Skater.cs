using UnityEngine;

/// <summary>
/// The player's skater. Its input is read each frame and cleared after the frame; a bail ends the
/// run through GameController, or in practice shows the get-up prompt.
/// </summary>
public class Skater : MonoBehaviour
{
    public static Skater Instance;

    public SkateState skateState { get; private set; }
    public int queuedSpins { get; private set; }

    private Vector3 startPosition;
    private SkaterInput skaterInput;

    void Awake()
    {
        Instance = this;
        startPosition = transform.position;
        skaterInput = GetComponent<SkaterInput>();
    }

    void Update()
    {
        skaterInput.Process();
    }

    void LateUpdate()
    {
        skaterInput.Cleanup();
    }

    public SkaterData GetSkaterData()
    {
        return GetComponent<SkaterData>();
    }

    /// <summary>
    /// Back to the start, waiting to skate, with no spins queued and no trick worn out.
    /// </summary>
    public void ResetSkater()
    {
        transform.position = startPosition;
        skateState = SkateState.WaitingAtSchool;
        queuedSpins = 0;
        GetComponent<ActionTracker>().ResetActionTracker();
        GetComponent<TrickTracker>().ResetAllTrickDegradation();
    }

    public void StartTouch()
    {
        skaterInput.StartTouch();
    }

    public void AddSpinToQueue()
    {
        queuedSpins++;
    }

    public void Bail(BailReason bailReason)
    {
        if (skateState == SkateState.Bailed)
        {
            return;
        }
        Debug.Log("Skater: bailed, " + bailReason);
        skateState = SkateState.Bailed;
        PlayerStats.Instance.AddToStat(Stat.TotalBails, 1);

        if (AppManager.Instance.appState == AppState.Practice)
        {
            PracticeMenu.Instance.SetGetUpInterfaceActive(true);
        }
        else if (GameController.gameState == GameController.State.Playing)
        {
            GameController.gameState = GameController.State.BeginGameOver;
        }
    }

    public void StandUpAndSkate()
    {
        skateState = SkateState.StandingUpToSkate;
    }
}
