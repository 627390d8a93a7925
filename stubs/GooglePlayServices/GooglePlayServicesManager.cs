// Stand-in for the online leaderboard service's manager (not the service itself): nobody is signed
// in, so there are no scores.
public class GooglePlayServicesManager
{
    public static readonly GooglePlayServicesManager Instance = new GooglePlayServicesManager();

    public bool IsAuthenticated() { return false; }

    public int[] GetScores(LeaderboardType leaderboard, GPBoardTimeSpan timeSpan) { return new int[0]; }

    public string[] GetScoreNames(LeaderboardType leaderboard, GPBoardTimeSpan timeSpan) { return new string[0]; }
}
