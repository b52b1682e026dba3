// Stand-in for the plug-in's UltimateMobileSettings asset: not rebuilt; every id asked for has a leaderboard.
public class UM_Leaderboard {
	public string AndroidId;
}

public class UltimateMobileSettings {

	private static UltimateMobileSettings instance = new UltimateMobileSettings();

	public static UltimateMobileSettings Instance {
		get { return instance; }
	}

	public UM_Leaderboard GetLeaderboardById (string id) {
		UM_Leaderboard leaderboard = new UM_Leaderboard();
		leaderboard.AndroidId = id;
		return leaderboard;
	}
}
