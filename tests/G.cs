// Shared set-up of the tests: a clean engine, the host's scenes and commands, and the board read back.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class G
{
	/// <summary>A clean start: no objects, no prefs, a fixed seed, sound and music on, no logins.</summary>
	public static void Reset(int seed = 1) {
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.seed = seed;
		RecentGameData.isPlaySound = RecentGameData.isPlayMusic = true;
		RecentGameData.loginCount = 0;
		Scenes.Register();
	}

	public static void Scene(int index) {
		Engine.LoadScene(index);
		Commands.Settle();
	}

	public static void Run(string command) { Commands.Execute(command); }

	/// <summary>What `level N` does, with the level's data changed before the scene starts.</summary>
	public static void Level(int level, Action change = null) {
		BusinessCalculator.initialGameData(level);
		change?.Invoke();
		Application.LoadLevel(2);
		Commands.Settle();
	}

	/// <summary>The text after "NAME: " in the first line of `show` for NAME.</summary>
	public static string Line(string name) {
		string line = Commands.Show().Split('\n').FirstOrDefault(l => l.StartsWith(name + ": "));
		return line?.Substring(name.Length + 2).TrimEnd('\r');
	}

	/// <summary>The board cell (row, column) as `show` draws it, e.g. "7", "?", "3M".</summary>
	public static string Cell(int row, int column) {
		return Line("board " + row).Split(' ', StringSplitOptions.RemoveEmptyEntries)[column];
	}

	/// <summary>Whether `show` draws the board as the game's matrix holds it, one tile a cell.</summary>
	public static bool BoardShowsMatrix() {
		return Enumerable.Range(0, 7).All(r => Line("board " + r).Split(' ', StringSplitOptions.RemoveEmptyEntries)
			.SequenceEqual(Matrix[r].Select(v => v.ToString())));
	}

	public static T Get<T>(object target, string field) {
		return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
	}

	public static Play_GamePanel Panel { get { return GameObject.Find("GamePanel").GetComponent<Play_GamePanel>(); } }

	public static int[][] Matrix { get { return Get<int[][]>(Panel, "GAME_MATRIX"); } }

	public static int[] Values(int[] line) {
		int length = Math.Max(Math.Abs(line[2] - line[0]), Math.Abs(line[3] - line[1])) + 1;
		int dr = Math.Sign(line[2] - line[0]), dc = Math.Sign(line[3] - line[1]);
		return Enumerable.Range(0, length).Select(i => Matrix[line[0] + i * dr][line[1] + i * dc]).ToArray();
	}

	/// <summary>The first line (r1, c1, r2, c2) of digits read in direction (dr, dc), or else up, that is a right
	/// (or wrong) equation and passes the filter.</summary>
	public static int[] FindLine(bool right, int dr = 0, int dc = 1, int length = 3, Func<int[], bool> filter = null) {
		return find(right, dr, dc, length, filter) ?? (dr == 0 && dc == 1 && filter == null ? find(right, 1, 0, length, null) : null);
	}

	private static int[] find(bool right, int dr, int dc, int length, Func<int[], bool> filter) {
		for (int r = 0; r < 7; r++) {
			for (int c = 0; c < 7; c++) {
				int[] line = { r, c, r + (length - 1) * dr, c + (length - 1) * dc };
				if (line[2] < 0 || line[2] > 6 || line[3] < 0 || line[3] > 6) {
					continue;
				}
				int[] values = Values(line);
				if (values.All(v => v >= 0 && v < 10) && (BusinessCalculator.checkGameBusiness(values) != "") == right
					&& (filter == null || filter(line))) {
					return line;
				}
			}
		}
		return null;
	}

	public static void Swipe(int[] line) {
		Assert.NotNull(line);
		Run("swipe " + string.Join(" ", line));
	}

	/// <summary>What the action writes to standard output.</summary>
	public static string Log(Action action) {
		StringWriter writer = new StringWriter();
		TextWriter old = Console.Out;
		Console.SetOut(writer);
		try {
			action();
		} finally {
			Console.SetOut(old);
		}
		return writer.ToString();
	}
}
