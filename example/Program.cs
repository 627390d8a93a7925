using System;
using UnityEngine;

/// <summary>
/// Starts the game: loads the scene, runs the frame loop and puts a finger on the screen's buttons,
/// printing what the game shows. The game's own log goes to the error stream.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene.Build();
        Engine.Run(0.5f);
        Show("The game opens");

        DailyRewardManager dailyReward = Scene.Open<DailyRewardManager>();
        Scene.Tap(dailyReward.transform.Find("dayblocks/dayblock1/btn_collect1").gameObject);
        Show("Collect the day 1 reward");
        Engine.Run(2.5f);
        Show("Back to the main menu");

        // The main menu screen is not among the scripts; its Play button would start a run so.
        AppManager.Instance.GoTo(AppState.Endless);
        Engine.Run(0.5f);
        SlotMachine slots = Scene.Open<SlotMachine>();
        Show("Play: the bonus slot machine");
        Scene.Tap(slots.btnSpin);
        Engine.Run(3f);
        Show("Spin");
        Console.WriteLine("    reels: " + string.Join(" | ", Array.ConvertAll(slots.slotReels, reel => reel.label.text.Replace("\n", string.Empty))));
        Scene.Tap(slots.btnGoSkate);
        Engine.Run(0.5f);
        Show("Go skate");

        Scene.Tap(Scene.Open<GameplayMenu>().btn_pause);
        Engine.Run(0.5f);
        PauseMenu pause = Scene.Open<PauseMenu>();
        Show("Pause");
        Scene.Tap(pause.btnExitToMain.gameObject);
        Engine.Run(0.5f);
        Scene.Tap(pause.btnYesMain.gameObject);
        Engine.Run(1f);
        Show("Exit to the main menu");
    }

    static void Show(string step)
    {
        Console.WriteLine("{0,-36} screen {1,-18} coins {2,5}  sodas {3,3}  games played {4}", step, MenuManager.Instance.GetMenuState(),
            Profile.Instance.GetCoins(), Profile.Instance.GetSodas(), PlayerStats.Instance.GetUnmodifiedPlayerStat(Stat.TotalGamesPlayed));
    }
}
