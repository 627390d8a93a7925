// SKELETON
using UnityEngine;

public class HUDFPS : MonoBehaviour
{
    public void ShowFps() { throw new System.NotImplementedException(); }
}
