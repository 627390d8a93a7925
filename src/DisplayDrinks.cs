/*
 * Polls the drink count every half second in the same way as the coin display, with its own sound
 * and effect when the count rises.
 */
using UnityEngine;

public class DisplayDrinks : MonoBehaviour
{
    public GameObject sodaEffectObject;
    public GameObject sodaEffectSpawnPositionObject;

    private exSpriteFont font;
    private int previousDrinkAmount;

    private float updateDelay = 0.5f;
    /// <summary>
    /// Starts at zero, so the first Update shows the count straight away instead of after half a
    /// second.
    /// </summary>
    private float updateTimer;

    private void Start ()
    {
        font = gameObject.GetComponent<exSpriteFont>();
        font.text = string.Empty;

        previousDrinkAmount = Profile.Instance.GetSodas();
    }

    private void Update ()
    {
        updateTimer -= Time.deltaTime;

        if (updateTimer <= 0.0f)
        {
            int amount = Profile.Instance.GetSodas();

            // Zero needs its own case because the "#,#" format renders 0 as an empty string.
            if (amount == 0)
            {
                font.text = "0";
            }
            else
            {
                // The effect spawns only on an increase, and only when both effect references are
                // assigned.
                if (previousDrinkAmount < amount
                    && sodaEffectObject != null
                    && sodaEffectSpawnPositionObject != null)
                {
                    SoundManager.Instance.Play(UISound.UIStoreCans);

                    Instantiate(
                        sodaEffectObject,
                        sodaEffectSpawnPositionObject.transform.position,
                        sodaEffectObject.transform.rotation);
                }

                font.text = amount.ToString("#,#");
            }

            previousDrinkAmount = amount;
            updateTimer = updateDelay;
        }
    }
}
