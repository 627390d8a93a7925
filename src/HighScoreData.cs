// SKELETON
public static class HighScoreData
{
    public static int AddHighScore(HighScoreDataType dataType, string name, long value) { throw new System.NotImplementedException(); }
    public static long[] GetValuesForHighScoreData(HighScoreDataType dataType, bool highestFirst) { throw new System.NotImplementedException(); }
    public static string[] GetNamesForHighScoreData(HighScoreDataType dataType, bool highestFirst) { throw new System.NotImplementedException(); }
}
