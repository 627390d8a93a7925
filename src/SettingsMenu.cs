/*
 * Shows a settings panel of on/off buttons for sound effects, music, ambience, battery saving and
 * Everyplay recording, plus About and Exit. Each ToggleButton pairs a sprite with a label, and
 * setting its toggle rewrites the label as On or Off. Start reads the stored values into the
 * toggles and colours each button with the green or red atlas sprite. A tap is acted on 0.1
 * seconds later: the matching button flips its toggle, stores the new value and swaps its sprite.
 * Exit or Escape tells the menu given through SetPreviousMenu that the submenu closed, then
 * destroys this object.
 */
using UnityEngine;

[System.Serializable]
public class ToggleButton
{
    public exSprite texture;
    public exSpriteFont msg;
    private bool _toggle;

    /// <summary>
    /// The clickable object is the sprite's GameObject, which HandleButtonClick compares with the
    /// tapped object.
    /// </summary>
    public GameObject button
    {
        get { return texture.gameObject; }
    }

    public bool toggle
    {
        get { return _toggle; }
        set
        {
            // Setting toggle always rewrites the label, so text from SetText is replaced on the
            // next toggle change.
            _toggle = value;
            msg.text = value ? "On" : "Off";
        }
    }

    public void SetText(string text)
    {
        msg.text = text;
    }
}

public class SettingsMenu : Menu
{
    public exAtlas guiAtlas;

    public ToggleButton btnSound;
    public ToggleButton btnMusic;
    public ToggleButton btnAmbience;
    public ToggleButton btnEveryplay;
    public ToggleButton btnBattery;

    public GameObject btnAbout;
    public GameObject btnSettingsExit;

    public EveryplayCommentaryMenu everyplayCommentaryMenu;
    public GameObject btn_everyplay_off;
    public GameObject btn_everyplay_mic;
    public GameObject btn_everyplay_cam;
    public GameObject lbl_everyplay;

    public GameObject txt_main_menu_adjust;

    private int onTexture;
    private int offTexture;
    private GameObject previousMenuObject;

