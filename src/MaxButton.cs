/*
 * A SlotReel that also carries a button particle effect and sprite.
 */
using System;
using UnityEngine;

[Serializable]
public class MaxButton : SlotReel {

	public ParticleSystem btnFx = null;

	public exSprite btnImage { set; get; }
}
