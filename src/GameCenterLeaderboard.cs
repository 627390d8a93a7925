/// <summary>
/// Names eight leaderboards, each metric paired with a no-soda variant.
/// </summary>
public enum GameCenterLeaderboard {
	high_score,
	high_score_no_soda,
	top_distance,
	top_distance_no_soda,
	best_combo,
	best_combo_no_soda,
	most_coins_collected,
	most_coins_collected_no_soda
};
