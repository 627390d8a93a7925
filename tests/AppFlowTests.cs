/*
 * Plays one endless run end to end: entering endless counts a game and shows the slot machine, Go
 * Skate starts a session, and leaving through pause, exit and yes returns to the main menu with
 * one completed session.
 */
using UnityEngine;
using Xunit;

public class AppFlowTests : SceneTest
{
    [Fact]
    public void AnEndlessRunGoesFromTheSlotMachineToPlayAndBackToTheMainMenu()
    {
        AppManager.Instance.GoTo(AppState.Endless);
        Engine.Run(0.5f);
        Assert.Equal(MenuState.SlotsMenu, Screen);
        Assert.Equal(1, PlayerStats.Instance.GetUnmodifiedPlayerStat(Stat.TotalGamesPlayed));

        Tap(Open<SlotMachine>().btnGoSkate);
        Assert.Equal(MenuState.Playing, Screen);
        Assert.True(SessionManager.Instance.IsActive());

        Tap(Open<GameplayMenu>().btn_pause);
        Tap(Open<PauseMenu>().btnExitToMain.gameObject);
        Engine.Run(1f);
        Tap(Open<PauseMenu>().btnYesMain.gameObject);
        Assert.Equal(MenuState.MainMenu, Screen);
        Assert.Equal(1, Profile.Instance.GetSessionsCompletedCount());
    }
}
