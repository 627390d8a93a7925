// SKELETON
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutBack, easeOutBounce, easeOutElastic, easeOutExpo }
    public enum LoopType { none, loop, pingPong }

    public static Hashtable Hash(params object[] args) { throw new System.NotImplementedException(); }
    public static int Count(GameObject target) { throw new System.NotImplementedException(); }
    public static void Stop(GameObject target) { throw new System.NotImplementedException(); }
    public static void ScaleFrom(GameObject target, Hashtable args) { throw new System.NotImplementedException(); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { throw new System.NotImplementedException(); }
    public static void PunchScale(GameObject target, Vector3 amount, float time) { throw new System.NotImplementedException(); }
    public static void PunchScale(GameObject target, Hashtable args) { throw new System.NotImplementedException(); }
    public static void PunchPosition(GameObject target, Hashtable args) { throw new System.NotImplementedException(); }
    public static void ShakePosition(GameObject target, Vector3 amount, float time) { throw new System.NotImplementedException(); }
    public static void ShakeRotation(GameObject target, Vector3 amount, float time) { throw new System.NotImplementedException(); }
    public static void ValueTo(GameObject target, Hashtable args) { throw new System.NotImplementedException(); }
    public static void CameraFadeFrom(float amount, float time) { throw new System.NotImplementedException(); }
    public static void CameraFadeTo(float amount, float time) { throw new System.NotImplementedException(); }
}
