// Stand-in for the iTween tween library (not the library itself): a small working replacement. Each
// running tween is one iTween component on its target, driven by its Update over scaled time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutBack, easeOutBounce, easeOutElastic, easeOutExpo }
    public enum LoopType { none, loop, pingPong }

    /// <summary>Screen fade of the camera fades: 0 = clear, 1 = black.</summary>
    public static float cameraFade;
    static GameObject fadeObject;

    System.Action begin;          // captures start values once the delay is over
    Action<float> apply;   // sets the target for a raw progress 0..1
    float time, delay, elapsed;
    EaseType ease = EaseType.easeOutExpo;
    LoopType loopType;
    bool running, stopped, backwards;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static int Count(GameObject target)
    {
        return Tweens(target).Count();
    }

    /// <summary>Stops the tweens on target at once, leaving it as it is now.</summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in Tweens(target).ToList())
        {
            tween.stopped = true;
            Destroy(tween);
        }
    }

    /// <summary>Sets the scale to "scale" at once and tweens back to the current scale.</summary>
    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        Transform t = target.transform;
        Vector3 to = t.localScale, from = (Vector3)args["scale"];
        t.localScale = from;
        iTween tween = Launch(target, args);
        tween.apply = p => t.localScale = tween.Blend(from, to, p);
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        Transform t = target.transform;
        Vector3 from = Vector3.zero;
        iTween tween = Launch(target, Hash("time", time));
        tween.begin = () => from = t.localScale;
        tween.apply = p => t.localScale = tween.Blend(from, scale, p);
    }

    public static void PunchScale(GameObject target, Vector3 amount, float time)
    {
        PunchScale(target, Hash("amount", amount, "time", time));
    }

    public static void PunchScale(GameObject target, Hashtable args)
    {
        Transform t = target.transform;
        Vector3 amount = (Vector3)args["amount"], from = Vector3.zero;
        iTween tween = Launch(target, args);
        tween.begin = () => from = t.localScale;
        tween.apply = p => t.localScale = from + amount * Punch(p);
    }

    /// <summary>Punches the local position along y by "y".</summary>
    public static void PunchPosition(GameObject target, Hashtable args)
    {
        Transform t = target.transform;
        Vector3 amount = new Vector3(0f, Number(args, "y", 0f), 0f), from = Vector3.zero;
        iTween tween = Launch(target, args);
        tween.begin = () => from = t.localPosition;
        tween.apply = p => t.localPosition = from + amount * Punch(p);
    }

    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
        Transform t = target.transform;
        Vector3 from = Vector3.zero;
        iTween tween = Launch(target, Hash("time", time));
        tween.begin = () => from = t.localPosition;
        tween.apply = p => t.localPosition = from + Shake(amount, p);
    }

    /// <summary>Shakes the local rotation by up to amount degrees per axis.</summary>
    public static void ShakeRotation(GameObject target, Vector3 amount, float time)
    {
        Transform t = target.transform;
        Quaternion from = Quaternion.identity;
        iTween tween = Launch(target, Hash("time", time));
        tween.begin = () => from = t.localRotation;
        tween.apply = p => t.localRotation = from * Quaternion.Euler(Shake(amount, p));
    }

    /// <summary>Sends "onupdate" to target each frame with the value between "from" and "to"; the last is exactly "to".</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        float from = Number(args, "from", 0f), to = Number(args, "to", 0f);
        string method = (string)args["onupdate"];
        iTween tween = Launch(target, args);
        tween.apply = p => target.SendMessage(method, tween.Blend(from, to, p));
    }

    public static void CameraFadeFrom(float amount, float time)
    {
        cameraFade = amount;
        CameraFadeTo(0f, time);
    }

    public static void CameraFadeTo(float amount, float time)
    {
        if (fadeObject == null)
            fadeObject = new GameObject("iTween Camera Fade");
        Stop(fadeObject);
        float from = 0f;
        iTween tween = Launch(fadeObject, Hash("time", time));
        tween.begin = () => from = cameraFade;
        tween.apply = p => cameraFade = tween.Blend(from, amount, p);
    }

    static IEnumerable<iTween> Tweens(GameObject target)
    {
        return target.GetComponentsInChildren<iTween>(true).Where(t => t.gameObject == target && !t.stopped);
    }

    static iTween Launch(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.time = Number(args, "time", 1f);
        tween.delay = Number(args, "delay", 0f);
        if (args["easetype"] is EaseType easeType)
            tween.ease = easeType;
        if (args["looptype"] is LoopType loop)
            tween.loopType = loop;
        return tween;
    }

    static float Number(Hashtable args, string key, float fallback)
    {
        return args[key] is object value ? Convert.ToSingle(value) : fallback;
    }

    void Update()
    {
        if (stopped)
            return;
        if (apply == null)
        {
            // A copy made by Instantiate: it has no tween to run.
            stopped = true;
            Destroy(this);
            return;
        }
        elapsed += Time.deltaTime;
        if (elapsed < delay)
            return;
        if (!running)
        {
            running = true;
            begin?.Invoke();
        }
        float p = time > 0f ? (elapsed - delay) / time : 1f;
        if (p < 1f)
        {
            apply(backwards ? 1f - p : p);
            return;
        }
        apply(backwards ? 0f : 1f);
        if (loopType == LoopType.none)
        {
            stopped = true;
            Destroy(this);
            return;
        }
        elapsed -= time;
        if (loopType == LoopType.pingPong)
            backwards = !backwards;
    }

    float Blend(float from, float to, float p)
    {
        return p >= 1f ? to : from + (to - from) * Ease(p);
    }

    Vector3 Blend(Vector3 from, Vector3 to, float p)
    {
        return p >= 1f ? to : Vector3.LerpUnclamped(from, to, Ease(p));
    }

    float Ease(float t)
    {
        switch (ease)
        {
            case EaseType.easeOutBack:
                const float s = 1.70158f;
                float u = t - 1f;
                return u * u * ((s + 1f) * u + s) + 1f;
            case EaseType.easeOutBounce:
                // Four parabolas, each bounce lower than the one before, landing on 1.
                if (t < 1f / 2.75f)
                    return 7.5625f * t * t;
                if (t < 2f / 2.75f)
                    return Bounce(t - 1.5f / 2.75f, 0.75f);
                if (t < 2.5f / 2.75f)
                    return Bounce(t - 2.25f / 2.75f, 0.9375f);
                return Bounce(t - 2.625f / 2.75f, 0.984375f);
            case EaseType.easeOutElastic:
                return t <= 0f ? 0f : (float)Math.Pow(2, -10 * t) * Mathf.Sin((t * 10f - 0.75f) * (2f * Mathf.PI / 3f)) + 1f;
            case EaseType.easeOutExpo:
                return 1f - (float)Math.Pow(2, -10 * t);
            default:
                return t;
        }
    }

    static float Bounce(float t, float floor)
    {
        return 7.5625f * t * t + floor;
    }

    /// <summary>A damped spring: out towards the amount, a smaller swing back, then settled at 0 when p = 1.</summary>
    static float Punch(float p)
    {
        return Mathf.Sin(p * Mathf.PI * 3f) * (1f - p) * (1f - p);
    }

    /// <summary>A random offset within amount that dies down to exactly zero at p = 1.</summary>
    static Vector3 Shake(Vector3 amount, float p)
    {
        Vector3 r = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));
        return Vector3.Scale(amount, r) * (1f - p);
    }
}
