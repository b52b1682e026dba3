/*
 * Fills the top bar's text fields: level, target score, turns left, timer and board messages. The
 * level, target and turns are set once at start. The displayed score rolls up in steps toward
 * RecentGameData.recentScore, and callers push timer and board updates.
 */
using UnityEngine;

public class Play_TopPanel : MonoBehaviour {

	public TextMesh recentScoreText;
	public TextMesh targetScoreText;
	public TextMesh levelText;
	public TextMesh turnLeftText;
	public TextMesh timerText;

	public TextMesh boardText;
	public TextMesh boardResult;

	private int delayScore;
	private float timer;
	private float CountInterval = 0.05f;

	// Use this for initialization
	void Start () {
		delayScore = 0;
		timer = 0;

		this.setLevelNumber(RecentGameData.levelNumber);
		this.setTargetScoreView(RecentGameData.firstScore);
		this.setTurnLeftView(RecentGameData.totalTurn);
	}
	
	// Update is called once per frame
	void Update () {
		// The score climbs by 20 every 0.05 seconds while it is below the real score, so a
		// 1000-point score takes 50 steps, about 2.5 seconds.
		if (delayScore < RecentGameData.recentScore) {
			timer += Time.deltaTime;
			if (timer >= CountInterval) {
				delayScore += 20;
				updateScoreLable();
				timer = 0;
			}
		}
	}
	
	private void updateScoreLable() {
		string score = string.Empty;
		// Pads the score to at least three digits, so 40 shows as "040".
		if (delayScore < 100) {
			score = "00" + delayScore;
		} else if (delayScore < 1000) {
			score = "0" + delayScore;
		} else {
			score = string.Empty + delayScore;
		}
		recentScoreText.text = score;
	}

	public void setTargetScoreView(int targetScore) {
		string score;
		// Pads the target to at least four digits, so 5 shows as "0005".
		if (targetScore < 10) {
			score = "000" + targetScore;
		} else if (targetScore < 100) {
			score = "00" + targetScore;
		} else if (targetScore < 1000) {
			score = "0" + targetScore;
		} else {
			score = string.Empty + targetScore;
		}
		targetScoreText.text = score;
	}

	private void setLevelNumber(int levelNumber) {
		string levelString;
		// Level and turns are padded to two digits, so 7 shows as "07".
		if (levelNumber < 10) {
			levelString = "0" + levelNumber;
		} else {
			levelString = string.Empty + levelNumber;
		}
		levelText.text = levelString;
	}

	public void setTurnLeftView(int turnLeft) {
		string turnString;
		if (turnLeft < 10) {
			turnString = "0" + turnLeft;
		} else {
			turnString = string.Empty + turnLeft;
		}
		turnLeftText.text = string.Empty + turnString;
	}

	public void updateTimeView(float timeLeft) {
		// The cast applies to timeLeft first, so the division is whole-number division; 125.7
		// gives 2 minutes and 5 seconds, shown as "02:05".
		int minuteLeft = ((int) timeLeft/60);
		int secondLeft = (int) timeLeft - minuteLeft*60;
		string tString = string.Empty;
	
		if (minuteLeft < 10) {
			tString = tString + "0" + minuteLeft;
		} else {
			tString += minuteLeft;
		}
		tString += ":";
		if (secondLeft < 10) {
			tString = tString + "0" + secondLeft;
		} else {
			tString += secondLeft;
		}
		timerText.text = tString;
	}

	public void updateBoardText(string text) {
		boardText.text = text;
	}

	public void updateBoardResult(string text) {
		boardResult.text = text;
	}
}
