/*
 * Tracks which tutorial is running: StartTutorial records the type and raises the active flag,
 * while clearing lowers only the flag, so activeTutorial still names the last tutorial, which
 * ReportTutorialExit logs before clearing.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    public static TutorialManager Instance;

    public bool isTutorialActive { get; private set; }
    public TutorialType activeTutorial { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public void StartTutorial(TutorialType tutorialType)
    {
        activeTutorial = tutorialType;
        isTutorialActive = true;
    }

    public void ClearActiveTutorial()
    {
        isTutorialActive = false;
    }

    /// <summary>
    /// exitedByPlayer is true when the player left through the pause menu.
    /// </summary>
    public void ReportTutorialExit(bool exitedByPlayer)
    {
        Debug.Log("TutorialManager: left tutorial " + activeTutorial + (exitedByPlayer ? " from the pause menu" : string.Empty));
        ClearActiveTutorial();
    }
}
