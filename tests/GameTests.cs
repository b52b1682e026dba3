// One test for each thing the game does, driven through the host's scenes and commands.
using System.Linq;
using Facebook;
using UnityEngine;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Returns the Animator of the first engine object whose name begins with the prefix. First
	/// throws when no object matches, so the object must already be in the scene.
	/// </summary>
	static Animator animator(string name) {
		return Engine.Objects.First(o => o.name.StartsWith(name)).GetComponent<Animator>();
	}

	[Fact]
	public void Welcome_ShowsBannerAndPlaysOutMusicMadeOnce() {
		G.Reset();
		G.Scene(0);
		// Scene 0 is loaded a second time so that a repeat visit to the welcome scene is covered
		// by the checks below.
		G.Scene(0);
		string screen = Commands.Show();
		Assert.Contains("banner: shown", screen);
		Assert.Contains("music: Music_BackgroundOutPlay(Clone)", screen);
		Assert.DoesNotContain("music: Music_BackgroundInPlay", screen);
		// The count stays at two after two loads, so loading the welcome scene again adds no
		// further music objects.
		Assert.Equal(2, Engine.Objects.Count(o => o.name.StartsWith("Music_")));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PlayButton_ClicksAndOpensHelpThriceThenLevelSelect() {
		G.Reset();
		// Holds the loaded level after each of the four clicks. The first three clicks go to scene
		// 4, the help scene that HelpButton_OpensHelp also reaches, and the fourth goes to scene
		// 1.
		int[] scenes = new int[4];
		for (int i = 0; i < 4; i++) {
			G.Scene(0);
			// Sound is on only for the first pass, so the button's audio plays only on that click.
			RecentGameData.isPlaySound = i == 0;
			GameObject button = GameObject.Find("PlayButton");
			button.SendMessage("OnMouseDown");
			Assert.Equal(i == 0, button.audio.isPlaying);
			// Settle lets the pending scene load finish before the level is read.
			Commands.Settle();
			scenes[i] = Application.loadedLevel;
		}
		Assert.Equal(new[] { 4, 4, 4, 1 }, scenes);
		// The saved login count is 3 even though the button was clicked four times.
		Assert.Equal(3, PlayerPrefs.GetInt("LoginCount"));
	}

	[Fact]
	public void HelpButton_OpensHelp() {
		G.Reset();
		G.Scene(0);
		G.Run("tap HelpButton");
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void MusicButton_TogglesSettingSpriteAndMusic() {
		G.Reset();
		G.Scene(0);
		G.Run("tap MusicButton");
		Assert.False(RecentGameData.isPlayMusic);
		Assert.Equal("Images/Music_False", G.Line("MusicButton sprite"));
		// G.Line returns null when the screen shows no music line, so turning music off leaves
		// nothing playing.
		Assert.Null(G.Line("music"));
		G.Run("tap MusicButton");
		Assert.Equal("Images/Music_True", G.Line("MusicButton sprite"));
		Assert.Equal("Music_BackgroundOutPlay(Clone)", G.Line("music"));
	}

	[Fact]
	public void SoundButton_TogglesSettingAndSprite() {
		G.Reset();
		G.Scene(0);
		G.Run("tap SoundButton");
		Assert.False(RecentGameData.isPlaySound);
		Assert.Equal("Images/Sound_False", G.Line("SoundButton sprite"));
		G.Run("tap SoundButton");
		Assert.True(RecentGameData.isPlaySound);
		Assert.Equal("Images/Sound_True", G.Line("SoundButton sprite"));
	}

	[Fact]
	public void RateButton_OpensStoreUrl() {
		G.Reset();
		G.Scene(0);
		// G.Log captures what is written while the tap runs, and the store page must appear in
		// that output.
		Assert.Contains("OpenURL: market://details?id=com.dalnovan.numberPuzzle", G.Log(() => G.Run("tap RateButton")));
	}

	[Fact]
	public void LevelStart_ShowsBoardPanelHandMusicAndGoalDialog() {
		G.Reset();
		G.Scene(0);
		G.Run("level 1");
		string screen = Commands.Show();
		Assert.Equal(2, Application.loadedLevel);
		// Each label is paired with its text: the level is padded to two digits, the target to
		// four, the turns to two, and the timer is shown as minutes:seconds.
		Assert.Equal(new[] { "01", "0100", "20", "02:59" }, new[] { "Level", "Target", "Turns", "Timer" }.Select(G.Line));
		Assert.True(G.BoardShowsMatrix());
		// The expected hint is the first row equation the calculator finds, and the tutorial hand
		// must sit over its first cell.
		NumberPosition hint = BusinessCalculator.searchRowResult(G.Matrix)[0];
		Assert.Contains("tutorial hand over row " + hint.x + " column " + hint.y, screen);
		Assert.Contains("music: Music_BackgroundInPlay(Clone)", screen);
		Assert.DoesNotContain("music: Music_BackgroundOutPlay", screen);

		G.Run("level 7");
		screen = Commands.Show();
		// Level 7 puts the man in the corner at (0, 0), the door at (6, 6) and the ghost in the
		// centre, which matches initialGameData(7) in RuleTests.
		Assert.EndsWith("M", G.Cell(0, 0));
		Assert.EndsWith("D", G.Cell(6, 6));
		Assert.EndsWith("G", G.Cell(3, 3));
		Assert.Contains("Require Text: Get 150 points", screen);
		Assert.Contains("Require Text: Bring the man to the door", screen);
		Assert.DoesNotContain("tutorial hand", screen);

		// the door tutorial lights the door's own cell: its x is the column, its y the row
		G.Level(6, () => RecentGameData.doorPosition = new NumberPosition(6, 2));
		G.Run("tap PlayButton");
		// A lit tile sits at z -200 in front of the others.
		Assert.Equal(-200f, G.Get<GameObject[,]>(G.Panel, "NUMBERS")[2, 6].transform.position.z);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Swipe_RightLineScoresEatsAndRefills_WrongLineFaults() {
		G.Reset();
		G.Level(1);
		int[] line = G.FindLine(true);
		// The values are read before the swipe, because the swipe rewrites the matrix.
		int[] values = G.Values(line);
		// The first tile of the line is kept so that the test can check, after the timed run, that
		// the tile was removed.
		GameObject tile = G.Get<GameObject[,]>(G.Panel, "NUMBERS")[line[0], line[1]];
		G.Swipe(line);
		// The expected score is recomputed from the same values with the rule checked in
		// CalculateScore_ByLengthPlusHundredForEachZeroOrNine.
		int score = BusinessCalculator.calculateScore(values);
		Assert.Equal(score, RecentGameData.recentScore);
		Assert.Contains("gui: +" + score, Commands.Show());
		Assert.Equal(BusinessCalculator.checkGameBusiness(values), G.Line("BoardResult"));
		// The level starts with 20 turns, so one right line leaves 19.
		Assert.Equal("19", G.Line("Turns"));
		Assert.Contains("isGoodSelected", animator("Anhxtanh").triggers);
		Engine.Run(1.5f);
		// The comparison uses Unity's overloaded ==, which is true for a destroyed object, so this
		// proves the tile was destroyed.
		Assert.True(tile == null);
		Assert.True(G.BoardShowsMatrix());
		// a refilled tile is eaten in turn
		System.Func<int[], bool> top = l => l[2] == 6 && l[3] >= line[1] && l[1] <= line[3];
		// The predicate keeps lines that end on row 6, where refilled tiles enter, and whose
		// columns overlap the first line. A horizontal line is tried first, then a vertical one.
		G.Swipe(G.FindLine(true, 0, 1, 3, top) ?? G.FindLine(true, 1, 0, 3, top));
		Engine.Run(1.5f);
		Assert.True(G.BoardShowsMatrix());

		G.Swipe(G.FindLine(false));
		Assert.Equal("FAULT RESULT !!!", G.Line("BoardText"));
		// A wrong line still costs a turn: 20 minus three swipes gives 17.
		Assert.Equal("17", G.Line("Turns"));

		// a touch just left of the board selects nothing
		G.Run("swipe 0 -1 0 3");
		// The turn count is unchanged, so the off-board touch was not treated as a swipe.
		Assert.Equal("17", G.Line("Turns"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Goal_QuestionTilesStartOnCellsOfTheirOwn() {
		// seed 11 picks one cell twice for level 16's two question tiles
		G.Reset(11);
		G.Level(16);
		// Level 16 asks for three question tiles, and two distinct 400 cells must hold them, so a
		// repeated pick is not collapsed into one cell.
		Assert.Equal(RecentGameData.questionRequire - 1, G.Matrix.SelectMany(row => row).Count(v => v == 400));
	}

	[Theory]
	[InlineData(16, 400, "?", "[2-8]")]
	[InlineData(26, 500, "X", "400")]
	public void Goal_EatingNextToMarkedTileChangesIt(int level, int code, string before, string after) {
		NumberPosition[] near = null;
		int[] line = null;
		// the first board with a right line next to such a tile
		for (int seed = 1; line == null && seed < 100; seed++) {
			G.Reset(seed);
			G.Level(level);
			// The predicate fills near as a side effect, and near is then searched for the marked
			// cell.
			line = G.FindLine(true, 0, 1, 3, l => (near = BusinessCalculator.checkNearObject(G.Matrix,
				Enumerable.Range(l[1], 3).Select(c => new NumberPosition(l[0], c)).ToArray())).Any(p => G.Matrix[p.x][p.y] == code));
		}
		Assert.NotNull(line);
		G.Run("tap PlayButton");
		NumberPosition cell = near.First(p => G.Matrix[p.x][p.y] == code);
		Assert.Equal(before, G.Cell(cell.x, cell.y));
		GameObject tile = G.Get<GameObject[,]>(G.Panel, "NUMBERS")[cell.x, cell.y];
		G.Swipe(line);
		Engine.Run(1.5f);
		GameObject[,] tiles = G.Get<GameObject[,]>(G.Panel, "NUMBERS");
		// Eaten cells below can drop the marked tile down its column, so its new row is found by
		// object identity.
		int row = Enumerable.Range(0, 7).First(r => tiles[r, cell.y] == tile);
		// The before and after values are patterns: a question tile becomes a number from 2 to 8,
		// and an X tile becomes a 400 question code.
		Assert.Matches("^" + after + "$", G.Matrix[row][cell.y].ToString());
		// A cell that turned into 400 is drawn as "?", and any other cell shows its number.
		Assert.Equal(after == "400" ? "?" : G.Matrix[row][cell.y].ToString(), G.Cell(row, cell.y));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Goal_ManWalksToTheDoor() {
		G.Reset();
		G.Level(6);
		G.Run("tap PlayButton");
		// two lines up and two to the right take the man from (0, 0) to the door at (6, 6)
		foreach (int[] way in new[] { new[] { 1, 0 }, new[] { 1, 0 }, new[] { 0, 1 }, new[] { 0, 1 } }) {
			// The last two arguments give the direction of the line. The 2.5 s run gives the man
			// time to walk after each swipe.
			G.Swipe(G.FindLine(true, way[0], way[1]));
			Engine.Run(2.5f);
		}
		// Slot 3 of isDoneTargets is set once the man reaches the door.
		Assert.True(Play_GamePanel.isDoneTargets[3]);
		Assert.Contains("isDoor", animator("number_100").triggers);
		Engine.Run(2f);
		// After two more seconds, no board line on screen shows either M or D.
		Assert.DoesNotMatch("board.*[MD]", Commands.Show());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Goal_ManOnGhostCellLosesTheLevel() {
		G.Reset();
		G.Level(9);
		// a line to the right takes the man from (0, 3) onto the ghost at (3, 3)
		G.Swipe(G.FindLine(true, 0, 1));
		Engine.Run(3f);
		Assert.Contains("isDead", animator("number_100").triggers);
		// A star number of 4 marks a lost level, as the level-end tests also use it.
		Assert.Equal(4, RecentGameData.starNumber);
		Engine.Run(3f);
		// Scene 3 is loaded about six seconds after the loss.
		Assert.Equal(3, Application.loadedLevel);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Goal_RequiredNumberIsCrossedOffInTheTable() {
		G.Reset();
		G.Level(31);
		G.Run("tap PlayButton");
		// Only a right line that contains at least one of the required numbers 1, 5 or 8 is
		// accepted.
		int[] line = G.FindLine(true, 0, 1, 3, l => G.Values(l).Intersect(new[] { 1, 5, 8 }).Any());
		G.Swipe(line);
		Engine.Run(2.5f);
		// A crossed-off required number switches to the white number sprite.
		Assert.Contains("TargetNumber(Clone) sprite: Images/NormalNumberWhite", Commands.Show());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Goal_IncreaseRuleRaisesNumbersAndTenLoses() {
		G.Reset();
		G.Level(21);
		G.Run("tap PlayButton");
		int[] before = G.Matrix.SelectMany(row => row).ToArray();
		G.Swipe(G.FindLine(false));
		// On level 21 a wrong line raises every cell by one, and the drawn cell follows the new
		// value.
		Assert.Equal(before.Select(v => v + 1), G.Matrix.SelectMany(row => row));
		Assert.Equal((G.Matrix[0][0]).ToString(), G.Cell(0, 0));
		// Up to six more wrong lines are swiped, stopping as soon as the level is lost. The loss
		// must come with a 10 on the board.
		for (int i = 0; i < 6 && RecentGameData.starNumber != 4; i++) {
			G.Swipe(G.FindLine(false));
		}
		Assert.Equal(4, RecentGameData.starNumber);
		Assert.Contains(10, G.Matrix.SelectMany(row => row));
		Engine.Run(3.1f);
		Assert.Equal(3, Application.loadedLevel);

		// question tiles keep their code, and do not lose the level, when the numbers rise
		G.Level(21, () => { RecentGameData.listLevelType[2] = true; RecentGameData.questionRequire = 3; });
		G.Run("tap PlayButton");
		G.Swipe(G.FindLine(false));
		Assert.Contains(400, G.Matrix.SelectMany(row => row));
		// The 400 codes are not raised into a losing value, and isGameFinish stays false.
		Assert.False(G.Get<bool>(G.Panel, "isGameFinish"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Goal_RunningGhostsShotUntilEnoughDied() {
		G.Reset();
		// Two ghosts must die before the running-ghost goal is met.
		G.Level(36, () => RecentGameData.ghostDied = 2);
		G.Run("tap PlayButton");
		Play_GamePanel panel = G.Panel;
		Assert.NotNull(G.Line("running ghost column"));
		for (int ghost = 0; ghost < 2; ghost++) {
			G.Swipe(G.FindLine(true));
			GameObject runningGhost = panel.runningGhost;
			Assert.True(runningGhost != null);
			// A right line fires three visible bullets.
			Assert.Equal(3, Engine.Objects.Count(o => o.name == "bullet(Clone)" && o.renderer.enabled));
			for (int i = 0; i < 5; i++) {
				// Five shots aimed 40 units below the ghost kill it, as
				// RunningGhost_DiesOnTheFifthBullet shows.
				panel.GetComponent<Play_BulletScriptManager>().createAttack(runningGhost.transform.position - new Vector3(0f, 40f, 0f));
			}
			Engine.Run(2.5f);
			Assert.True(runningGhost == null);
			// Goal slot 7 stays open while fewer than two ghosts have died.
			Assert.False(Play_GamePanel.isDoneTargets[7]);
		}
		G.Swipe(G.FindLine(true));
		// After the second death, the next right line completes goal 7 and sends no new ghost.
		Assert.True(Play_GamePanel.isDoneTargets[7]);
		Assert.True(panel.runningGhost == null);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LevelEnd_TurnsOutWinsAndTimeOutLoses() {
		G.Reset();
		// With one turn and every score threshold at 1, any right line ends level 1 with three
		// stars.
		G.Level(1, () => { RecentGameData.totalTurn = 1; RecentGameData.firstScore = RecentGameData.secondScore = RecentGameData.thirdScore = 1; });
		G.Swipe(G.FindLine(true));
		Assert.Equal(3, PlayerPrefs.GetInt("StarNumber_1"));
		// Winning level 1 writes 4 for level 2, which unlocks it.
		Assert.Equal(4, PlayerPrefs.GetInt("StarNumber_2"));
		Assert.Equal(RecentGameData.recentScore, PlayerPrefs.GetInt("HightScore_1"));
		Assert.Equal("Images/winTexture", G.Line("LoseText(Clone) sprite"));
		Assert.Contains(Engine.Objects, o => o.name == "Sound_Winner(Clone)");
		Engine.Run(3.1f);
		Assert.Equal(3, Application.loadedLevel);

		G.Reset();
		// A total time of one second lets the level run out of time during the one-second run.
		G.Level(1, () => RecentGameData.totalTime = 1);
		Engine.Run(1f);
		Assert.Equal(4, RecentGameData.starNumber);
		Assert.Equal("Images/loseTexture", G.Line("LoseText(Clone) sprite"));
		Assert.Contains(Engine.Objects, o => o.name == "Sound_Losser(Clone)");
		// A loss leaves level 2 locked at 0.
		Assert.Equal(0, PlayerPrefs.GetInt("StarNumber_2"));
		Engine.Run(3.1f);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Pause_FreezesListsGoalsResumesAndGoesBack() {
		G.Reset();
		G.Level(1);
		G.Run("tap MenuButton");
		// Opening the menu pauses the game by setting the time scale to 0, so the timer does not
		// move during the run that follows.
		Assert.Equal(0f, Time.timeScale);
		string timer = G.Line("Timer");
		Engine.Run(1f);
		Assert.Equal(timer, G.Line("Timer"));
		Assert.Equal("Get 100 points", G.Line("Require Text"));
		Assert.Equal("shown", G.Line("banner"));
		G.Run("tap ResumeButton");
		Assert.Null(GameObject.Find("PauseDialog"));
		Assert.Equal(1f, Time.timeScale);
		// Up to ten right lines are swiped until goal slot 1, the 100-point target, is done.
		for (int i = 0; i < 10 && !Play_GamePanel.isDoneTargets[1]; i++) {
			G.Swipe(G.FindLine(true));
			Engine.Run(1.5f);
		}
		G.Run("tap MenuButton");
		Assert.Equal("Get 100 points (done)", G.Line("Require Text"));
		// The back button in the pause dialog returns to scene 1.
		G.Run("tap BackButton");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Pause_Level21ShowsRulesFirst() {
		G.Reset();
		G.Level(21);
		// Level 21 shows its numbered rules in the goal dialog before play. After Play, the pause
		// dialog shows the goal text instead.
		Assert.Contains("Require Text: 1. Match 3-4 numbers: all number will inscrease by 1", Commands.Show());
		G.Run("tap PlayButton");
		Assert.False(RecentGameData.isPause);
		G.Run("tap MenuButton");
		string screen = Commands.Show();
		Assert.Contains("Require Text: Keep the numbers below 10", screen);
		Assert.DoesNotContain("1. Match", screen);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GameOver_ShowsResultSwitchesMusicAndSubmits() {
		G.Reset();
		G.Scene(0);
		G.Run("level 3");
		// The game service is connected first, so the score submitted on game over shows in the
		// log.
		SA_Singleton<UM_GameServiceManager>.instance.Connect();
		Commands.Settle();
		// The results are set before scene 3 loads, because the scene reads its texts from them.
		RecentGameData.highScore = 250;
		RecentGameData.recentScore = 120;
		RecentGameData.starNumber = 2;
		string log = G.Log(() => G.Scene(3));
		Assert.Equal(new[] { "LEVEL 03", "0250", "0120", "TARGET: 0200", "Images/starNumber_2" },
			new[] { "LevelText", "HighScoreText", "ScoreText", "TargetText", "Stars sprite" }.Select(G.Line));
		Assert.Equal("Music_BackgroundOutPlay(Clone)", G.Line("music"));
		Assert.Contains("Submit score 120 to LEADER_BOARD_ID", log);
		Assert.NotNull(GameObject.Find("PlayNextButton"));

		RecentGameData.starNumber = 4;
		Engine.LoadScene(3);
		// Replay is moved to x 50 first, so that the later check proves the scene puts it back at
		// 0.
		GameObject.Find("ReplayButton").transform.position = new Vector3(50f, 0f, 0f);
		Commands.Settle();
		// With a lost level, the play-next button is removed.
		Assert.Null(GameObject.Find("PlayNextButton"));
		Assert.Equal(0f, GameObject.Find("ReplayButton").transform.position.x);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GameOverButtons_ReplayPlayNextAndMenu() {
		G.Reset();
		G.Level(1);
		RecentGameData.starNumber = 2;
		G.Scene(3);
		G.Run("tap ReplayButton");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal("01", G.Line("Level"));
		G.Scene(3);
		G.Run("tap PlayNextButton");
		Assert.Equal("02", G.Line("Level"));
		G.Scene(3);
		G.Run("tap MenuButton");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Ranking_ConnectsSubmitsAndShowsTheLevelsBoard() {
		G.Reset();
		G.Level(3);
		RecentGameData.recentScore = 120;
		G.Scene(3);
		// tapped twice before the service connects
		string log = G.Log(() => { GameObject.Find("RankingButton").SendMessage("OnMouseDown"); G.Run("tap RankingButton"); });
		Assert.Single(log.Split('\n'), l => l.StartsWith("Submit score"));
		Assert.Equal(UM_ConnectionState.CONNECTED, SA_Singleton<UM_GameServiceManager>.instance.ConnectionSate);
		Assert.Contains("Submit score 120 to numberPuzzle_LB_3", log);
		Assert.Contains("Leaderboard numberPuzzle_LB_3: best score 120", log);
	}

	[Fact]
	public void Share_PostsScreenshotAndShareText() {
		G.Reset();
		G.Level(3);
		RecentGameData.recentScore = 120;
		G.Scene(3);
		// The posted text is getShareText, followed by a 640 by 960 screenshot.
		Assert.Contains("Facebook share: oh yeah, i got 120 point on this level 3 . Do you think you can beat that? "
			+ "market://details?id=com.dalnovan.numberPuzzle link here (image 640 x 960)", G.Log(() => G.Run("tap ShareButton")));
	}

	[Fact]
	public void SwipeStrip_RightDragMovesLeftSwipeNextFrameShortGoesBack() {
		G.Reset();
		string[] drags = { "drag 100 480 500 480", "drag 600 480 100 480", "drag 300 480 340 480" };
		// Each drag runs on a freshly loaded scene 1, so every strip position starts from the same
		// place.
		string[] x = drags.Select(drag => { G.Scene(1); G.Run(drag); return G.Line("SwipeStrip x"); }).ToArray();
		Assert.Equal(new[] { "300", "-213.33334", "0" }, x);
		// a short swipe after a long one, on the same strip, goes back to where it began
		G.Run("drag 100 0 600 0");
		string began = G.Line("SwipeStrip x");
		G.Run("drag 500 0 540 0");
		Assert.Equal(began, G.Line("SwipeStrip x"));
	}

	[Fact]
	public void FacebookLoader_HandsTheSdkAnIOSFacebook() {
		G.Reset();
		G.Scene(0);
		// Loading scene 0 must leave the SDK's FacebookImpl set to an IOSFacebook.
		Assert.True(FB.FacebookImpl as IOSFacebook != null);
	}
}
