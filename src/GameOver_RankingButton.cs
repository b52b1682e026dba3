/*
 * Opens the level's leaderboard on tap, first submitting the recent score; the board id is a
 * platform-specific prefix plus the level number. When not connected, it connects and waits for
 * the service's static OnPlayerConnected event.
 */
using UnityEngine;

public class GameOver_RankingButton : MonoBehaviour 
{
	
	/// <summary>
	/// Default prefix, kept on platforms other than Android and iPhone.
	/// </summary>
	private string LEADER_BOARD_ID = "numberPuzzle_LB_";
	
	// Use this for initialization
	void Start (){
		initLeaderBoard();
	}
	void initLeaderBoard(){
		string currentPlatform = string.Empty;
		
		if (Application.platform == RuntimePlatform.Android) {
			currentPlatform = "Android";
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			currentPlatform = "IPhonePlayer";
		} else {
			print("Google score: not supported platform: " + Application.platform);
		}
		
		if(currentPlatform != null && currentPlatform.Length > 0) {
			// Replaces the prefix with the value LeaderBoardResource gives for this platform and
			// level; the level number is still appended afterwards when the id is used.
			LEADER_BOARD_ID = LeaderBoardResource.getLeaderBoardId(currentPlatform, RecentGameData.levelNumber);
		}
	}
	
	void OnMouseDown(){
		print("show leader board: " + UltimateMobileSettings.Instance.GetLeaderboardById(LEADER_BOARD_ID + "" + RecentGameData.levelNumber).AndroidId);
		
		if(SA_Singleton<UM_GameServiceManager>.instance.ConnectionSate == UM_ConnectionState.CONNECTED){
			onGooglePlayConnected();
		}else{
			SA_Singleton<UM_GameServiceManager>.instance.Connect();
			// Added after Connect, once however often it is tapped, and removed with the button.
			UM_GameServiceManager.OnPlayerConnected -= onGooglePlayConnected;
			UM_GameServiceManager.OnPlayerConnected += onGooglePlayConnected;
		}
	}
	
	/// <summary>
	/// The event is static, so removing the handler here stops it firing on a destroyed button.
	/// </summary>
	void OnDestroy(){
		UM_GameServiceManager.OnPlayerConnected -= onGooglePlayConnected;
	}
	
	void onGooglePlayConnected(){
		
		// The score goes in before the board opens, both under the same id.
		submitScoreToLeaderBoard();
		
		showLeaderBoard ();
	}
	
	void showLeaderBoard(){
		print("show leader board: " + LEADER_BOARD_ID + "" + RecentGameData.levelNumber);
		SA_Singleton<UM_GameServiceManager>.instance.ShowLeaderBoardUI (LEADER_BOARD_ID + "" + RecentGameData.levelNumber);
	}
	
	void submitScoreToLeaderBoard() {
		
		print("submit Score to leader_board_id: " + LEADER_BOARD_ID + "" + RecentGameData.levelNumber);
		SA_Singleton<UM_GameServiceManager>.instance.SubmitScore(LEADER_BOARD_ID + "" + RecentGameData.levelNumber,RecentGameData.recentScore);
	}
	
}
