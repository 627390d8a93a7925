/*
 * Shows a menu with a back button and two pairs of buttons, icon and text, that open an offer wall
 * or a coin-reward video ad. A tap on one of these buttons bounces it and opens its target after
 * the bounce time has passed. The _buttonTapped flag ignores further taps until that delayed open
 * runs. Back is checked before that flag, so it always returns to the previous menu.
 */
using System;
using UnityEngine;

public class FreeCoinsMenu : Menu
{
    public GameObject btn_back;
    public GameObject btn_offers_icon;
    public GameObject btn_offers_text;
    public GameObject btn_video_icon;
    public GameObject btn_video_text;

    private bool _buttonTapped;

    /// <summary>
    /// Wrapped in Awake, so each button's base scale is taken from its scale at that moment.
    /// </summary>
    private BouncyButton _btnOffersIcon;
    private BouncyButton _btnOffersText;
    private BouncyButton _btnVideoIcon;
    private BouncyButton _btnVideoText;

    private void Awake()
	{
        _btnOffersIcon = new BouncyButton(btn_offers_icon);
        _btnOffersText = new BouncyButton(btn_offers_text);
        _btnVideoIcon = new BouncyButton(btn_video_icon);
        _btnVideoText = new BouncyButton(btn_video_text);
    }
	
	private void Start ()
	{
        MusicManager.Instance.OpenShopMenu();
	}

    private void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos)
    {
        GameObject hit = PickObject(fingerPos);
        if (hit != null)
        {
            // Back also sets _buttonTapped through OnButtonTap, and is tested before the guard so
            // that it works while an open is pending.
            if (hit.Equals(btn_back))
            {
                OnButtonTap();
                MenuManager.Instance.ReturnToPreviousMenu();
            }

            // Only the first tap counts until OpenOffersMenu or OpenVideoMenu clears the flag, so
            // repeated taps cannot queue several opens.
            if (_buttonTapped == true) { return; }

            if (hit.Equals(btn_offers_icon))
            {
                OnButtonTap();
                _btnOffersIcon.Bounce();
                // The delay equals the bounce time, so the menu opens after the punch animation
                // ends.
                Invoke("OpenOffersMenu", _btnOffersIcon.bounceTime);
            }
            if (hit.Equals(btn_offers_text))
            {
                OnButtonTap();
                _btnOffersText.Bounce();
                Invoke("OpenOffersMenu", _btnOffersText.bounceTime);
            }
            if (hit.Equals(btn_video_icon))
            {
                OnButtonTap();
                _btnVideoIcon.Bounce();
                Invoke("OpenVideoMenu", _btnVideoIcon.bounceTime);
            }
            if (hit.Equals(btn_video_text))
            {
                OnButtonTap();
                _btnVideoText.Bounce();
                Invoke("OpenVideoMenu", _btnVideoText.bounceTime);
            }
        }
    }

    void OnEnable()
    {
        FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
    }

    void OnDisable()
    {
        FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
    }

    void OpenOffersMenu()
    {
		Debug.Log("OpenOffersMenu");
        _buttonTapped = false;
        OfferWallManager.Instance.OpenOfferWall();
    }

    void OpenVideoMenu()
    {
		Debug.Log("OpenVideoMenu");
        _buttonTapped = false;
        // Sets the reward to 50 coins before opening the video ad submenu.
        Profile.Instance.SetVideoAdReward(50);
        Profile.Instance.SetVideoAdRewardType((int)rewardType.COINS);
        MenuManager.Instance.OpenSubMenu(MenuState.VideoAd);
    }

    private void OnButtonTap()
    {
        SoundManager.Instance.Play(UISound.UISelect);
        _buttonTapped = true;
    }

    private class BouncyButton
    {
        private GameObject _buttonObject;
        private Vector3 _baseScale;
        public float bounceTime = 0.2f;

        public BouncyButton(GameObject buttonObject)
        {
            this._buttonObject = buttonObject;
            this._baseScale = buttonObject.transform.localScale;
        }

        public void Bounce()
        {
            // Stops any running punch and restores the base scale before the next one, so quick
            // repeated bounces do not stack scale changes.
            iTween.Stop(_buttonObject);
            _buttonObject.transform.localScale = _baseScale;
            iTween.PunchScale(_buttonObject, Vector3.one*1.2f, bounceTime);
        }
    }
}
