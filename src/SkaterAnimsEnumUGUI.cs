/*
 * Names three skater animation states; Idle is zero, the default.
 */
using UnityEngine;

public enum SkaterAnimsEnumUGUI
{
    Idle,
    BoardSelectIdle,
    BoardSelectFlip
}
