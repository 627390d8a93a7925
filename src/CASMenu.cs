/*
 * Holds menu states and button data with texture, model, coin and soda prices.
 */
using UnityEngine;
 
/// <summary>
/// NumberOfMenus counts the eight menus before it.
/// </summary>
public enum ActiveCASMenu { Categories, Outfit, Face, BuyInfo, Hat, Hair, FaceAccessories, Torso, NumberOfMenus };
 
public struct PanelButton
{
    public GameObject btn;
    public string texture;
    public string modelFBX;
    public int coinCost;
    public int sodaCost;
}
