/// <summary>
/// Tile codes in the game matrix, and goal types as indices into RecentGameData.listLevelType.
/// </summary>
public class ConstantConfig {

	public const int CHAR_QUESTION = BusinessCalculator.QUESTION_NUMBER;
	public const int CHAR_ORANGE = BusinessCalculator.X_NUMBER;	// the X tile

	public const int REQUIRE_QUESTION = 2;
	public const int REQUIRE_BOX = 4;
	public const int REQUIRE_BOARD = 5;
}
