/*
 * Defines serializable value types that describe priced gear. Each holds a display description,
 * one or more texture name strings and a coin cost, and Boards, Outfits and EquippableItem add a
 * soda cost, an availability flag and a perk.
 */
using System;
using UnityEngine;

[Serializable]
public struct Boards
{
    public string description;
    public string boardTex;
    public int coinCost;
    public int sodaCost;
    public bool isAvailableToPlayers;
    /// <summary>
    /// perkType and perkAmount go together; a default struct has perkType None (0) and perkAmount
    /// 0.
    /// </summary>
    public PerkType perkType;
    public float perkAmount;
}

[Serializable]
public struct Hats
{
    public string description;
    public string hatTex;
    public int coinCost;
}

[Serializable]
public struct Outfits
{
    public string description;
    public string hatTex;
    public string shirtTex;
    public string pantTex;
    public string shoeTex;
    public string skinTex;
    public string trailTex;
    public int coinCost;
    public int sodaCost;
    public bool isAvailableToPlayers;
    public PerkType perkType;
    public float perkAmount;
}

[Serializable]
public struct EquippableItem
{
    public string name;
    /// <summary>
    /// itemCategory marks this entry as an outfit or a board, so one struct type can cover both
    /// kinds.
    /// </summary>
    public ItemCategory itemCategory;
    public string filename;
    public int coinCost;
    public int sodaCost;
    public PerkType perkType;
    public float perkAmount;
    public bool isAvailableToPlayers;
}

[Serializable]
public struct Pants
{
    public string description;
    public string pantTex;
    public int coinCost;
}

[Serializable]
public struct Shirts
{
    public string description;
    public string shirtTex;
    public int coinCost;
}

[Serializable]
public struct Shoes
{
    public string description;
    public string shoeTex;
    public int coinCost;
}

[Serializable]
public struct Skins
{
    public string description;
    public string skinTex;
    public int coinCost;
}
