/*
 * Serializable holders: SlotReel groups a reel's parent, sprite, label, particle effect and bonus
 * item; UpgradeButton adds a button image and effect; BonusItem holds a bonus's index, labels and
 * type.
 */
using UnityEngine;

[System.Serializable]
public class SlotReel
{
    public GameObject parent;
    public exSprite item;
    public exSpriteFont label;
    public ParticleSystem fx;

    public BonusItem bonusItem;
}

[System.Serializable]
public class UpgradeButton : SlotReel
{
    /// <summary>
    /// Create gui element variables
    /// </summary>
    public exSprite btnImage { get; set; }

    public ParticleSystem btnFx;
}

public class BonusItem
{
    public int index;

    public string label;
    public string labelUpgraded;
    public string upgradePrompt;

    public BonusType bonusType;
}
