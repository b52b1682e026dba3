// The scenes' set-ups (Unity's scene files are not rebuilt): each creates only the objects that the scripts find
// by name, are handed in public fields, or need as parents. Public so that the tests load the same scenes.
using System;
using UnityEngine;

/// <summary>What a UI button on a canvas calls when clicked; `tap` runs it.</summary>
public class UIButton : MonoBehaviour
{
	/// <summary>
	/// Set when a scene is built; tap calls it directly.
	/// </summary>
	public Action onClick;
}

public static class Scenes
{
	/// <summary>
	/// The indices are the ones loaded elsewhere: Program loads 0 at start, and level N loads 2.
	/// </summary>
	public static void Register() {
		Engine.RegisterScene(0, Welcome);
		Engine.RegisterScene(1, LevelSelect);
		Engine.RegisterScene(2, Play);
		Engine.RegisterScene(3, GameOver);
		Engine.RegisterScene(4, Help);
	}

	public static void Welcome() {
		// Each scene's camera is tagged MainCamera, so the stub's Camera.main returns it.
		camera("Main Camera");
		// The music prefabs come from Resources; a missing file leaves the field null.
		Welcom_MainScript main = new GameObject("WelcomeScript").AddComponent<Welcom_MainScript>();
		main.MusicOutGamePrefab = Resources.Load<GameObject>("Music_BackgroundOutPlay");
		main.MusicInGamePrefab = Resources.Load<GameObject>("Music_BackgroundInPlay");
		GameObject play = new GameObject("PlayButton");
		play.AddComponent<Welcom_PlayButton>();
		// The play button gets an AudioSource with the silence clip.
		play.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("Sounds/silence");
		new GameObject("HelpButton").AddComponent<Welcom_HelpButton>();
		// Passing null as the parent puts the sprite at the root of the scene.
		sprite("MusicButton", null).gameObject.AddComponent<Welcom_MusicButton>();
		sprite("SoundButton", null).gameObject.AddComponent<Welcom_SoundButton>();
		new GameObject("RateButton").AddComponent<Welcome_RateButton>();
		new GameObject("FacebookLoader").AddComponent<Facebook.IOSFacebookLoader>();
	}

	/// <summary>The level buttons are not part of the project: the host's `level N` stands in for them.</summary>
	public static void LevelSelect() {
		camera("Main Camera");
		// The strip's x is what show prints for a SwipeControler object.
		new GameObject("SwipeStrip").AddComponent<SwipeControler>();
	}

	public static void Play() {
		camera("Main Camera").gameObject.AddComponent<Play_MainCamera>();

		// Made before GamePanel: its Start must run first.
		Play_MenuButton menu = new GameObject("MenuButton").AddComponent<Play_MenuButton>();
		// The three buttons are children of PauseDialog. Their delegates are bound to this menu
		// instance now, so ResumeButton and PlayButton both run canvas_ResumeGame.
		menu.pauseDialog = new GameObject("PauseDialog");
		menu.backButton = button("BackButton", menu.pauseDialog, menu.canvas_BackToMenu);
		menu.resumButton = button("ResumeButton", menu.pauseDialog, menu.canvas_ResumeGame);
		menu.playButton = button("PlayButton", menu.pauseDialog, menu.canvas_ResumeGame);

		Play_TopPanel top = new GameObject("TopPanel").AddComponent<Play_TopPanel>();
		// The seven texts are children of TopPanel; show prints each one by its name, such as
		// "Score".
		top.recentScoreText = text("Score", top.transform);
		top.targetScoreText = text("Target", top.transform);
		top.levelText = text("Level", top.transform);
		top.turnLeftText = text("Turns", top.transform);
		top.timerText = text("Timer", top.transform);
		top.boardText = text("BoardText", top.transform);
		top.boardResult = text("BoardResult", top.transform);

		GameObject table = new GameObject("Table");
		table.AddComponent<Play_TableScript>();

		// Clip arrays as long as RecentGameData's text arrays: 2, 2, 1 and 1.
		GameObject man = new GameObject("Anhxtanh");
		man.AddComponent<Animator>();
		man.AddComponent<AudioSource>();
		Play_AnhxtanhScript manScript = man.AddComponent<Play_AnhxtanhScript>();
		manScript.anhxtanh_waiting = clips(2);
		manScript.anhxtanh_good = clips(2);
		manScript.anhxtanh_verygood = clips(1);
		manScript.anhxtanh_obsolute = clips(1);

		// TutorialSprite is handed to the game below. HandTutorial is not handed anywhere and is
		// found by name, as board does.
		GameObject tutorial = sprite("TutorialSprite", null).gameObject;
		sprite("HandTutorial", null).gameObject.AddComponent<HandTutorial>();

		// The collider's top edge is the board's bottom, where Play_BaseBottom puts the object.
		GameObject bottom = new GameObject("Play_BaseBottom");
		bottom.AddComponent<Play_BaseBottom>();
		BoxCollider2D ground = bottom.AddComponent<BoxCollider2D>();
		// With scale 1 the box spans y - 20 to y and x - 200 to x + 200 around the object; at y
		// -150 it covers -170 to -150, so its top edge sits at the object's y.
		ground.size = new Vector2(400f, 20f);
		ground.offset = new Vector2(0f, -10f);

		// GamePanel is built last, after every object it is handed. Its name is what panel looks
		// up, and SmallScoreManager and Play_BulletScriptManager sit on the same object.
		GameObject panel = new GameObject("GamePanel");
		Play_GamePanel game = panel.AddComponent<Play_GamePanel>();
		panel.AddComponent<SmallScoreManager>();
		panel.AddComponent<Play_BulletScriptManager>();
		game.TopPanel = top.gameObject;
		game.tableObject = table;
		game.AnhxtanhObject = man;
		game.tutorialSprite = tutorial;
		game.sound_WinnerPrefab = Resources.Load<GameObject>("Sound_Winner");
		game.sound_LosserPrefab = Resources.Load<GameObject>("Sound_Losser");
		game.sound_SelectTruePrefab = Resources.Load<GameObject>("Sound_SelectTrue");
		game.sound_DoneTarget = Resources.Load<GameObject>("Sound_DoneTarget");
		game.sound_Walking = Resources.Load<GameObject>("Sound_Walking");
	}

