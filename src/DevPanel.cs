/*
 * Debug panel that reacts to clicks on named colliders seen through the GUI camera and edits the
 * player's profile and stats directly. Start caches the camera, the current level and the FPS
 * display. Update raycasts each click and acts on the collider's name. Level changes are staged in
 * _debugSetLevel and reach the profile only through the apply button. The exit button notifies the
 * menu given to SetPreviousMenu, if any, and then destroys the panel.
 */
using UnityEngine;

public class DevPanel : MonoBehaviour
{
    public exSpriteFont value_skiplvl;

    private Camera orthoCam;
    /// <summary>
    /// Level staged by the plus and minus buttons, kept between 1 and XPData.GetMaxLevel(). The
    /// profile stays unchanged until apply is pressed.
    /// </summary>
    private int _debugSetLevel;
    private GameObject previousMenuObject;
    private HUDFPS hudFPS;

    /// <summary>
    /// This must be called before exit is pressed for the previous menu to be notified; without it,
    /// exit only destroys the panel.
    /// </summary>
    public void SetPreviousMenu (GameObject targetObject)
    {
        previousMenuObject = targetObject;
    }


    //  Initialization
    void Start ()
    {
        orthoCam = GameObject.Find("GUI Camera").GetComponent<Camera>();
        _debugSetLevel = Profile.Instance.GetLevel();
        value_skiplvl.text = _debugSetLevel.ToString();

        // Finds the FPS display by scene object name; the FPS button calls into it.
        hudFPS = GameObject.Find("OnScreenError").GetComponent<HUDFPS>();
    }


    // We will only be taking inputs from users while we're inside this menu.
    void Update ()
    {
        // Buttons act once per press, not while held.
        if (Input.GetMouseButtonDown(0)) // GetButtonDown
        {
            Ray ray = orthoCam.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            // Rays reach 100 units, so colliders farther from the GUI camera are not hit.
            if (Physics.Raycast(ray, out hit, 100))
            {
                // Movement
                switch (hit.collider.name)
                {
                    case "btn_dev_up": // MOVE UP - Shop - Down
                        // One press moves the panel by 7 units per second times a single frame's
                        // delta time, about 0.117 units at 60 frames per second, so the step
                        // depends on frame rate. The up button moves the panel down, and the down
                        // button moves it up.
                        transform.Translate(Vector3.down* Time.deltaTime * 7.0f);
                        break;

                    case "btn_dev_down": // MOVE DOWN - Shop - Up
                        transform.Translate(Vector3.up* Time.deltaTime *7.0f);
                        break;


                    // Actions

                    case "btn_dev_playerprefs": // RESET PlayerPrefs
                        SoundManager.Instance.Play(VOSound.VOPostImpactGrumble01);
                        Profile.Instance.ResetPlayerProfile();
                        break;

                    case "btn_dev_maxstats_on": // TOGGLE MAX PLAYER STATS - ON
                        SoundManager.Instance.Play(UISound.UIMenuSkillUpgradeLvl10);

                        PlayerStats.Instance.SetStat(Stat.StatGrind,   10);
                        PlayerStats.Instance.SetStat(Stat.StatManual,  10);
                        PlayerStats.Instance.SetStat(Stat.StatOllie,   10);
                        PlayerStats.Instance.SetStat(Stat.StatSpeed,   10);
                        PlayerStats.Instance.SetStat(Stat.StatSpin,    10);
                        PlayerStats.Instance.SetStat(Stat.StatTrick,   10);
                        break;

                    case "btn_dev_maxstats_off": // TOGGLE MAX PLAYER STATS - OFF
                        SoundManager.Instance.Play(UISound.UIStoreCans);

                        PlayerStats.Instance.SetStat(Stat.StatGrind,   0);
                        PlayerStats.Instance.SetStat(Stat.StatManual,  0);
                        PlayerStats.Instance.SetStat(Stat.StatOllie,   0);
                        PlayerStats.Instance.SetStat(Stat.StatSpeed,   0);
                        PlayerStats.Instance.SetStat(Stat.StatSpin,    0);
                        PlayerStats.Instance.SetStat(Stat.StatTrick,   0);
                        break;

                    case "btn_dev_exit": // EXIT
                        SoundManager.Instance.Play(UISound.UISelect);
                        if (previousMenuObject != null)
                        {
                            // DontRequireReceiver lets the broadcast pass silently when nothing
                            // under the previous menu handles SubMenuHasBeenClosed.
                            previousMenuObject.BroadcastMessage("SubMenuHasBeenClosed", SendMessageOptions.DontRequireReceiver);
                        }
                        Destroy(gameObject);
                        break;

                    case "btn_dev_skiplvl_apply": // SKIP LEVEL APPLY - Apply the current level. 
                        Profile.Instance.SetLevel(_debugSetLevel);
                        SoundManager.Instance.Play(UISound.UIPauseMenuWhooshIn);
                        break;

                    case "btn_dev_skiplvl_plus": // SKIP LEVEL PLUS - Increment level to be set
                        SoundManager.Instance.Play(UISound.UISelect);

                        _debugSetLevel ++;
                        // Plus stops at the maximum level, and minus below stops at 1.
                        if (_debugSetLevel > XPData.GetMaxLevel())
                        {
                            _debugSetLevel = XPData.GetMaxLevel();
                        }
                        value_skiplvl.text = _debugSetLevel.ToString();
                        break;

                    case "btn_dev_skiplvl_minus": // SKIP LEVEL MINUS - Decrement level to be set
                        SoundManager.Instance.Play(UISound.UISelect);
                        
                        _debugSetLevel --;

                        if (_debugSetLevel < 1)
                        {
                            _debugSetLevel = 1;
                        }

                        value_skiplvl.text = _debugSetLevel.ToString();
                        break;

                        case "btn_dev_sodas_add": // SODAS ADD
                            Profile.Instance.AddSodas(10,false);
                            break;

                        case "btn_dev_sodas_sub": // SODAS SUB
                            // Removes 10 drinks but never goes below zero, e.g. 4 drinks become 0.
                            int newsodas = Profile.Instance.GetSodas() - 10;
                            if (newsodas < 0)
                            {
                                newsodas = 0;
                            }
                            Profile.Instance.SetSodas(newsodas);
                            break;

                        case "btn_dev_fps": // FPS
                            SoundManager.Instance.Play(UISound.UISelect);
                            hudFPS.ShowFps();
                            break;

                        case "btn_dev_coins_add": // COINS ADD
                            SoundManager.Instance.Play(UISound.UIStoreCoins01);
                            Profile.Instance.AddCoins(1000,false);
                            break;

                        case "btn_dev_coins_sub": // COINS SUB
                            // Removes 1000 coins, or the whole balance when it is 1000 or less, so
                            // the amount passed never exceeds the balance.
                            if (Profile.Instance.GetCoins() > 1000)
                            {
                                Profile.Instance.UseCoins(1000);
                            }
                            else
                            {
                                Profile.Instance.UseCoins(Profile.Instance.GetCoins());
                            }
                            break;
                }
            }
        }
    }
}
