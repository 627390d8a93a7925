/*
 * Lists coin and drink sizes, one bundle, and None last.
 */
using UnityEngine;

public enum ProductNames
{
    SmallCoin,
    MediumCoin,
    LargeCoin,
    SmallDrink,
    MediumDrink,
    LargeDrink,
    EpicBundle,
    None,
};
