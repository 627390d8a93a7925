using System;
using UnityEngine;

// Daily reward logic
public class DailyRewardManager : Menu
{
    private Camera menuCamera;
    private DailyRewardData[] dailyRewards;
    private int nextRewardIndex;
    private bool rewardHasBeenSelected;

    /// <summary>
    /// There are five days. Days 1 to 4 pay 50, 100, 150 and 200 coins, and day 5 pays one drink.
    /// </summary>
    void Awake ()
    {
        // Initialize daily reward values.
        dailyRewards = new DailyRewardData[5];
        dailyRewards[0] = new DailyRewardData(50, 0);
        dailyRewards[1] = new DailyRewardData(100, 0);
        dailyRewards[2] = new DailyRewardData(150, 0);
        dailyRewards[3] = new DailyRewardData(200, 0);
        dailyRewards[4] = new DailyRewardData(0, 1);

    }

    void Start ()
    {
        MusicManager.Instance.PlaySong(SongName.ShopLoop, 0.0f); // Add shop music.
        
        // Getting the menu camera to later use it for inputs.
        menuCamera = GameObject.Find("GUI Camera").GetComponent<Camera>();

        // The value is whole days, truncated. 1.9 days counts as 1, so the streak survives; 2.0
        // days counts as 2 and resets it.
        int timeSinceLastReward = GetTimeSinceLastReward();

        // When the streak is broken, the index goes back to day 1 before UpdateRewardButtons reads
        // it.
        if (timeSinceLastReward > 1) // Player has not collected a reward in two days or more.
        {
            Profile.Instance.SetNextDailyRewardIndex(0);
            transform.Find("lbl_heyskater").gameObject.SetActive(false);
            transform.Find("lbl_playeveryday").gameObject.SetActive(false);
        }
        else if (timeSinceLastReward == 1 || (Profile.Instance.GetNextDailyRewardIndex() == 0 && timeSinceLastReward != 0)) // Player has not collected a reward for one day
        {
            transform.Find("lbl_heyskater").gameObject.SetActive(false);
            transform.Find("lbl_playeveryday").gameObject.SetActive(false);
        }
        else
        {
            // If player has already collected a reward the same day, go back to main menu
            Invoke("GoToMainMenu", 5.0f);
        }

        UpdateRewardButtons();
    }
    
    /// <summary>
    /// Builds the day blocks from the saved index. Blocks before nextRewardIndex keep their
    /// checkbox, and only the block at the index can become collectable.
    /// </summary>
    void UpdateRewardButtons ()
    {
        int timeSinceLastReward = GetTimeSinceLastReward();
        nextRewardIndex = Profile.Instance.GetNextDailyRewardIndex();

        for (int i = 0; i < dailyRewards.Length; i++)
        {
            Transform block = transform.Find("dayblocks/dayblock" + (i + 1));

            // Set result
            if (dailyRewards[i].Coins > 0) // Display coins reward
            {
                block.Find("amount").GetComponent<exSpriteFont>().text = dailyRewards[i].Coins + " Coins";
            }
            else // If coins are not displayed then display drinks
            {
                block.Find("amount").GetComponent<exSpriteFont>().text = dailyRewards[i].Sodas + " Drink";
            }

            // Hide checkboxes of rewards not collected yet
            // If current block index is not lower than the next index, it has not been collected.
            block.Find("checkbox").gameObject.SetActive(i < nextRewardIndex);


            GameObject collectBtn = block.Find("btn_collect" + (i + 1)).gameObject;

            bool enableCollect = false; // auxiliary var to define if the Next Reward belongs to the actual day

            // Day 1 is collectable when it is next, unless a reward was collected today (day 5
            // wraps the index back to day 1).
            if (i == 0 && nextRewardIndex == 0 && timeSinceLastReward != 0) // Next Reward index is 0
            {
                enableCollect = true;
            }
            else if (nextRewardIndex == i)
            {
                // A later day is collectable only when exactly one whole day has passed; at zero
                // days it shows "Tomorrow" instead.
                if (timeSinceLastReward == 1)
                {
                    enableCollect = true;
                }
                else if (timeSinceLastReward == 0)
                {
                    collectBtn.SetActive(false);
                    block.Find("day").GetComponent<exSpriteFont>().text = "Tomorrow";
                }
            }
            else
            {
                // For the items that are not collectable this time, just don't activate anything.
                collectBtn.SetActive(false);
            }

            if (enableCollect)
            {
                iTween.PunchScale(collectBtn, iTween.Hash("amount", Vector3.one * 1.5f, "time", 1, "looptype", iTween.LoopType.loop));
                collectBtn.SetActive(true);
                block.Find("day").GetComponent<exSpriteFont>().text = "Today";
                block.Find("collect_null").gameObject.SetActive(false);
            }
        }
    }


