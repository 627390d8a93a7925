/// <summary>
/// Total XP needed to reach each level (index 0 is level 1) and the levels that unlock moves.
/// </summary>
public static class XPData
{
    public const int ManualUnlockLevel = 2;
    public const int SpinUnlockLevel = 3;
    public const int SpecialTricksUnlockLevel = 4;

    private static readonly int[] xpToReachLevel = { 0, 1000, 3000, 6000, 10000, 15000, 21000, 28000, 36000, 45000 };

    public static int GetMaxLevel()
    {
        return xpToReachLevel.Length;
    }

    public static int GetXPForLevel(int level)
    {
        return xpToReachLevel[level - 1];
    }

    public static int GetLevelForXP(int xp)
    {
        int level = 1;
        while (level < GetMaxLevel() && xp >= GetXPForLevel(level + 1))
        {
            level++;
        }
        return level;
    }
}
