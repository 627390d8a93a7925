// SKELETON
using UnityEngine;

public class OnScreenError : MonoBehaviour
{
    public static OnScreenError Instance;
    public void DisplayText(string text, float seconds) { throw new System.NotImplementedException(); }
}
