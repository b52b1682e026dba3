// The typed commands of the host: show, tap, swipe, drag, wait, level and quit (README.md). Each acting
// command runs frames of 1/30 s so that its effects, a scene load included, show at once.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
	/// <summary>
	/// One fixed step of 1/30 s for every frame a command runs, so a tap or a scene load advances
	/// game time by whole frames only (Settle adds two, about 0.067 s).
	/// </summary>
	private const float FRAME = 1f / 30f;

	/// <summary>Runs one command line; false for quit.</summary>
	public static bool Execute(string line) {
		// Words are split on spaces only, with empty entries dropped, so "tap  PlayButton" with
		// two spaces still gives the two words; a tab stays inside a word.
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// A blank or all-space line does nothing and keeps the loop going.
		if (words.Length == 0) {
			return true;
		}
		switch (words[0]) {
		case "show":
			Console.Write(Show());
			break;
		case "tap":
			tap(words.Length > 1 ? words[1] : string.Empty);
			break;
		case "swipe":
			// Swipe takes board row and column, not pixels, so it works only in the play scene,
			// where GamePanel exists; missing words read as 0, so "swipe 1 2" goes from cell (1,
			// 2) to cell (0, 0).
			Vector2 from = cellOnScreen(number(words, 1), number(words, 2));
			Vector2 to = cellOnScreen(number(words, 3), number(words, 4));
			// Only Began and Ended are sent, one frame each, with no Moved step in between, unlike
			// drag.
			touchStep(from, TouchPhase.Began);
			touchStep(to, TouchPhase.Ended);
			Settle();
			break;
		case "drag":
			// Drag takes screen pixels directly and ends without Settle.
			drag(new Vector2(number(words, 1), number(words, 2)), new Vector2(number(words, 3), number(words, 4)));
			break;
		case "wait":
			Engine.Run(number(words, 1));
			break;
		case "level":
			// The level number is cut to an int ("level 3.7" gives 3) and the game data is set
			// before scene 2 is loaded; Settle then lets the load and the new scene's Start
			// happen.
			BusinessCalculator.initialGameData((int)number(words, 1));
			Application.LoadLevel(2);
			Settle();
			break;
		case "quit":
			return false;
		default:
			Console.WriteLine("commands: show, tap NAME, swipe R1 C1 R2 C2, drag X1 Y1 X2 Y2, wait S, level N, quit");
			break;
		}
		return true;
	}

	/// <summary>Two frames: a pending scene load happens and the new scene's Start runs.</summary>
	public static void Settle() {
		Engine.Step(FRAME);
		Engine.Step(FRAME);
	}

	/// <summary>
	/// A missing word gives 0. Text that is not a number makes float.Parse throw, and Execute does
	/// not catch it. The invariant culture means "0.5" always has a point as its decimal mark.
	/// </summary>
	private static float number(string[] words, int index) {
		return index < words.Length ? float.Parse(words[index], CultureInfo.InvariantCulture) : 0f;
	}

	/// <summary>
	/// Each touch phase is set and then held for exactly one frame of 1/30 s.
	/// </summary>
	private static void touchStep(Vector2 position, TouchPhase phase) {
		Engine.Touch(position, phase);
		Engine.Step(FRAME);
	}

	/// <summary>A UI button runs its handler; any other object gets OnMouseDown.</summary>
	private static void tap(string name) {
		GameObject go = GameObject.Find(name);
		if (go == null) {
			Console.WriteLine("no active object " + name);
			return;
		}
		// A UIButton takes precedence: its delegate runs and OnMouseDown is not sent. Settle
		// follows, so a scene load the handler started has happened before the next command.
		UIButton button = go.GetComponent<UIButton>();
		if (button != null) {
			button.onClick();
		} else {
			go.SendMessage("OnMouseDown");
		}
		Settle();
	}

	private static void drag(Vector2 from, Vector2 to) {
		touchStep(from, TouchPhase.Began);
		// Four Moved steps at quarter points, so six frames in all: from (0, 0) to (100, 40) the
		// touch moves through (25, 10), (50, 20), (75, 30) and (100, 40), then ends at (100, 40).
		for (int i = 1; i <= 4; i++) {
			touchStep(from + new Vector2((to.x - from.x) * i / 4f, (to.y - from.y) * i / 4f), TouchPhase.Moved);
		}
		touchStep(to, TouchPhase.Ended);
	}

	/// <summary>
	/// Reads a non-public instance field through reflection and unboxes it as float, so the named
	/// field must hold a float; a name that is not found makes GetField return null and the call
	/// throws.
	/// </summary>
	private static float field(object target, string name) {
		return (float)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
	}

	/// <summary>
	/// Null outside the play scene, or when the object named GamePanel has no Play_GamePanel.
	/// </summary>
	private static Play_GamePanel panel() {
		GameObject go = GameObject.Find("GamePanel");
		return go == null ? null : go.GetComponent<Play_GamePanel>();
	}

	/// <summary>Screen pixels of the centre of board cell (row, column), row 0 the bottom.</summary>
	private static Vector2 cellOnScreen(float row, float column) {
		Play_GamePanel game = panel();
		float width = field(game, "ITEM_WIDTH");
		// Both axes use ITEM_WIDTH, so cells are square. With, say, MIN_X -100 and ITEM_WIDTH 40,
		// column 2 is centred at -100 + 2.5 * 40 = 0.
		Vector3 world = new Vector3(field(game, "MIN_X") + (column + 0.5f) * width, field(game, "MIN_Y") + (row + 0.5f) * width, 0f);
		return Camera.main.WorldToScreenPoint(world);
	}

	/// <summary>The board cell (row, column) under a world point.</summary>
	private static int[] cellAt(Play_GamePanel game, Vector3 world) {
		float width = field(game, "ITEM_WIDTH");
		// This is the inverse of cellOnScreen. FloorToInt makes points left of or below the board
		// give negative indices: with MIN_X -100 and width 40, x 0 gives floor(2.5) = 2, and x
		// -120 gives -1.
		int column = Mathf.FloorToInt((world.x - field(game, "MIN_X")) / width);
		int row = Mathf.FloorToInt((world.y - field(game, "MIN_Y")) / width);
		return new[] { row, column };
	}

	/// <summary>The screen as text: what `show` prints.</summary>
	public static string Show() {
		System.Text.StringBuilder screen = new System.Text.StringBuilder();
		screen.AppendLine("scene " + Application.loadedLevel);
		foreach (GameObject go in Engine.Objects) {
			// Tiles are left out here because board prints them as the grid.
			if (!go.activeInHierarchy || isTile(go)) {
				continue;
			}
			TextMesh mesh = go.GetComponent<TextMesh>();
			Text text = go.GetComponent<Text>();
			SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
			if (mesh != null) {
				screen.AppendLine(go.name + ": " + mesh.text);
			}
			if (text != null) {
				// A text counts as done only when green is above 0 and red and blue are exactly 0:
				// (0, 0.5, 0) qualifies, but (0.1, 1, 0) does not.
				bool green = text.color.g > 0f && text.color.r == 0f && text.color.b == 0f;
				screen.AppendLine(go.name + ": " + text.text + (green ? " (done)" : string.Empty));
			}
			if (sprite != null && sprite.sprite != null && sprite.enabled) {
				screen.AppendLine(go.name + " sprite: " + sprite.sprite.name);
			}
			// Objects with a SwipeControler print their x, so the effect of a swipe on the level
			// strip shows.
			if (go.GetComponent<SwipeControler>() != null) {
				screen.AppendLine(go.name + " x: " + go.transform.position.x);
			}
		}
		Play_GamePanel game = panel();
		if (game != null) {
			board(screen, game);
		}
		foreach (string label in Engine.GuiTexts) {
			screen.AppendLine("gui: " + label);
		}
		if (Facebook.FB.FacebookImpl != null) {
			screen.AppendLine("facebook: " + Facebook.FB.FacebookImpl.GetType().Name);
		}
		// Reading the instance creates the UM_AdManager object if none exists yet, so the first
		// show can add an object.
		screen.AppendLine("banner: " + (SA_Singleton<UM_AdManager>.instance.IsBannerVisible ? "shown" : "hidden"));
		foreach (GameObject go in Engine.Objects) {
			// An object with GameMusic is printed as music and any other playing source as sound.
			if (go.audio != null && go.audio.isPlaying) {
				screen.AppendLine((go.GetComponent<GameMusic>() != null ? "music: " : "sound: ") + go.name);
			}
		}
		return screen.ToString();
	}

	private static bool isTile(GameObject go) {
		// The walk goes up through the parents, so the text meshes and sprites inside a tile are
		// skipped along with it.
		for (Transform t = go.transform; t != null; t = t.parent) {
			if (t.gameObject.GetComponent<Play_NumberScript>() != null || t.gameObject.GetComponent<Play_NumberGhostScript>() != null
				|| t.gameObject.GetComponent<Play_AnhxtanhNumberScript>() != null || t.name.StartsWith("number_")) {
				return true;
			}
		}
		return false;
	}

	/// <summary>The board, top row first, read from where the tiles stand: digits, ? for 400, X for 500,
	/// then M for the man, D for the door, G for a ghost cell.</summary>
	private static void board(System.Text.StringBuilder screen, Play_GamePanel game) {
		string[,] cells = new string[7, 7];
		// Only direct children of GamePanel are read. Children whose cell falls outside 0..6 on
		// either axis are skipped.
		foreach (Transform child in game.transform) {
			int[] cell = cellAt(game, child.position);
			if (cell[0] < 0 || cell[0] > 6 || cell[1] < 0 || cell[1] > 6) {
				continue;
			}
			Play_NumberScript number = child.GetComponent<Play_NumberScript>();
			string mark;
			if (number != null) {
				// The digits come from the first TextMesh under the tile; an empty text marks a
				// 400 or 500 tile.
				string digits = child.GetComponentInChildren<TextMesh>().text;
				// A turned X keeps its numberType 500; its animation state tells ? (2) from X (3).
				mark = digits.Length > 0 ? digits : (child.GetComponent<Animator>().GetInteger("NumberStatus") == 3 ? "X" : "?");
				// Number marks are put in front and other marks after them, so a cell holding a 5
				// and a ghost reads "5G" whatever the child order.
				cells[cell[0], cell[1]] = mark + cells[cell[0], cell[1]];
				continue;
			}
			// Children whose names do not start with number_100, number_200 or number_300 add
			// nothing.
			mark = child.name.StartsWith("number_100") ? "M" : child.name.StartsWith("number_200") ? "D" : child.name.StartsWith("number_300") ? "G" : null;
			if (mark != null) {
				cells[cell[0], cell[1]] += mark;
			}
		}
		// Rows run from 6 down to 0, so the top row prints first.
		for (int row = 6; row >= 0; row--) {
			screen.Append("board " + row + ":");
			for (int column = 0; column < 7; column++) {
				// PadRight(2) keeps the columns aligned for marks up to two characters; a longer
				// mark such as "12G" widens its column.
				screen.Append(" " + (cells[row, column] ?? ".").PadRight(2));
			}
			screen.AppendLine();
		}
		foreach (Transform child in game.transform) {
			if (child.GetComponent<Play_GhostRunningScript>() != null) {
				screen.AppendLine("running ghost column: " + cellAt(game, child.position)[1]);
			}
		}
		GameObject hand = GameObject.Find("HandTutorial");
		if (hand != null) {
			int[] cell = cellAt(game, hand.transform.position);
			screen.AppendLine("tutorial hand over row " + cell[0] + " column " + cell[1]);
		}
	}
}
