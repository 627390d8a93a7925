/*
 * Tests for small visual scripts. Each test builds bare game objects in code, advances simulated
 * time through Engine.Run or Engine.Step, and checks positions, rotations, scale, activity or
 * destruction against values worked out from the screen and camera setup. Make names every object
 * after its component type so that Z can find it again with GameObject.Find.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The small world scripts; each test builds the objects a scene file would hold.
/// </summary>
public class VisualTests : SceneTest
{
    [Fact]
    public void BobAndSpinScriptsMoveTheirObjectFrameByFrame()
    {
        Transform airplane = Make<AirplaneBob>().transform;
        Transform cloud = Make<CloudBob>().transform;
        Transform bobCam = Make<BobCam>().transform;
        Make<MC_AutoRotate>().rotation = new Vector3(0, 0, 90);
        Make<CFX_AutoRotate>().rotation = new Vector3(0, 0, 90);
        Make<PauseDotSpin>().RotationSpeed = 90;
        Make<PauseSwirlySpin>().RotationSpeed = -90;
        Engine.Run(0.5f);

        // Both bob scripts should give y = 0.5·sin(2t) from game time, while BobCam's x follows
        // sin of real time since startup.
        Assert.Equal(0.5f * Mathf.Sin(2 * Time.time), airplane.position.y, 4);
        Assert.Equal(0.5f * Mathf.Sin(2 * Time.time), cloud.position.y, 4);
        Assert.Equal(Mathf.Sin(Time.realtimeSinceStartup), bobCam.position.x, 4);
        // At 90 degrees per second for 0.5 s the auto-rotators reach 45.
        Assert.Equal(45f, Z<MC_AutoRotate>(), 1);
        Assert.Equal(45f, Z<CFX_AutoRotate>(), 1);
        // PauseDotSpin at +90 is expected at 315, which is −45 wrapped into 0–360, so it turns
        // against the sign of its speed. PauseSwirlySpin at −90 lands on +45.
        Assert.Equal(315f, Z<PauseDotSpin>(), 1);
        Assert.Equal(45f, Z<PauseSwirlySpin>(), 1);
    }

    [Fact]
    public void ParticleHelpersRestartEmissionAFrameLaterAndRemoveTheirObjectOnceTheSystemDies()
    {
        ParticleSystem restarted = Make<ParticleSystem>();
        restarted.gameObject.AddComponent<CFX_ShurikenThreadFix>();
        // Emission is expected off when the fix is added, then on and playing after a single step.
        Assert.False(restarted.enableEmission);
        Engine.Step();
        Assert.True(restarted.enableEmission);
        Assert.True(restarted.isPlaying);

        GameObject destroyed = Burst(false);
        GameObject deactivated = Burst(true);
        // At 0.6 s the one-second bursts are still running. By 1.6 s they have finished.
        Engine.Run(0.6f);
        Assert.True(destroyed.activeSelf);
        Assert.True(deactivated.activeSelf);
        Engine.Run(1f);
        // Unity's overloaded == reports a destroyed object as null. The deactivated one still
        // exists but is inactive.
        Assert.True(destroyed == null);
        Assert.True(deactivated != null);
        Assert.False(deactivated.activeSelf);
    }

    [Fact]
    public void CameraShakePunchesAndReturnsAndTheRagdollCameraFollowsTheRagdoll()
    {
        cameraShake shake = Make<cameraShake>();
        shake.transform.position = new Vector3(0, 2, 0);
        shake.ShakeScreen(1f);
        // Within 0.03 s the shake has moved y off 2. By 0.23 s it is back to exactly 2.
        Engine.Run(0.03f);
        Assert.NotEqual(2f, shake.transform.position.y);
        Engine.Run(0.2f);
        Assert.Equal(2f, shake.transform.position.y, 4);

        new GameObject("Root_J").transform.position = new Vector3(5, 3, 1);
        Make<StayStillGD>();
        Engine.Step();
        // The expected position keeps Root_J's x and y but puts z at −30.
        Assert.Equal(new Vector3(5, 3, -30), GameObject.Find("Ragdoll Camera").transform.position);
    }

    [Fact]
    public void ScreenPlacementScriptsPutTheirObjectAtTheGuiCamerasScreenSpots()
    {
        UseGUICamera corner = Make<UseGUICamera>();
        corner.pctScreenX = 1;
        corner.pctScreenY = 1;
        corner.positionZ = 2;
        ScreenPlacement placed = Make<ScreenPlacement>();
        placed.position = ScreenPosition.LowerLeft;
        placed.orthoCam = GUICamera.Instance.camera;
        Engine.Run(0.05f);
        // The GUI camera at (0, 100, -10) shows 10 units of height on a 16:9 screen.
        Assert.True(corner.transform.position == new Vector3(80f / 9, 105, -8));
        // ScreenPlacement stays put until the game state becomes Playing.
        Assert.True(placed.transform.position == Vector3.zero);

        GameController.gameState = GameController.State.Playing;
        Engine.Step();
        // LowerLeft gives (−80/9, 100−5, 0), and the script disables itself after placing once.
        Assert.True(placed.transform.position == new Vector3(-80f / 9, 95, 0));
        Assert.False(placed.enabled);
    }

    [Fact]
    public void FingerPointFollowsTheTouchAndTheTracerFadesAndGoes()
    {
        Camera camera = GUICamera.Instance.camera;
        GameObject point = new GameObject("finger_point");
        FingerPlacement placement = Make<FingerPlacement>();
        placement.fingerPointObject = point;
        Engine.Step();
        Assert.False(point.activeSelf);
        // Screen point (960, 540) is the centre of 1920×1080, so it maps to the camera's x and y
        // at near-clip depth.
        placement.SetPlacement(new Vector3(960, 540, 0), camera, true);
        Engine.Step();
        Assert.True(point.activeSelf);
        Assert.True(point.transform.position == new Vector3(0, 100, camera.nearClipPlane));
        placement.SetPlacement(Vector3.zero, camera, false);
        Engine.Step();
        Assert.False(point.activeSelf);

        LineRenderer line = Make<LineRenderer>();
        // The tracer parents itself to the camera and maps screen corners (0, 0) and (1920, 1080)
        // to the view edges, at z 0.01.
        line.gameObject.AddComponent<FingerTracer>().DrawFingerTracer(null, camera, Vector3.zero, new Vector3(1920, 1080, 0));
        Assert.Equal(camera.transform, line.transform.parent);
        Assert.True(line.GetPosition(0) == new Vector3(-80f / 9, 95, 0.01f));
        Assert.True(line.GetPosition(1) == new Vector3(80f / 9, 105, 0.01f));
        Engine.Run(0.3f);
        // Part-way through the fade, alpha is between opaque and clear. By 1.1 s the object is
        // gone.
        Assert.InRange(line.material.GetColor("_TintColor").a, 0.01f, 0.99f);
        Engine.Run(0.8f);
        Assert.True(line == null);
    }

    [Fact]
    public void TrickStringEffectPunchesHoldsShrinksAndGoes()
    {
        Transform effect = Make<TrickStringEffect>().transform;
        // The effect punches in, holds at scale one by 1.0 s, shrinks around 1.55 s, and is
        // destroyed by 1.75 s.
        Engine.Run(0.1f);
        Assert.NotEqual(1f, effect.localScale.x);
        Engine.Run(0.9f);
        Assert.True(effect.localScale == Vector3.one);
        Engine.Run(0.55f);
        Assert.InRange(effect.localScale.x, 0.11f, 0.99f);
        Engine.Run(0.2f);
        Assert.True(effect == null);
    }

    [Fact]
    public void PickupCoinEffectLivesItsLifetimeOfGameTimeOnly()
    {
        PickupCoinEffect coin = Make<PickupCoinEffect>();
        coin.lifetime = 0.5f;
        TimeManager.Instance.SetPaused(true);
        // One paused second must not count toward the 0.5 s lifetime. Then 0.4 s falls short and
        // 0.6 s exceeds it.
        Engine.Run(1f);
        Assert.True(coin != null);
        TimeManager.Instance.SetPaused(false);
        Engine.Run(0.4f);
        Assert.True(coin != null);
        Engine.Run(0.2f);
        Assert.True(coin == null);
    }

    [Fact]
    public void FpsTrackerKeepsTheAverageAndLowestFramesPerSecond()
    {
        FPSTracker.Instance.ResetFPSTracker();
        Engine.Run(1.02f, 1f / 30);
        Engine.Run(1.02f, 1f / 20);
        // About one second at 30 fps and one at 20 fps gives an average near 25 and a low near 20.
        Assert.InRange(FPSTracker.Instance.GetAverageFPS(), 24.5f, 25.5f);
        Assert.InRange(FPSTracker.Instance.GetLowFPS(), 19, 20);
    }

    [Fact]
    public void HazardHidesItselfOnStart()
    {
        Hazard hazard = Make<Hazard>();
        Engine.Step();
        Assert.False(hazard.gameObject.activeSelf);
    }

    static T Make<T>() where T : Component
    {
        // The object name equals the type name, which Z relies on. Each type is made only once per
        // test, so the lookup is unambiguous.
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    static float Z<T>() where T : Component
    {
        // Unity reports euler angles in 0–360.
        return GameObject.Find(typeof(T).Name).transform.eulerAngles.z;
    }

    /// <summary>A particle burst that plays for its duration of one second.</summary>
    static GameObject Burst(bool onlyDeactivate)
    {
        ParticleSystem burst = Make<ParticleSystem>();
        // The system is playing before the auto-destruct component is attached.
        burst.Play();
        burst.gameObject.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = onlyDeactivate;
        return burst.gameObject;
    }
}
