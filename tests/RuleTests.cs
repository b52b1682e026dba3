// The rules the game rests on: equations, scores, the board update, level data, texts, the end of a level.
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
	/// <summary>
	/// Turns flat x, y pairs into positions. For example, cells(2, 1, 2, 2) gives (2,1) and (2,2).
	/// An odd trailing value is dropped by the integer division.
	/// </summary>
	static NumberPosition[] cells(params int[] xy) {
		return Enumerable.Range(0, xy.Length / 2).Select(i => new NumberPosition(xy[2 * i], xy[2 * i + 1])).ToArray();
	}

	static string text(NumberPosition[] positions) {
		// The positions are sorted as strings, so the order the calculator returns them in does
		// not matter. A null array gives "null".
		return positions == null ? "null" : string.Join(" ", positions.Select(p => p.x + "," + p.y).OrderBy(p => p));
	}

	[Fact]
	public void SearchRowAndColumn_FindTheFirstFourCellEquation() {
		G.Reset();
		// This row holds no equation. Row 4 holds 3 + 4 - 5 = 2 in columns 2 to 5.
		int[] none = { 1, 2, 4, 8, 1, 2, 4 };
		int[][] rows = Enumerable.Range(0, 7).Select(r => r == 4 ? new[] { 9, 9, 3, 4, 5, 2, 9 } : none).ToArray();
		// The columns are the transpose of the rows, so the column search must report the same
		// cells with their coordinates swapped.
		int[][] columns = Enumerable.Range(0, 7).Select(r => rows.Select(row => row[r]).ToArray()).ToArray();
		Assert.Equal("4,2 4,3 4,4 4,5", text(BusinessCalculator.searchRowResult(rows)));
		Assert.Equal("2,4 3,4 4,4 5,4", text(BusinessCalculator.searchColumnResult(columns)));
		int[][] plain = Enumerable.Range(0, 7).Select(r => none).ToArray();
		Assert.Null(BusinessCalculator.searchRowResult(plain));
	}

	[Fact]
	public void CheckGameBusiness_WritesTheFirstRightEquation() {
		G.Reset();
		// For a four-value line, the calculator writes the equation it found in full.
		Assert.Equal("5 + 3 - 2 = 6", BusinessCalculator.checkGameBusiness(new[] { 5, 3, 2, 6 }));
		Assert.Equal("9 - 4 = 5", BusinessCalculator.checkGameBusiness(new[] { 9, 4, 5 }));
		// A result of 0 is allowed.
		Assert.Equal("2 - 2 = 0", BusinessCalculator.checkGameBusiness(new[] { 2, 2, 0 }));
		// A line with no equation, or with fewer than three values, gives an empty string.
		Assert.Equal("", BusinessCalculator.checkGameBusiness(new[] { 1, 1, 5 }));
		Assert.Equal("", BusinessCalculator.checkGameBusiness(new[] { 2, 2 }));
	}

	[Fact]
	public void CalculateScore_ByLengthPlusHundredForEachZeroOrNine() {
		G.Reset();
		// Lines of 3 to 7 fives score 30, 100, 200, 500 and 1000.
		int[] scores = Enumerable.Range(3, 5).Select(n => BusinessCalculator.calculateScore(Enumerable.Repeat(5, n).ToArray())).ToArray();
		Assert.Equal(new[] { 30, 100, 200, 500, 1000 }, scores);
		// A three-cell line scores 30, plus 100 for the 0 and 100 for the 9, which makes 230.
		Assert.Equal(230, BusinessCalculator.calculateScore(new[] { 0, 5, 9 }));
	}

	[Fact]
	public void UpdateMatrix_DropsColumnsAboveEatenCellsAndEmptiesTheTop() {
		G.Reset();
		// Each cell holds r * 10 + c, and each tile is named after its cell's value, so every move
		// can be traced.
		int[][] matrix = Enumerable.Range(0, 7).Select(r => Enumerable.Range(0, 7).Select(c => r * 10 + c).ToArray()).ToArray();
		GameObject[,] tiles = new GameObject[7, 7];
		for (int i = 0; i < 49; i++) {
			tiles[i / 7, i % 7] = new GameObject("" + matrix[i / 7][i % 7]);
		}
		GameObject[] eaten = BusinessCalculator.updateMatrix(cells(2, 1, 2, 2, 2, 3), matrix, tiles);
		Assert.Equal(new[] { "21", "22", "23" }, eaten.Select(t => t.name));
		// Eating (2,1) shifts the cells above it down one place in column 1, and -1 marks the
		// emptied top cell.
		Assert.Equal(new[] { 1, 11, 31, 41, 51, 61, -1 }, matrix.Select(row => row[1]));
		Assert.Equal("31", tiles[2, 1].name);
		BusinessCalculator.updateMatrix(cells(1, 5, 2, 5, 3, 5), matrix, tiles);
		// A vertical line of three in column 5 drops the cells above it by three and empties three
		// top cells.
		Assert.Equal(new[] { 5, 45, 55, 65, -1, -1, -1 }, matrix.Select(row => row[5]));
		Assert.Equal("45", tiles[1, 5].name);
		// Column 0 had nothing eaten, so it is unchanged.
		Assert.Equal(new[] { 0, 10, 20, 30, 40, 50, 60 }, matrix.Select(row => row[0]));
	}

	[Fact]
	public void CheckNearObject_FindsQuestionAndXTilesNextToALine() {
		G.Reset();
		int[][] matrix = Enumerable.Range(0, 7).Select(r => new int[7]).ToArray();
		foreach (int[] cell in new[] { new[] { 2, 3, 400 }, new[] { 4, 2, 500 }, new[] { 3, 1, 400 }, new[] { 3, 5, 500 }, new[] { 2, 1, 400 }, new[] { 3, 6, 400 } }) {
			matrix[cell[0]][cell[1]] = cell[2];
		}
		// The neighbours of row 3, columns 2 to 4, are (2,3) above, (4,2) below and (3,1) and
		// (3,5) at the ends. (3,6) is two cells away and (2,1) is diagonal, so both are left out.
		Assert.Equal("2,3 3,1 3,5 4,2", text(BusinessCalculator.checkNearObject(matrix, cells(3, 2, 3, 3, 3, 4))));
		// For the vertical line in column 2, the neighbours are (2,1) and (2,3) beside (2,2),
		// (3,1) beside (3,2) and (4,2) below its end.
		Assert.Equal("2,1 2,3 3,1 4,2", text(BusinessCalculator.checkNearObject(matrix, cells(1, 2, 2, 2, 3, 2))));
	}

	[Fact]
	public void InitialGameData_ReadsTheLevelFromGameData() {
		G.Reset();
		PlayerPrefs.SetInt("HightScore_7", 321);
		// The saved high score and stars for level 7 must be read back into RecentGameData.
		PlayerPrefs.SetInt("StarNumber_7", 2);
		BusinessCalculator.initialGameData(7);
		// Level 7 turns on goal slots 1 and 3.
		Assert.Equal(new[] { 1, 3 }, Enumerable.Range(0, 8).Where(i => RecentGameData.listLevelType[i]));
		Assert.Equal(new[] { 7, 150, 300, 450, 25, 240, 10, 321, 2 }, new[] { RecentGameData.levelNumber, RecentGameData.firstScore,
			RecentGameData.secondScore, RecentGameData.thirdScore, RecentGameData.totalTurn, RecentGameData.totalTime,
			RecentGameData.maxNumber, RecentGameData.highScore, RecentGameData.starNumber });
		Assert.Equal("0,0 6,6 3,3", text(new[] { RecentGameData.anhxanhPosition }) + " " + text(new[] { RecentGameData.doorPosition })
			+ " " + text(RecentGameData.ghostPositions));
		BusinessCalculator.initialGameData(8);
		Assert.Equal("3,6 6,3", text(RecentGameData.ghostPositions));
		BusinessCalculator.initialGameData(12);
		Assert.Equal("0,6 6,0 6,6", text(RecentGameData.ghostPositions));
		BusinessCalculator.initialGameData(16);
		Assert.Equal(3, RecentGameData.questionRequire);
		// Level 16 has no man, so his position is null.
		Assert.Null(RecentGameData.anhxanhPosition);
		BusinessCalculator.initialGameData(26);
		Assert.Equal(2, RecentGameData.xRequire);
		BusinessCalculator.initialGameData(31);
		Assert.Equal(new[] { 1, 5, 8 }, RecentGameData.numberRequire);
		BusinessCalculator.initialGameData(36);
		Assert.Equal(1, RecentGameData.ghostDied);
	}

	[Fact]
	public void ShareText_HasScoreLevelAndStoreLink() {
		G.Reset();
		RecentGameData.recentScore = 120;
		RecentGameData.levelNumber = 3;
		Assert.Equal("oh yeah, i got 120 point on this level 3 . Do you think you can beat that? market://details?id=com.dalnovan.numberPuzzle link here",
			RecentGameData.getShareText());
	}

	[Fact]
	public void NeedTutorial_OnLevelsOneAndSixInTheFirstTenLogins() {
		G.Reset();
		RecentGameData.resetLevel();
		RecentGameData.loginCount = 10;
		RecentGameData.levelNumber = 6;
		// Level 6 needs the tutorial at login count 10 but not at 11.
		Assert.True(RecentGameData.needTutorial());
		RecentGameData.loginCount = 11;
		Assert.False(RecentGameData.needTutorial());
		RecentGameData.loginCount = 0;
		RecentGameData.levelNumber = 2;
		Assert.False(RecentGameData.needTutorial());
		RecentGameData.levelNumber = 1;
		// Setting the level number to 1 is not enough. After resetLevel, the tutorial is needed.
		Assert.False(RecentGameData.needTutorial());
		RecentGameData.resetLevel();
		Assert.True(RecentGameData.needTutorial());
	}

	[Fact]
	public void AnhxtanhText_ByLineLength() {
		G.Reset();
		// The text is picked by line length, and lengths 5 and 6 share the same text.
		Assert.Equal(new[] { "Come on", "Oh not bad", "Good", "Oayao, Welldone", "Oayao, Welldone", "Brubru… You make me crazy" },
			new[] { new[] { 0, 1 }, new[] { 4, 1 }, new[] { 3, 0 }, new[] { 5, 0 }, new[] { 6, 0 }, new[] { 7, 0 } }
				.Select(a => RecentGameData.getAnhxtanhText(a[0], a[1])));
		Assert.Equal(0, RecentGameData.getAnhxtanhText(7));
	}

	[Theory]
	[InlineData(-1, 1, 1, 1)]
	[InlineData(-1, 0, 1, 2)]
	[InlineData(-1, 0, 0, 3)]
	[InlineData(0, 0, 0, 4)]
	public void LevelEnd_StarsHighScoreAndNextLevel(int first, int second, int third, int stars) {
		G.Reset();
		G.Level(1, () => RecentGameData.totalTurn = 1);
		int[] line = G.FindLine(true);
		int score = BusinessCalculator.calculateScore(G.Values(line));
		// The thresholds are offset from this line's score. A negative offset means the threshold
		// is reached. For example, offsets -1, 0, 1 give two stars, and a first offset of 0 gives
		// 4, a loss.
		RecentGameData.firstScore = score + first;
		RecentGameData.secondScore = score + second;
		RecentGameData.thirdScore = score + third;
		G.Swipe(line);
		Assert.Equal(stars, RecentGameData.starNumber);
		// A loss is saved as 0, and a win unlocks level 2 with 4.
		Assert.Equal(stars % 4, PlayerPrefs.GetInt("StarNumber_1"));
		Assert.Equal(stars < 4 ? 4 : 0, PlayerPrefs.GetInt("StarNumber_2"));
		Assert.Equal(score, PlayerPrefs.GetInt("HightScore_1"));
	}

	[Theory]
	[InlineData(3, 3)]
	[InlineData(4, 1)]
	public void LevelEnd_SavedStarsOnlyRiseAndKeepNextLevelAndHighScore(int saved, int after) {
		G.Reset();
		PlayerPrefs.SetInt("StarNumber_1", saved);
		PlayerPrefs.SetInt("StarNumber_2", 2);
		PlayerPrefs.SetInt("HightScore_1", 5000);
		G.Level(1, () => RecentGameData.totalTurn = 1);
		RecentGameData.firstScore = 1;
		// Only the first threshold is reachable, so this win earns one star.
		RecentGameData.secondScore = RecentGameData.thirdScore = 100000;
		G.Swipe(G.FindLine(true));
		Assert.Equal(1, RecentGameData.starNumber);
		// A saved 3 is kept, and a saved 4 becomes 1. The next level's value and the higher saved
		// score are never lowered.
		Assert.Equal(new[] { after, 2, 5000 }, new[] { "StarNumber_1", "StarNumber_2", "HightScore_1" }.Select(PlayerPrefs.GetInt));
		Assert.Equal(5000, RecentGameData.highScore);
	}

	[Fact]
	public void Table_ShowsRequiredNumbersOrTheQuestionOrXCounter() {
		// Loads a level and returns the goal table's text lines, with the prefix and any carriage
		// return removed.
		string[] texts(int level) {
			G.Reset();
			G.Level(level);
			return Commands.Show().Split('\n').Where(l => l.StartsWith("Text: ")).Select(l => l.Substring(6).TrimEnd('\r')).ToArray();
		}
		Assert.Equal(new[] { "1", "5", "8" }, texts(31));
		// Question and X goals show a found-out-of-required counter next to their code's sprite.
		Assert.Equal(new[] { "0/3" }, texts(16));
		Assert.Equal("Images/number_400", G.Line("TargetNumber(Clone) sprite"));
		Assert.Equal(new[] { "0/2" }, texts(26));
		Assert.Equal("Images/number_500", G.Line("TargetNumber(Clone) sprite"));
	}

	[Fact]
	public void TopPanel_PadsNumbersAndClimbsTheScore() {
		G.Reset();
		G.Level(1);
		Play_TopPanel top = GameObject.Find("TopPanel").GetComponent<Play_TopPanel>();
		// The inputs 9, 125.7 s and 50 read as 09, 02:05 and 0050. A four-digit target is shown
		// whole.
		top.setTurnLeftView(9);
		top.updateTimeView(125.7f);
		top.setTargetScoreView(50);
		Assert.Equal(new[] { "09", "02:05", "0050" }, new[] { "Turns", "Timer", "Target" }.Select(G.Line));
		top.setTargetScoreView(1500);
		Assert.Equal("1500", G.Line("Target"));
		RecentGameData.recentScore = 130;
		Engine.Run(1f);
		Assert.Equal("0140", G.Line("Score"));
	}

	[Fact]
	public void RunningGhost_DiesOnTheFifthBullet() {
		G.Reset();
		G.Level(36);
		G.Run("tap PlayButton");
		GameObject ghost = G.Panel.runningGhost;
		Play_BulletScriptManager gun = G.Panel.GetComponent<Play_BulletScriptManager>();
		// Four shots aimed below the ghost hit it four times without killing it.
		for (int i = 0; i < 4; i++) {
			gun.createAttack(ghost.transform.position - new Vector3(0f, 40f, 0f));
		}
		Engine.Run(0.5f);
		Assert.Equal(4, ghost.GetComponent<Animator>().triggers.Count(t => t == "isAttacked"));
		Assert.DoesNotContain("isDead", ghost.GetComponent<Animator>().triggers);
		gun.createAttack(ghost.transform.position - new Vector3(0f, 40f, 0f));
		Engine.Run(0.5f);
		// The fifth hit starts the death animation, and the ghost object is destroyed within the
		// next 1.6 s.
		Assert.Contains("isDead", ghost.GetComponent<Animator>().triggers);
		Engine.Run(1.6f);
		Assert.True(ghost == null);
	}

	[Theory]
	[InlineData(4, 1)]
	[InlineData(5, 2)]
	public void PlayNext_Level21NeedsMoreThanFourInvites(int invites, int scene) {
		G.Reset();
		G.Level(20);
		RecentGameData.starNumber = 1;
		// After level 20, play-next loads level 21 only with more than four saved invites.
		// Otherwise it loads scene 1 and the level number stays at 20.
		PlayerPrefs.SetInt("numberOfInvite", invites);
		G.Scene(3);
		G.Run("tap PlayNextButton");
		Assert.Equal(scene, Application.loadedLevel);
		Assert.Equal(scene == 2 ? 21 : 20, RecentGameData.levelNumber);
	}
}
