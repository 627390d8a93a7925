/*
 * Holds one upgradable stat row in the career menu. SetPlayerStat reads the committed value from
 * PlayerStats; after that, Increase and Decrease move a pending value between that value and the
 * maximum, write each change back to PlayerStats, and add up the coins spent in purchaseAmount.
 * Nuggets are the per-level sprites: nuggets2 show the committed levels and nuggets show the
 * pending ones. Call SetPlayerStat before Increase or Decrease.
 */
using UnityEngine;

[System.Serializable]
public class StatRow
{
	public GameObject       parent;
	public exSpriteFont     name;
	public GameObject	    minus_button;
	public GameObject	    plus_button;
	public GameObject	    info_button;
	public exSprite []      nuggets;
    public exSprite[] nuggets2;
	public exSpriteFont     price;
	public string			playerpref;
	public Stat				rowStat; // Used to sync up with PlayerStat and SkaterData's stat.
	public ParticleSystem	particleFx;
	public string			description;
    public ParticleSystem particleFxSparkle;
	private bool			isPlayFx = false;
	private CareerMenu careerMenu;	// set by CareerMenu after it is instantiated.

	/// <summary>
	/// The committed stat from the last SetPlayerStat call. It is the lowest value Decrease allows
	/// and the value ResetStatLast restores.
	/// </summary>
	int			playerStat;
	int			purchaseAmount = 0; // record how much it would cost for a new purchase made (used for unlocking new outfits/boards).

	public int upgradeCost { get; set; }

	public int statvalue { get; set; }

	public void SetPlayerStat()
	{
		statvalue = playerStat = PlayerStats.Instance.GetUnmodifiedPlayerStat(rowStat);

		minus_button.SetActive(false);

		for(int i = 0; i < PlayerStats.MaxUpgradeStat; ++i)
		{
			nuggets[i].gameObject.SetActive(false);
            // nuggets and nuggets2 each need at least MaxUpgradeStat entries. The pending sprites
            // are hidden, and committed levels below playerStat are shown.
            nuggets2[i].gameObject.SetActive(i < playerStat);
		}

		UpdateUpgradePrice();
	}

	public void SetCareerMenu(CareerMenu careerMenu)
	{
		this.careerMenu = careerMenu;
	}

	public void SparkleNugget(Vector3 targetPosition)
	{
		// Plays only after Increase or Decrease has set isPlayFx, and the flag is cleared
		// afterwards, so each change plays the effect once.
		if (isPlayFx)
		{
			this.particleFx.transform.position = targetPosition;
			this.particleFx.Play();
			isPlayFx = false;
		}
	}

	private void UpdateUpgradePrice()
	{
        // statUpgradeCost is read even at the maximum level, so the table needs MaxUpgradeStat + 1
        // entries; at the maximum, the price label shows "Maxed!".
        upgradeCost = Skater.Instance.GetSkaterData().statUpgradeCost[statvalue];
        price.text = statvalue == PlayerStats.MaxUpgradeStat ? "Maxed!" : upgradeCost.ToString();

		if (careerMenu != null)
		{
			careerMenu.UpdateCoinHUDNow();
		}
	}

	// Return true if increased was successful.
	public bool Increase()
	{
		if (statvalue < PlayerStats.MaxUpgradeStat)
		{
			// Assumes UIMenuSkillUpgradeLvl1 to Lvl10 are consecutive UISound values, one per level.
			SoundManager.Instance.Play((UISound)((int)UISound.UIMenuSkillUpgradeLvl1 + statvalue));
			isPlayFx = true;
			++statvalue;

			nuggets[statvalue-1].gameObject.SetActive(true);
			// Adds the cost of the old level before the price is refreshed. For example, with
			// statUpgradeCost[2] = 30, going from 2 to 3 adds 30.
			purchaseAmount += upgradeCost;
			PlayerStats.Instance.SetStat(rowStat, statvalue);

			SparkleNugget(nuggets[statvalue-1].transform.position);
			minus_button.SetActive(true);
			minus_button.collider.enabled = true;

			UpdateUpgradePrice();
			return true;
		}
		return false;
	}

	// Return true if decrease was successful.
	public bool Decrease()
	{
		if (statvalue > playerStat)
		{
			SoundManager.Instance.Play((UISound)((int)UISound.UIMenuSkillUpgradeLvl1 + (statvalue-1)));
			isPlayFx = true;

			nuggets[statvalue-1].gameObject.SetActive(false);
			SparkleNugget(nuggets[statvalue-1].transform.position);

			--statvalue;
			PlayerStats.Instance.SetStat(rowStat, statvalue);

			// Subtracts the cost of the level just returned to, which is the amount Increase added
			// for that step. For example, going from 3 back to 2 subtracts statUpgradeCost[2] =
			// 30.
			purchaseAmount -= Skater.Instance.GetSkaterData().statUpgradeCost[statvalue];

			if (statvalue == playerStat)
			{
				minus_button.SetActive(false);
			}

            UpdateUpgradePrice();
            return true;
		}
        return false;
	}

	public int GetPurchaseAmount()
	{
		return purchaseAmount;
	}

	public void ResetStatLast()
	{
		// Writes the committed value back to PlayerStats and clears the pending purchase total;
		// statvalue and the nugget sprites are not changed here.
		PlayerStats.Instance.SetStat(rowStat, playerStat);
		purchaseAmount = 0;
	}

	public void ResetPurchase()
	{
		purchaseAmount = 0;
	}

	public void ShowEffect(bool show)
	{
		if (show)
		{
			this.particleFxSparkle.Play();
		}
		else
		{
			this.particleFxSparkle.Stop();
		}
	}
}
