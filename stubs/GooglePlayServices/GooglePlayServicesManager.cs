// SKELETON
public class GooglePlayServicesManager
{
    public static readonly GooglePlayServicesManager Instance = new GooglePlayServicesManager();
    public bool IsAuthenticated() { throw new System.NotImplementedException(); }
    public int[] GetScores(LeaderboardType leaderboard, GPBoardTimeSpan timeSpan) { throw new System.NotImplementedException(); }
    public string[] GetScoreNames(LeaderboardType leaderboard, GPBoardTimeSpan timeSpan) { throw new System.NotImplementedException(); }
}
