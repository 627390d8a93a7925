using System;
using UnityEngine;

/// <summary>
/// Opens one screen per MenuState from the prefabs the scene gives; a state without a prefab shows
/// no screen. A sub menu opens on top of the screen and is handed the screen below it.
/// </summary>
public class MenuManager : MonoBehaviour
{
    [Serializable]
    public class MenuPrefab
    {
        public MenuState state;
        public GameObject prefab;
    }

    public static MenuManager Instance;

    public MenuPrefab[] menuPrefabs = new MenuPrefab[0];

    private MenuState menuState = MenuState.None;
    private MenuState previousMenuState = MenuState.None;
    private GameObject currentMenu;
    private GameObject subMenu;
    private bool startNewSessionOnMainMenuLoad;

    void Awake()
    {
        Instance = this;
    }

    public void ChangeState(MenuState state)
    {
        Debug.Log("MenuManager: " + menuState + " -> " + state);
        previousMenuState = menuState;
        if (subMenu)
        {
            Destroy(subMenu);
        }
        if (currentMenu)
        {
            Destroy(currentMenu);
        }
        if (previousMenuState == MenuState.PauseSubMenu && (state == MenuState.Playing || state == MenuState.PracticeMenu))
        {
            TimeManager.Instance.SetPaused(false);
        }

        currentMenu = Open(state);
        if (currentMenu && state == MenuState.ShopMenu)
        {
            currentMenu.GetComponent<ShopMenu>().OpenShopMenu();
        }
        // Set after the shop has opened, which reads the screen it was opened from.
        menuState = state;
        if (currentMenu && state == MenuState.StatsMenu)
        {
            currentMenu.GetComponent<StatsMenu>().OpenStatsMenu(true);
        }

        if (state == MenuState.MainMenu && startNewSessionOnMainMenuLoad)
        {
            startNewSessionOnMainMenuLoad = false;
            AppManager.Instance.GoTo(AppState.Endless);
        }
    }

    private GameObject Open(MenuState state)
    {
        foreach (MenuPrefab menu in menuPrefabs)
        {
            if (menu.state == state && menu.prefab != null)
            {
                return (GameObject)Instantiate(menu.prefab);
            }
        }
        return null;
    }

    /// <summary>
    /// Opens a menu on top of the current one without changing the state, and hands it the menu
    /// below through SetPreviousMenu.
    /// </summary>
    public void OpenSubMenu(MenuState state)
    {
        if (subMenu)
        {
            Destroy(subMenu);
        }
        subMenu = Open(state);
        if (subMenu)
        {
            subMenu.SendMessage("SetPreviousMenu", currentMenu, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void CloseSubMenu()
    {
        if (subMenu)
        {
            Destroy(subMenu);
        }
        subMenu = null;
        if (currentMenu)
        {
            currentMenu.BroadcastMessage("SubMenuHasBeenClosed", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// The tip opens as a popup titled with the tip's name.
    /// </summary>
    public void OpenTipMenu(TipType tipType)
    {
        OpenSubMenu(MenuState.TipMenu);
        if (subMenu)
        {
            subMenu.GetComponent<Menu>().SetPopupTitle(tipType.ToString());
        }
    }

    public MenuState GetMenuState()
    {
        return menuState;
    }

    public MenuState GetPreviousMenu()
    {
        return previousMenuState;
    }

    public void ReturnToPreviousMenu()
    {
        ChangeState(previousMenuState);
    }

    /// <summary>
    /// Credits open from the settings; they return to the pause menu during a run and to the main
    /// menu otherwise.
    /// </summary>
    public void ReturnToPauseMenuFromCredits()
    {
        ChangeState(AppManager.Instance.IsSessionActive() ? MenuState.PauseSubMenu : MenuState.MainMenu);
    }

    /// <summary>
    /// The next time the main menu opens, a new endless run starts from it.
    /// </summary>
    public void StartNewSessionOnMainMenuLoad()
    {
        startNewSessionOnMainMenuLoad = true;
    }
}
