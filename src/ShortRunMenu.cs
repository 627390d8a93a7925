/*
 * Lets the player pick a short run in two steps: one of three cities, then one of three spots in
 * that city. The pick becomes run ID city times three plus spot, and the game then switches to the
 * ShortRun state. The two lists are separate panels swapped by moving them between an on-screen
 * and an off-screen marker. isSpotsMenuOpen records which one is showing, so Back steps from spots
 * to cities and then to the main menu. Taps are handled 0.1 seconds late, the last tap replacing
 * any pending one, and are ignored while isSubMenuOpen is set.
 */
using UnityEngine;

public class ShortRunMenu : Menu
{
    public GameObject citiesSubMenu;
    public GameObject btnCity0;
    public GameObject btnCity1;
    public GameObject btnCity2;

    public GameObject spotsSubMenu;
    public GameObject btnSpot0;
    public GameObject btnSpot1;
    public GameObject btnSpot2;

    public GameObject onScreenLocation;
    public GameObject offScreenLocation;

    public GameObject btnShop;
    public GameObject btnBack;
    public GameObject btnFree;

    /// <summary>
    /// citySelection is only set to 0, 1 or 2, so citySelection * 3 indexes the first of that
    /// city's three runs.
    /// </summary>
    private int citySelection;
    private bool isSpotsMenuOpen;
    private bool isSubMenuOpen;

    void Awake()
    {
        // Set text free coins
        btnFree.transform.Find("kred").gameObject.SetActive(false);
        btnFree.transform.Find("coin").gameObject.SetActive(true);
        btnFree.transform.Find("text").GetComponent<exSpriteFont>().text = "Free Coins";

        // The spot buttons are filled for city 0 at wake, before any city is picked; the menu then
        // shows the cities to pick from.
        OpenSpotsMenu();
        CloseSpotsMenu();
    }

	void Start ()
    {
    }
	
	void Update () 
    {

    }

