/*
 * On tap, starts the next level unless it is 21, which needs a stored numberOfInvite above 4;
 * otherwise scene 1 loads.
 */
using UnityEngine;

public class GameOver_playNextBtn : MonoBehaviour {

	void OnMouseDown(){
		int nextLevel = RecentGameData.levelNumber + 1;
		if (nextLevel != 21) {
					playLevel(nextLevel);
		} else {
			int numberOfInvite = PlayerPrefs.GetInt ("numberOfInvite");
			if (numberOfInvite > 4) {
				playLevel(nextLevel);
			} else {
			//show Finish Panel
			Application.LoadLevel(1);
			}
		}
	}
	void playLevel(int level){
		BusinessCalculator.initialGameData (RecentGameData.levelNumber + 1);
		Application.LoadLevel(2);
	}
}
