/*
 * Serializable enum of skating actions with every value numbered explicitly from 0 to 42, so
 * stored numbers keep their meaning when members are reordered or added.
 */
using System;

[Serializable]
public enum Action
{
	/// <summary>
	/// The first eleven values are general states and ANY_ categories; from 11 on, each member
	/// names one air or grind trick.
	/// </summary>
	None = 0, Land = 1, Ollie = 2, Bail = 3, Manual = 4, NoseManual = 5, Spin_180 = 6, Spin_360 = 7, ANY_Air = 8, ANY_Grind = 9, ANY_Manual = 10,

	Air_360Flip = 11,
	Air_Backflip = 12,
	Air_Fingerflip = 13,
	Air_FFImpossible = 14,
	Air_FrontFlip = 15,
	Air_GazelleUnderflip = 16,
	Air_Hardflip = 17,
	Air_Heelflip = 18,
	Air_Indy = 19,
	Air_Kickflip = 20,
	Air_MethodFlip = 21,
	Air_MistyFlip = 22,
	Air_PopShoveIt = 23,
	Grind_5050 = 24,
	Grind_BS5_0 = 25,
	Grind_BSBoardslide = 26,
	Grind_BSCrooked = 27,
	Grind_BSFeeble = 28,
	Grind_BSNosegrind = 29,
	Grind_BSNoseslide = 30,
	Grind_BSOvercrook = 31,
	Grind_BSSmith = 32,
	Grind_BSTailslide = 33,
	Grind_FS5_0 = 34,
	Grind_FSBoardslide = 35,
	Grind_FSCrooked = 36,
	Grind_FSFeeble = 37,
	Grind_FSNosegrind = 38,
	Grind_FSNoseslide = 39,
	Grind_FSOvercrook = 40,
	Grind_FSSmith = 41,
    Grind_FSTailslide = 42,
}
