// SKELETON
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
    public delegate void FingerDownEventHandler(int fingerIndex, Vector2 fingerPos);
    public delegate void FingerTapEventHandler(int fingerIndex, Vector2 fingerPos);
    public delegate void DragMoveEventHandler(Vector2 fingerPos, Vector2 delta);

    public static event FingerDownEventHandler OnFingerDown;
    public static event FingerTapEventHandler OnFingerTap;
    public static event DragMoveEventHandler OnDragMove;
}