    void Update ()
    {
        if (Input.GetButtonDown("Fire1")) // GetButtonDown
        {
            Ray ray = menuCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 1000))
            {
                string colliderName = hit.collider.gameObject.name;

                // The last character of the collider name is stripped, so this matches
                // btn_collect1 through btn_collect5 and reads the day from nextRewardIndex, not
                // from the name.
                if (colliderName.Substring(0,colliderName.Length-1).Equals("btn_collect"))
                {
                    CollectDailyReward();
                }
            }
        }
        ProcessInput();
    }

    public void ProcessInput ()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    void CollectDailyReward ()
    {
        Transform block = transform.Find("dayblocks/dayblock" + (nextRewardIndex + 1));

        block.Find("CFXM3_Hit_Misc_C_coin").GetComponent<ParticleSystem>().Play();
        block.Find("btn_collect" + (nextRewardIndex + 1)).gameObject.SetActive(false);
        transform.Find("lbl_heyskater").gameObject.SetActive(true);
        transform.Find("lbl_playeveryday").gameObject.SetActive(true);

        // Add and save reward
        if (dailyRewards[nextRewardIndex].Coins > 0) // Coin reward
        {
            SoundManager.Instance.Play(UISound.UIStoreCoins01);
            Profile.Instance.AddCoins(dailyRewards[nextRewardIndex].Coins, true);
        }
        else // Soda reward
        {
            SoundManager.Instance.Play(UISound.UIStoreCans);
            Profile.Instance.AddSodas(dailyRewards[nextRewardIndex].Sodas, true);
            
            // Track drink reward amount for achievement
            int collectedSodaRewardCount = SaveData.GetInt("collectedSodaRewardCount");
            
            collectedSodaRewardCount++;
            
            AchievementManager.Instance.CheckAchievement(AchievementName.Skateboarding_Is_Fun, collectedSodaRewardCount);
            SaveData.SetInt("collectedSodaRewardCount", collectedSodaRewardCount);
        }

        // Update next daily reward index
        nextRewardIndex++;

        // If daily reward index goes above 4, which is the Extra Trick card, restart to index 0
        if (nextRewardIndex >= dailyRewards.Length)
        {
            nextRewardIndex = 0;
        }

        Profile.Instance.SetNextDailyRewardIndex(nextRewardIndex);
        // The time is saved as DateTime.Now, local time, and GetTimeSinceLastReward later measures
        // against it.
        Profile.Instance.SetLastDailyRewardDateTime(System.DateTime.Now);

        UpdateRewardButtons();

        // Reward has been collected, go back to main menu
        Invoke("GoToMainMenu", 2.0f);
    }

    void GoToMainMenu ()
    {
        AppManager.Instance.GoTo(AppState.MainMenu);
    }

    /// <summary>
    /// Truncates to whole days, so anything under 24 hours gives 0.
    /// </summary>
    int GetTimeSinceLastReward ()
    {
        return (int) Profile.Instance.GetTimeSpanSinceLastDailyReward().TotalDays;
    }
}
