// Stand-in for the FingerGestures touch-gesture library (not the library itself): a small working
// replacement that turns the frame's touches into finger-down, drag and tap events.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Placed once in the scene. The fingerIndex passed to handlers is the touch's index in Input.touches.</summary>
public class FingerGestures : MonoBehaviour
{
    public delegate void FingerDownEventHandler(int fingerIndex, Vector2 fingerPos);
    public delegate void FingerTapEventHandler(int fingerIndex, Vector2 fingerPos);
    public delegate void DragMoveEventHandler(Vector2 fingerPos, Vector2 delta);

    public static event FingerDownEventHandler OnFingerDown;
    public static event FingerTapEventHandler OnFingerTap;
    public static event DragMoveEventHandler OnDragMove;

    const float dragThreshold = 0.01f;   // of Screen.height, before a move counts as a drag
    const float tapMaxMove = 0.05f;      // of Screen.height
    const float tapMaxTime = 0.5f;       // seconds, real time

    class Finger
    {
        public Vector2 start;
        public float downTime, farthest;
    }

    readonly Dictionary<int, Finger> fingers = new Dictionary<int, Finger>();

    void Update()
    {
        Touch[] touches = Input.touches;
        for (int i = 0; i < touches.Length; i++)
        {
            Touch touch = touches[i];
            if (touch.phase == TouchPhase.Began)
            {
                fingers[touch.fingerId] = new Finger { start = touch.position, downTime = Time.realtimeSinceStartup };
                OnFingerDown?.Invoke(i, touch.position);
                continue;
            }
            if (!fingers.TryGetValue(touch.fingerId, out Finger finger))
                continue;   // went down before this component was there
            finger.farthest = Mathf.Max(finger.farthest, Vector2.Distance(finger.start, touch.position));
            if (touch.phase == TouchPhase.Moved && finger.farthest > dragThreshold * Screen.height)
                OnDragMove?.Invoke(touch.position, touch.deltaPosition);
            else if (touch.phase == TouchPhase.Ended)
            {
                fingers.Remove(touch.fingerId);
                if (Time.realtimeSinceStartup - finger.downTime < tapMaxTime && finger.farthest < tapMaxMove * Screen.height)
                    OnFingerTap?.Invoke(i, touch.position);
            }
        }
    }
}
