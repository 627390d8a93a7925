/*
 * Groups one daily reward slot's display objects and coin amount; Collected swaps the coin icon
 * for a checkbox.
 */
using UnityEngine;

[System.Serializable]
public class DailyReward
{
	public GameObject rewardParent;
	public exSpriteFont rewardDay;
	public exSprite rewardCoin;
	public exSprite rewardCheckbox;
	public exSpriteFont rewardAmount;
	public exSpriteFont rewardCollectBtn;
	public ParticleSystem rewardFX;
	
	public int rewardAmountInt;
	
	public void Collected(bool isCollected)
	{
		// Exactly one of the two is active.
		rewardCoin.gameObject.SetActive(!isCollected);
		rewardCheckbox.gameObject.SetActive(isCollected);
	}
}
