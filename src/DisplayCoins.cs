/*
 * Polls the profile's coin count every half second and shows it with digit grouping. When the
 * count has risen since the last poll, it plays a sound and spawns an effect.
 */
using UnityEngine;

public class DisplayCoins : MonoBehaviour
{
    public GameObject coinEffectObject;
    public GameObject coinEffectSpawnPositionObject;

    private exSpriteFont font;
    private int previousCoinAmount;

    private float updateDelay = 0.5f;
    /// <summary>
    /// Starts at zero, so the first Update fills the text at once.
    /// </summary>
    private float updateTimer;

    private void Start ()
    {
        font = gameObject.GetComponent<exSpriteFont>();
        font.text = string.Empty;

        // Seeding from the current count stops coins already owned from triggering the effect on
        // the first poll.
        previousCoinAmount = Profile.Instance.GetCoins();
    }

    private void Update ()
    {
        updateTimer -= Time.deltaTime;

        if (updateTimer <= 0.0f)
        {
            UpdateAmount();
            updateTimer = updateDelay;
        }
    }

    public void UpdateAmount ()
    {
        int newCoinAmount = Profile.Instance.GetCoins();

        // The "#,#" format turns 0 into an empty string, so zero is written out explicitly. Other
        // values are grouped, e.g. 12345 shows as 12,345 where the separator is a comma.
        if (newCoinAmount == 0)
        {
            font.text = "0";
        }
        else
        {
            if (previousCoinAmount < newCoinAmount
                && coinEffectObject != null
                && coinEffectSpawnPositionObject != null)
            {
                SoundManager.Instance.PlayRandom(
                    UISound.UIStoreCoinsSimple,
                    UISound.UIStoreCoins04);

                Instantiate(
                    coinEffectObject,
                    coinEffectSpawnPositionObject.transform.position,
                    coinEffectObject.transform.rotation);
            }

            font.text = newCoinAmount.ToString("#,#");
        }

        previousCoinAmount = newCoinAmount;
    }
}