    /// <summary>
    /// INIT
    /// </summary>
    void Start()
    {
        // Sprite indices are looked up by name once and reused for every button's on and off look.
        onTexture = guiAtlas.GetIndexByName("ui_btn_170x50_green");
        offTexture = guiAtlas.GetIndexByName("ui_btn_170x50_red");

        btnSound.toggle = Profile.Instance.AreSoundEffectsEnabled();
        // Each sprite is chosen from the toggle just assigned, so its colour and On/Off label
        // agree.
        btnSound.texture.SetSprite(guiAtlas, btnSound.toggle ? onTexture : offTexture, false);

        btnMusic.toggle = Profile.Instance.IsMusicEnabled();
        btnMusic.texture.SetSprite(guiAtlas, btnMusic.toggle ? onTexture : offTexture, false);

        btnAmbience.toggle = Profile.Instance.IsAmbienceEnabled();
        btnAmbience.texture.SetSprite(guiAtlas, btnAmbience.toggle ? onTexture : offTexture, false);

        // Battery saving is read straight from SaveData under its string key, while the audio
        // settings come from Profile.
        btnBattery.toggle = SaveData.GetBool("SaveBattery");
        btnBattery.texture.SetSprite(guiAtlas, btnBattery.toggle ? onTexture : offTexture, false);


        // The Everyplay toggle stays visible when the player has disabled Everyplay, not only when
        // it is available.
        if (EveryplayManager.Instance.IsEveryplayAvailable() || EveryplayManager.Instance.HasPlayerDisabledEveryplay())
        {
            btnEveryplay.toggle = SaveData.GetBool(SaveDataKey.EveryplayEnabled.ToString());
            btnEveryplay.texture.SetSprite(guiAtlas, btnEveryplay.toggle ? onTexture : offTexture, false);

            // Opened from the main menu, the adjust text is hidden and the commentary options
            // stay; opened from any other state, the commentary menu is hidden instead.
            if (MenuManager.Instance.GetMenuState() == MenuState.MainMenu)
            {
                txt_main_menu_adjust.SetActive(false);
            }
            else
            {
                everyplayCommentaryMenu.gameObject.SetActive(false);
            }
        }
        else
        {
            btnEveryplay.button.SetActive(false);
            lbl_everyplay.SetActive(false);
            everyplayCommentaryMenu.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// UPDATE
    /// </summary>
    void Update()
    {
        ProcessInput();
    }

    // ################## GESTURES ################## //
    #region gestures
    void OnEnable()
    {
        FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
    }

    void OnDisable()
    {
        FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
    }

    private void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos)
    {
        // The tap is handled 0.1 seconds later in HandleButtonClick, using whatever was selected
        // last; a second tap inside that time cancels the first.
        fingerSelection = PickObject(fingerPos);
        CancelInvoke("HandleButtonClick");
        Invoke("HandleButtonClick", 0.1f);
    }
    #endregion
    // ################## GESTURES ################## //

    private void HandleButtonClick()
    {
        // The button checks are separate ifs rather than an else chain; About and Exit return
        // early, so the commentary checks after them are skipped.
        if (fingerSelection == btnSound.button)
        {
            // toggle the song and set the texture and text
            btnSound.toggle = !btnSound.toggle;
            Profile.Instance.SetSoundEffectsEnabled(btnSound.toggle);
            SoundManager.Instance.Play(UISound.UISelect);
            btnSound.texture.SetSprite(guiAtlas, btnSound.toggle ? onTexture : offTexture, false);
        }

        if (fingerSelection == btnMusic.button)
        {
            // toggle the song and set the texture and text
            btnMusic.toggle = !btnMusic.toggle;
            SoundManager.Instance.Play(UISound.UISelect);
            MusicManager.Instance.SetMusicEnabled(btnMusic.toggle);
            btnMusic.texture.SetSprite(guiAtlas, btnMusic.toggle ? onTexture : offTexture, false);
        }

        if (fingerSelection == btnAmbience.button)
        {
            // toggle the song and set the texture and text
            btnAmbience.toggle = !btnAmbience.toggle;
            SoundManager.Instance.Play(UISound.UISelect);
            MusicManager.Instance.SetAmbienceEnabled(btnAmbience.toggle);
            btnAmbience.texture.SetSprite(guiAtlas, btnAmbience.toggle ? onTexture : offTexture, false);
        }

        if (fingerSelection == btnBattery.button)
        {
            btnBattery.toggle = !btnBattery.toggle;
            SoundManager.Instance.Play(UISound.UISelect);
            btnBattery.texture.SetSprite(guiAtlas, btnBattery.toggle ? onTexture : offTexture, false);
            // The stored battery flag is flipped from SaveData itself rather than copied from
            // btnBattery.toggle, and it sets the frame rate: saving on gives 30 frames per second,
            // off gives 60.
            bool toggleValue = !SaveData.GetBool("SaveBattery");
            SaveData.SetBool("SaveBattery", toggleValue);
            if (toggleValue)
            {
                Application.targetFrameRate = 30;   
            }
            else
            {
                Application.targetFrameRate = 60;
            }
        }

        if (fingerSelection == btnEveryplay.button)
        {
            btnEveryplay.toggle = !btnEveryplay.toggle;
            SoundManager.Instance.Play(UISound.UISelect);
            SaveData.SetBool(SaveDataKey.EveryplayEnabled.ToString(), btnEveryplay.toggle);
            // Changing the Everyplay setting in either direction stops any recording in progress.
            if (Everyplay.IsRecording())
            {
                EveryplayManager.Instance.StopRecording();
            }
            btnEveryplay.texture.SetSprite(guiAtlas, btnEveryplay.toggle ? onTexture : offTexture, false);
            everyplayCommentaryMenu.SetActiveState();
        }

        if (fingerSelection == btnAbout)
        {
            SoundManager.Instance.Play(UISound.UISelect);
            MenuManager.Instance.ChangeState(MenuState.CreditsMenu);
            return;
        } 
        else
            if (fingerSelection == btnSettingsExit)
            {
                SoundManager.Instance.Play(UISound.UISelect);
                // Without a previous menu set, closing only destroys this object;
                // DontRequireReceiver keeps the broadcast from logging an error when no component
                // has SubMenuHasBeenClosed.
                if (previousMenuObject != null)
                {
                    previousMenuObject.BroadcastMessage("SubMenuHasBeenClosed", SendMessageOptions.DontRequireReceiver);
                }
                // The panel removes itself by destroying its GameObject instead of changing
                // MenuManager state.
                Destroy(gameObject);
                return;
            } 
        
        // Commentary settings
        if (EveryplayManager.Instance.IsCommentaryAvailable())
        {
            // Commentary choices do nothing unless Everyplay reports commentary as available, and
            // only the first matching branch runs.
            if (fingerSelection == btn_everyplay_cam)
            {
                everyplayCommentaryMenu.SetEveryplayCommentarySetting(EveryplayCommentarySetting.Cam);
            }
            else
            if (fingerSelection == btn_everyplay_mic)
            {
                everyplayCommentaryMenu.SetEveryplayCommentarySetting(EveryplayCommentarySetting.Mic);
            }
            else
            if (fingerSelection == btn_everyplay_off)
            {
                everyplayCommentaryMenu.SetEveryplayCommentarySetting(EveryplayCommentarySetting.Off);
            }
        }
      
    }

    /// <summary>
    /// An opener calls this so that Exit and Escape can notify it when the panel closes.
    /// </summary>
    public void SetPreviousMenu(GameObject targetObject)
    {
        this.previousMenuObject = targetObject;
    }

    private void ProcessInput()
    {
        // backpressed button
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape follows the same close path as the Exit button, notifying the previous menu
            // before destroying this one.
            SoundManager.Instance.Play(UISound.UISelect);
            if (previousMenuObject != null)
            {
                previousMenuObject.BroadcastMessage("SubMenuHasBeenClosed", SendMessageOptions.DontRequireReceiver);
            }
            Destroy(gameObject);
        }
    }
}