    private void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos)
    {
        fingerSelection = PickObject(fingerPos);
        CancelInvoke("HandleButtonClick");
        Invoke("HandleButtonClick", 0.1f);
    }

    private void HandleButtonClick()
    {
        // If submenu is open dont accept any clicks here
        if (isSubMenuOpen)
            return;

        if (fingerSelection == btnShop)
        {
            SoundManager.Instance.Play(UISound.UISelect);
            MenuManager.Instance.ChangeState(MenuState.ShopSubMenu);
            return;
        }

        // City buttons only record the city and refill the spot buttons; no run starts until a
        // spot is picked.
        if (fingerSelection == btnCity0)
        {
            citySelection = 0;
            OpenSpotsMenu();
        }

        if (fingerSelection == btnCity1)
        {
            citySelection = 1;
            OpenSpotsMenu();
        }

        if (fingerSelection == btnCity2)
        {
            citySelection = 2;
            OpenSpotsMenu();
        }

        // Spot buttons use the city picked last, which is 0 until a city button is tapped.
        if (fingerSelection == btnSpot0)
        {
            ShortRunManager.Instance.currentShortRunID = (citySelection * 3);
            StartGame();
        }

        if (fingerSelection == btnSpot1)
        {
            // For example city 2, spot 1 gives run ID 2 * 3 + 1 = 7, which is also the
            // shortRunList entry whose icon and title this button shows.
            ShortRunManager.Instance.currentShortRunID = (citySelection * 3) + 1;
            StartGame();
        }

        if (fingerSelection == btnSpot2)
        {
            ShortRunManager.Instance.currentShortRunID = (citySelection * 3) + 2;
            StartGame();
        }

        if (fingerSelection == btnFree)
        {
            SoundManager.Instance.Play(UISound.UISelect);
            MenuManager.Instance.ChangeState(MenuState.FreeCoinsMenu);
        }

        // Back first returns from spots to cities, and only from the city list leaves for the main
        // menu, where CloseShortRunMenu plays the select sound itself.
        if (fingerSelection == btnBack)
        {
            if (isSpotsMenuOpen)
            {
                SoundManager.Instance.Play(UISound.UISelect);
                CloseSpotsMenu();
            }
            else
            {
                CloseShortRunMenu();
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

    void StartGame()
    {
        SoundManager.Instance.Play(UISound.UISelect);
        AppManager.Instance.GoTo(AppState.ShortRun);
    }

    /// <summary>
    /// GetComponentInChildren&lt;Transform&gt;() returns this object's own Transform first, and
    /// iterating a Transform visits its direct children, so every direct child is shown or hidden.
    /// </summary>
    void SetMenuButtonsVisible(bool isVisible)
    {
        //iterate over the transforms
        foreach (Transform child in gameObject.GetComponentInChildren<Transform>())  
        {
            child.gameObject.SetActive(isVisible);
        }
    }

    /// <summary>
    /// Public so it can be reached by name, as through BroadcastMessage from SettingsMenu; it shows
    /// the buttons again, accepts taps again and fades the camera overlay to clear over 0.25
    /// seconds.
    /// </summary>
    public void SubMenuHasBeenClosed()
    {
        SetMenuButtonsVisible(true);
        isSubMenuOpen = false;
        iTween.CameraFadeTo(0f, 0.25f);
    }

    private void CloseShortRunMenu()
    {
        SoundManager.Instance.Play(UISound.UISelect);
        MenuManager.Instance.ChangeState(MenuState.MainMenu);
    }

    private void OpenSpotsMenu()
    {
        // Each spot button needs children named icon and title; Find returns null for a missing
        // one and the next line then throws.
        Transform iconTransform = btnSpot0.transform.FindChild("icon");
        exSprite icon = iconTransform.GetComponent<exSprite>();
        // For city 1 the three buttons read entries 3, 4 and 5, so shortRunList needs at least
        // nine entries before city 2 can be opened.
        icon.renderer.material = ShortRunManager.Instance.shortRunList[(citySelection * 3)].GetComponent<ShortRun>().menuButtonMaterial;
        Transform titleTransform = btnSpot0.transform.FindChild("title");
        exSpriteFont title = titleTransform.GetComponent<exSpriteFont>();
        title.text = ShortRunManager.Instance.shortRunList[(citySelection * 3)].GetComponent<ShortRun>().menuButtonTitle;

        iconTransform = btnSpot1.transform.FindChild("icon");
        icon = iconTransform.GetComponent<exSprite>();
        icon.renderer.material = ShortRunManager.Instance.shortRunList[(citySelection * 3)+1].GetComponent<ShortRun>().menuButtonMaterial;
        titleTransform = btnSpot1.transform.FindChild("title");
        title = titleTransform.GetComponent<exSpriteFont>();
        title.text = ShortRunManager.Instance.shortRunList[(citySelection * 3)+1].GetComponent<ShortRun>().menuButtonTitle;

        iconTransform = btnSpot2.transform.FindChild("icon");
        icon = iconTransform.GetComponent<exSprite>();
        icon.renderer.material = ShortRunManager.Instance.shortRunList[(citySelection * 3)+2].GetComponent<ShortRun>().menuButtonMaterial;
        titleTransform = btnSpot2.transform.FindChild("title");
        title = titleTransform.GetComponent<exSpriteFont>();
        title.text = ShortRunManager.Instance.shortRunList[(citySelection * 3)+2].GetComponent<ShortRun>().menuButtonTitle;

        // The panels are swapped by position only, and both stay active.
        citiesSubMenu.transform.position = offScreenLocation.transform.position;
        spotsSubMenu.transform.position = onScreenLocation.transform.position;

        isSpotsMenuOpen = true;
    }

    private void CloseSpotsMenu()
    {
        spotsSubMenu.transform.position = offScreenLocation.transform.position;
        citiesSubMenu.transform.position = onScreenLocation.transform.position;

        isSpotsMenuOpen = false;
    }
}
