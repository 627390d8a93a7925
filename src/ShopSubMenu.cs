/*
 * Shows the shop hub, whose buttons lead to the shop, the skate shop and free coins, while Back
 * and Escape return to the main menu. A tap is recorded, and 0.1 seconds later HandleButtonClick
 * compares it with each button and asks MenuManager for the matching state.
 */
using UnityEngine;

public class ShopSubMenu : Menu
{
    public GameObject btn_shop;
    public GameObject btn_skateShop;
    public GameObject btn_free;

    public GameObject btn_back;
    public GameObject btn_drink_add;

    void Awake()
    {
        // Set text free coins
        btn_free.transform.Find("kred").gameObject.SetActive(false);
        // Transform.Find returns null when no child has that name, so the button needs kred, coin
        // and text children or Awake throws.
        btn_free.transform.Find("coin").gameObject.SetActive(true);
        btn_free.transform.Find("text").GetComponent<exSpriteFont>().text = "Free Coins";
    }
   
    void Start()
    {
        // ScaleFrom snaps each button to zero scale and grows it back to its set size over 0.5
        // seconds after a 0.2 second delay, with an elastic overshoot.
        iTween.ScaleFrom(btn_shop, iTween.Hash(
            "scale", Vector3.zero,
            "time", 0.5f,
            "delay", 0.2f,
            "easetype", iTween.EaseType.easeOutElastic
            ));
        
        iTween.ScaleFrom(btn_skateShop, iTween.Hash(
                "scale", Vector3.zero,
                "time", 0.5f,
                "delay", 0.2f,
                "easetype", iTween.EaseType.easeOutElastic
            ));
    }

    void OnEnable()
    {
        FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
    }

    void Update()
    {
        ProcessInput();
    }

    private void ProcessInput()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SoundManager.Instance.Play(UISound.UISelect);
            MenuManager.Instance.ChangeState(MenuState.MainMenu);
        }
    }

    private void HandleButtonClick()
    {
        // The drink add button and the shop button both open the same ShopMenu state.
        if (fingerSelection == btn_drink_add)
        {
            SoundManager.Instance.Play(UISound.UISelect);
            MenuManager.Instance.ChangeState(MenuState.ShopMenu);
        }

        if (fingerSelection == btn_shop)
        {
            SoundManager.Instance.Play(UISound.UISelect);
            MenuManager.Instance.ChangeState(MenuState.ShopMenu);
        }

        if (fingerSelection == btn_skateShop)
        {
            SoundManager.Instance.Play(UISound.UISelect);
            MenuManager.Instance.ChangeState(MenuState.CasMenu);
        }

        if (fingerSelection == btn_free)
        {
            SoundManager.Instance.Play(UISound.UISelect);
            MenuManager.Instance.ChangeState(MenuState.FreeCoinsMenu);
        }

        if (fingerSelection == btn_back)
        {
            SoundManager.Instance.Play(UISound.UISelect);
            MenuManager.Instance.ChangeState(MenuState.MainMenu);
        }
    }

    void OnDisable()
    {
        FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
    }

    private void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos)
    {
        fingerSelection = PickObject(fingerPos);
        // Cancelling first means only the last of several quick taps is handled.
        CancelInvoke("HandleButtonClick");
        Invoke("HandleButtonClick", 0.1f);
    }
        
    private void MenuButtonStartTutorial(TutorialType tutorialType)
    {
        SoundManager.Instance.Play(UISound.UISelect);
        AppManager.Instance.LoadTutorial(tutorialType);
    }
}
