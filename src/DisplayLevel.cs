/*
 * Refreshes the shown player level from the profile every half second, starting on the first
 * Update because the timer begins at zero.
 */
using UnityEngine;

public class DisplayLevel : MonoBehaviour
{
    private exSpriteFont font;

    private float updateDelay = 0.5f;
    private float updateTimer;

    private void Start ()
    {
        font = gameObject.GetComponent<exSpriteFont>();
        font.text = string.Empty;
    }

    private void Update ()
    {
        updateTimer -= Time.deltaTime;
        if (updateTimer <= 0.0f)
        {
            font.text = Profile.Instance.GetLevel().ToString();
            updateTimer = updateDelay;
        }
    }
}
