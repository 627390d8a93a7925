/*
 * Holds the latest-awakened instance and an end-game flag that SetEndGame raises and nothing here
 * lowers.
 */
using UnityEngine;

public class SkaterCamera : MonoBehaviour
{
    public static SkaterCamera Instance;

    public bool isEndGame { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public void SetEndGame()
    {
        isEndGame = true;
    }
}