	public static void GameOver() {
		GameOver_MainCamera main = camera("Main Camera").gameObject.AddComponent<GameOver_MainCamera>();
		// The game-over texts and stars sit at the root.
		main.levelText = text("LevelText", null);
		main.highscoreText = text("HighScoreText", null);
		main.recentScoreText = text("ScoreText", null);
		main.targetScoreText = text("TargetText", null);
		main.starObject = sprite("Stars", null).gameObject;
		new GameObject("MenuButton").AddComponent<GameOver_MenuButton>();
		new GameObject("RankingButton").AddComponent<GameOver_RankingButton>();
		// Only ReplayButton and PlayNextButton are handed to the camera script; the other buttons
		// exist to be found or tapped by name.
		main.replayButton = new GameObject("ReplayButton");
		main.replayButton.AddComponent<GameOver_ReplayButton>();
		new GameObject("ShareButton").AddComponent<GameOver_ShareButton>();
		main.playNextButton = new GameObject("PlayNextButton");
		main.playNextButton.AddComponent<GameOver_playNextBtn>();
		GameOver_CanvasScript canvas = new GameObject("Canvas").AddComponent<GameOver_CanvasScript>();
		// The Canvas gets a UIButton, so "tap Canvas" runs closeDialog.
		canvas.gameObject.AddComponent<UIButton>().onClick = canvas.closeDialog;
	}

	/// <summary>No script of the project uses the help scene.</summary>
	public static void Help() {
		camera("Main Camera");
	}

	private static Camera camera(string name) {
		GameObject go = new GameObject(name);
		go.tag = "MainCamera";
		go.transform.position = new Vector3(0f, 0f, -10f);
		Camera camera = go.AddComponent<Camera>();
		// The view is 320 world units tall: if Screen.height were 640, one pixel would be 0.5
		// units. The z of -10 keeps the camera in front of objects at z 0.
		camera.orthographicSize = 160f;
		return camera;
	}

	private static SpriteRenderer sprite(string name, Transform parent) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go.AddComponent<SpriteRenderer>();
	}

	private static TextMesh text(string name, Transform parent) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.AddComponent<MeshRenderer>();
		return go.AddComponent<TextMesh>();
	}

	private static GameObject button(string name, GameObject parent, Action onClick) {
		GameObject go = new GameObject(name);
		// The parent must not be null, since its transform is read.
		go.transform.parent = parent.transform;
		go.AddComponent<UIButton>().onClick = onClick;
		return go;
	}

	private static AudioClip[] clips(int length) {
		AudioClip[] result = new AudioClip[length];
		for (int i = 0; i < length; i++) {
			// Every slot loads the same path, and Resources.Load gives back the same clip each
			// time, so all slots hold one object.
			result[i] = Resources.Load<AudioClip>("Sounds/silence");
		}
		return result;
	}
}
