/*
 * Fills the game-over screen from static RecentGameData on start: level label, padded scores, star
 * sprite and which buttons show. It then pauses in-play music, resumes out-of-play music if
 * enabled, and submits the recent score when already connected. showLeaderBoard and
 * OnPlayerConnected form a separate connect-then-show path.
 */
using UnityEngine;
public class GameOver_MainCamera : MonoBehaviour {

	private float STARS_WIDTH;
	private float STARS_HEIGHT;

	private GameObject OutGameMusic;
	private GameMusic musicControler;

	public TextMesh levelText;
	public TextMesh highscoreText;
	public TextMesh recentScoreText;
	public TextMesh targetScoreText;
	public GameObject starObject;

	public GameObject playNextButton;
	public GameObject replayButton;

	// Use this for initialization
	void Start () {
		RecentGameData.showAllBanner (true);
		showLevelText (RecentGameData.levelNumber);
		showHighscoreText (RecentGameData.highScore);
		showStarNumber (RecentGameData.starNumber);
		showTargetScoreText (RecentGameData.firstScore);
		// With no recent score and one to three stars, the high score fills the recent slot
		// instead; for example stars 2, recent 0, high 350 shows "0350".
		if (RecentGameData.recentScore == 0 && RecentGameData.starNumber > 0 && RecentGameData.starNumber < 4) {
			showRecentScoreText (RecentGameData.highScore);
		} else {
			showRecentScoreText (RecentGameData.recentScore);
		}
		// Star counts outside one to three, such as 0, hide the play-next button and move the
		// replay button to x = 0, keeping its y and z.
		if (RecentGameData.starNumber < 1 || RecentGameData.starNumber > 3) {
			playNextButton.SetActive (false);
			Vector3 vec3 = replayButton.transform.position;
			vec3.x = 0f;
			replayButton.transform.position = vec3;
		}
		initMusic();
		// Submits only when already connected; no connection attempt is made from here.
		if (SA_Singleton<UM_GameServiceManager>.instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
			SA_Singleton<UM_GameServiceManager>.instance.SubmitScore("LEADER_BOARD_ID",RecentGameData.recentScore);
		}
	}
	void  initMusic (){
				// Unity names spawned copies with a "(Clone)" suffix, so these lookups find the
				// instantiated music objects.
				GameObject gameObjectPlayGame = GameObject.Find ("Music_BackgroundInPlay(Clone)");
				if (gameObjectPlayGame != null) {
						GameMusic inGameMusic = (GameMusic)gameObjectPlayGame.GetComponent (typeof(GameMusic));
						inGameMusic.pauseMusic ();
				} else {
						Debug.Log ("InGameMusic not Found in PlayGame");
				}
		OutGameMusic = GameObject.Find ("Music_BackgroundOutPlay(Clone)");
		if (OutGameMusic != null) {
			musicControler = (GameMusic)OutGameMusic.GetComponent (typeof(GameMusic));
			// The out-of-play track starts only if it is not already playing and the player's
			// music setting is on.
			if (!musicControler.isPlaying && RecentGameData.isPlayMusic) {
				musicControler.playMusic ();
			}
		}
	}
	void showLeaderBoard(){		
		// Undefined or disconnected triggers a connect and waits for OnPlayerConnected; any other
		// state shows the board at once.
		if (SA_Singleton<UM_GameServiceManager>.instance.ConnectionSate == UM_ConnectionState.UNDEFINED || SA_Singleton<UM_GameServiceManager>.instance.ConnectionSate == UM_ConnectionState.DISCONNECTED) {
			SA_Singleton<UM_GameServiceManager>.instance.Connect ();
			UM_GameServiceManager.OnPlayerConnected += OnPlayerConnected;
		} else {
			OnPlayerConnected();
		}
	}
	
	void OnPlayerConnected() {
		Debug.Log ("Player Connected");
		SA_Singleton<UM_GameServiceManager>.instance.ShowLeaderBoardUI ("LEADER_BOARD_ID");
	}
	void showStarNumber(int starNumber){
		// A star count of 3 loads "Images/starNumber_3"; a missing sprite leaves the renderer with
		// no sprite.
		Sprite imageStar = Resources.Load("Images/starNumber_" + starNumber,typeof(Sprite)) as Sprite;
		starObject.GetComponent<SpriteRenderer>().sprite = imageStar;
	}
	void showLevelText(int level){
		string levelString = "LEVEL ";
		// Single digits get a leading zero: 7 gives "LEVEL 07", 12 gives "LEVEL 12".
		if(level < 10){
			levelString += "0" + level;
		}else {
			levelString += "" + level;
		}
		levelText.text = levelString;
	}
	void showHighscoreText(int highScore){
		string highScoreString = string.Empty;
		// Pads to four digits: 5 becomes "0005", 42 becomes "0042", 250 becomes "0250".
		if (highScore < 10) {
			highScoreString += "000" + highScore;
		} else if (highScore < 100) {
			highScoreString += "00" + highScore;
		} else if (highScore < 1000) {
			highScoreString += "0" + highScore;
		} else {
			highScoreString +=  "" + highScore;
		}
		highscoreText.text = highScoreString;
	}
	void showRecentScoreText(int recentScore){
		string recentScoreString = string.Empty;
		if (recentScore < 10) {
			recentScoreString += "000" + recentScore;
		} else if (recentScore < 100) {
			recentScoreString += "00" + recentScore;
		} else if (recentScore < 1000) {
			recentScoreString += "0" + recentScore;
		} else {
			recentScoreString +=  "" + recentScore;
		}
		recentScoreText.text = recentScoreString;
	}
	/// <summary>
	/// Same four-digit padding after the prefix: 75 gives "TARGET: 0075".
	/// </summary>
	void showTargetScoreText(int targetScore){
		string targetString = "TARGET: ";
		if (targetScore < 10) {
			targetString += "000" + targetScore;
		} else if (targetScore < 100) {
			targetString += "00" + targetScore;
		} else if (targetScore < 1000) {
			targetString += "0" + targetScore;
		} else {
			targetString +=  "" + targetScore;
		}
		targetScoreText.text = targetString;
	}
}
