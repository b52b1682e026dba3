/// <summary>
/// Leaderboard id prefixes; GameOver_RankingButton appends the level number.
/// </summary>
public class LeaderBoardResource {

	private const string ANDROID_LEADER_BOARD_ID = "numberPuzzle_LB_";
	private const string IOS_LEADER_BOARD_ID = "numberPuzzle_iOS_LB_";

	// one prefix for all levels of a platform
	public static string getLeaderBoardId (string platform, int level) {
		if (platform == "IPhonePlayer") {
			return IOS_LEADER_BOARD_ID;
		}
		return ANDROID_LEADER_BOARD_ID;
	}
}
