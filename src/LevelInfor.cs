/// <summary>
/// The goal lines of the pause dialog, one for each goal type of the level.
/// </summary>
public class LevelInfor {

	public static string getLevelText (int type) {
		string levelText = string.Empty;
		switch (type) {
		case 1:
			levelText = "Get " + RecentGameData.firstScore + " points";
			break;
		case ConstantConfig.REQUIRE_QUESTION:
			levelText = "Eat " + RecentGameData.questionRequire + " question tiles";
			break;
		case 3:
			levelText = "Bring the man to the door";
			break;
		case ConstantConfig.REQUIRE_BOX:
			levelText = "Eat " + RecentGameData.xRequire + " X tiles";
			break;
		case ConstantConfig.REQUIRE_BOARD:
			levelText = "Eat the numbers in the table";
			break;
		case 6:
			levelText = "Keep the numbers below 10";
			break;
		case 7:
			levelText = "Shoot " + RecentGameData.ghostDied + " running ghosts";
			break;
		}
		return levelText;
	}
}
