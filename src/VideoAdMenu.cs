using UnityEngine;

/// <summary>
/// Sub menu that plays a rewarded video: it asks AdManager for offers when it starts and shows the
/// messages AdManager sends until the player goes back.
/// </summary>
public class VideoAdMenu : Menu
{
    public exSpriteFont message;
    public GameObject btn_back;

    void Start()
    {
        AdManager.Instance.RequestOffers(this);
    }

    void OnEnable()
    {
        FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
    }

    void OnDisable()
    {
        FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Close();
        }
    }

    private void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos)
    {
        fingerSelection = PickObject(fingerPos);
        if (fingerSelection == btn_back)
        {
            Close();
        }
    }

    private void Close()
    {
        SoundManager.Instance.Play(UISound.UISelect);
        MenuManager.Instance.CloseSubMenu();
    }

    public void ShowError(string text)
    {
        ShowMessage(text);
    }

    public void HideMessage()
    {
        message.gameObject.SetActive(false);
    }

    public void ShowNoVideo(string text)
    {
        ShowMessage(text);
    }

    public void VideoFinished()
    {
        ShowMessage("Video watched! Reward added");
    }

    private void ShowMessage(string text)
    {
        message.text = text;
        message.gameObject.SetActive(true);
    }
}
