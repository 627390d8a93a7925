/*
 * Drives the HUD during practice play. Taps go to pause or spin, or, while the get-up prompt
 * shows, stand the skater back up. A finger pressed on the start-touch area is passed to
 * SkaterInput by its finger index. In the editor the finger-down handler returns at once, so a
 * mouse click on that area calls StartTouch directly and the S key adds a spin. Other code reaches
 * the HUD through the static Instance to show the get-up prompt and set the trick and score text.
 * While the prompt is active, spin and pause are hidden and touches on the start area are ignored.
 */
using UnityEngine;

public class PracticeMenu : MonoBehaviour
{
    /// <summary>
    /// BUTTONS
    /// </summary>
    public static PracticeMenu Instance; //Singleton instance
    public GameObject btn_spin;
    public GameObject btn_pause;
    public GameObject btn_starttouch;
    public exSpriteFont trickStringHUD;
    public exSpriteFont trickScoreHUD;
    public GameObject GetUpHintTouch;
    public GameObject GetUpHintKeyboard;

    private bool isTouch1Active;
    private bool isTouch2Active;

    private GameObject fingerSelection = null;

    private GameObject getUpHint;
    private SkaterInput skaterInput;

    public bool isGetUpInterfaceActive { get; private set; }

    void Awake()
    {
        // Instance is overwritten by whichever PracticeMenu wakes last and is not cleared when
        // this one is destroyed.
        Instance = this;
    }

    void Start()
    {
        SetSpinButtonActive(true);
        // Start reads Skater.Instance, so the skater must exist before this HUD starts;
        // skaterInput is only used by the finger-down handler.
        skaterInput = Skater.Instance.GetComponent<SkaterInput>();
    }

    public void Update()
    {
        if (Application.isEditor)
        {
            if (Input.GetKeyDown(KeyCode.S))
            {
                AddSpin();
            }

            if (Input.GetMouseButtonDown(0))
            {
                GameObject touchedObject = GUICamera.Instance.GetTouchedObject(Input.mousePosition);
                if (touchedObject != null)
                {
                    if (touchedObject == btn_starttouch)
                    {
                        if (!isGetUpInterfaceActive)
                        {
                            Skater.Instance.StartTouch();
                        }
                    }
                }
            }
        }
            
        ProcessInput();
    }

    private void AddSpin()
    {
        Skater.Instance.AddSpinToQueue();
        // Stopping the running tween and resetting scale to 1 makes each punch start from normal
        // size, so quick repeated spins do not stack the enlargement.
        iTween.Stop(btn_spin);
        btn_spin.transform.localScale = Vector3.one;
        iTween.PunchScale(btn_spin, new Vector3(1.4f, 1.4f, 1), 0.5f);
    }

    public void ProcessInput()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OpenPauseMenu();
        }
    }

    void OnEnable()
    {
        FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
        FingerGestures.OnFingerDown += FingerGestures_OnFingerDown;
    }

    void OnDisable()
    {
        FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
        FingerGestures.OnFingerDown -= FingerGestures_OnFingerDown;
    }

    private void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos)
    {
        fingerSelection = GUICamera.Instance.GetTouchedObject(fingerPos);
        // A tap that hits no object returns here, so the get-up branch below only fires when the
        // tap lands on some object.
        if (fingerSelection == null)
            return;

        if (fingerSelection == btn_pause)
        {
            OpenPauseMenu();
        } else
        if (fingerSelection == btn_spin)
        {
            AddSpin();
        } else
        if (isGetUpInterfaceActive)
        {
            SetGetUpInterfaceActive(false);
            Skater.Instance.StandUpAndSkate();
        }
    }

    private void FingerGestures_OnFingerDown(int fingerIndex, Vector2 fingerPos)
    {
        // In the editor the mouse check in Update handles the start area instead.
        if (Application.isEditor) return;
        GameObject fingerSelection = GUICamera.Instance.GetTouchedObject(fingerPos);

        if (fingerSelection == null)
            return;

        if (isGetUpInterfaceActive)
            return;

        if (fingerSelection == btn_starttouch)
        {
            skaterInput.AddTouch(fingerIndex);
            return;
        }
    }

    private void OpenPauseMenu()
    {
        TimeManager.Instance.SetPaused(true);
        SoundManager.Instance.Play(UISound.UISelect);
        MenuManager.Instance.ChangeState(MenuState.PauseSubMenu);
    }

    public void SetSpinButtonActive(bool visible)
    {
        // The spin button is shown only when asked for and the profile has unlocked spin; every
        // other case hides it, and the null check guards only that hiding branch.
        if (visible && Profile.Instance.HasUnlockedSpin())
        {
            btn_spin.SetActive(true);
        }
        else
        {
            if (btn_spin != null)
            {
                btn_spin.SetActive(false);
            }
            else
            {
                Debug.LogWarning("Can't deactivate a null object!");
            }
        }
    }

    public void SetGetUpInterfaceActive(bool visible)
    {
        isGetUpInterfaceActive = visible;
        // Spin and pause are set to the opposite of the prompt's visibility, though spin still
        // needs the unlock to appear.
        SetSpinButtonActive(visible == false);
        btn_pause.SetActive(visible == false);

        if (visible)
        {
            SetComboScoreText("Tap to get up!");
            // Each call with true places a new hint copy at (0, 497.5, 0) with 0.8 scale, and
            // getUpHint keeps only the latest one.
            getUpHint = (GameObject)Instantiate(GetUpHintTouch, new Vector3(0, 497.5f, 0), GetUpHintTouch.transform.rotation);
            getUpHint.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        }
        else
        {
            SetComboScoreText(string.Empty);
            // Unity's bool test on getUpHint is false both when no hint was made and when it has
            // already been destroyed.
            if (getUpHint) {
                Destroy(getUpHint);
            }
        }
    }

    public void SetTrickStringText(string text)
    {
        trickStringHUD.text = text;
    }

    public void SetComboScoreText(string text)
    {
        trickScoreHUD.text = text;
    }

    public GameObject GetTrickStringHUDObject()
    {
        return trickStringHUD.gameObject;
    }
}
