// SKELETON
public static class XPData
{
    public static int GetMaxLevel() { throw new System.NotImplementedException(); }
}
