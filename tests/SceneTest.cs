using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a freshly loaded scene, as the game starts (the daily reward screen is
/// open), and fails if any script message threw.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected SceneTest()
    {
        Engine.Reset();
        GameController.gameState = GameController.State.Init;
        Everyplay.StopRecording();
        Everyplay.faceCamPermissionGranted = false;
        Everyplay.grantFaceCamPermission = true;
        Scene.Build();
        Engine.Step();
    }

    public void Dispose()
    {
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// A tap, then long enough for the screens' delayed button handling.
    /// </summary>
    protected static void Tap(GameObject target)
    {
        Scene.Tap(target);
        Engine.Run(0.2f);
    }

    /// <summary>
    /// An endless run, started from the slot machine's Go Skate once it has popped in.
    /// </summary>
    protected static void StartRun()
    {
        AppManager.Instance.GoTo(AppState.Endless);
        Engine.Run(0.5f);
        Tap(Open<SlotMachine>().btnGoSkate);
    }

    protected static T Open<T>() where T : Component
    {
        return Scene.Open<T>();
    }

    protected static MenuState Screen
    {
        get { return MenuManager.Instance.GetMenuState(); }
    }
}
