// Stand-in for the game service plug-in's UM_GameServiceManager: sign-in always succeeds a frame later,
// leaderboards are best scores kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum UM_ConnectionState {
	UNDEFINED,
	CONNECTING,
	CONNECTED,
	DISCONNECTED
}

public class UM_GameServiceManager : SA_Singleton<UM_GameServiceManager> {

	public static event Action OnPlayerConnected = delegate {};

	private UM_ConnectionState connectionState = UM_ConnectionState.UNDEFINED;
	private Dictionary<string, int> bestScores = new Dictionary<string, int>();

	public UM_ConnectionState ConnectionSate {
		get { return connectionState; }
	}

	public void Connect () {
		connectionState = UM_ConnectionState.CONNECTING;
		Debug.Log("Game service: connecting");
	}

	// the sign-in finishes on a later frame, after the callers have subscribed
	void Update () {
		if (connectionState == UM_ConnectionState.CONNECTING) {
			connectionState = UM_ConnectionState.CONNECTED;
			Debug.Log("Game service: connected");
			OnPlayerConnected();
		}
	}

	public void SubmitScore (string leaderBoardId, int score) {
		int bestScore;
		if (!bestScores.TryGetValue(leaderBoardId, out bestScore) || score > bestScore) {
			bestScores[leaderBoardId] = score;
		}
		Debug.Log("Submit score " + score + " to " + leaderBoardId);
	}

	public void ShowLeaderBoardUI (string leaderBoardId) {
		int bestScore;
		bestScores.TryGetValue(leaderBoardId, out bestScore);
		Debug.Log("Leaderboard " + leaderBoardId + ": best score " + bestScore);
	}
}
