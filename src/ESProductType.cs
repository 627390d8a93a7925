/*
 * Lists three product kinds: coin, drink and bundle; Coin is the default.
 */
using UnityEngine;

public enum ESProductType
{
	Coin,
	Drink,
	Bundle
}
