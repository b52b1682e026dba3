/*
 * Welcome scene setup: shows the banner and makes sure one in-play and one out-play music object
 * exist, reusing objects left from earlier loads. Each frame it compares
 * RecentGameData.isPlayMusic with the last value it saw and plays or pauses the out-play music
 * only when that flag changes.
 */
using UnityEngine;

public class Welcom_MainScript : MonoBehaviour {

	public GameObject MusicOutGamePrefab;
	public GameObject MusicInGamePrefab;
	private GameObject backgroundMusic;
	private GameMusic musicControler;
	
	private bool previosMusicStatus = false;
	private bool recentMusicStatus = false;
	
	// Use this for initialization
	void Start () {
		RecentGameData.showAllBanner(true);
		// These names match cloned prefab instances, so finding one means an earlier scene load
		// already created it.
		GameObject backgroundMusicInPlay = GameObject.Find("Music_BackgroundInPlay(Clone)");
		backgroundMusic = GameObject.Find("Music_BackgroundOutPlay(Clone)");
		if (backgroundMusicInPlay == null) {
			Instantiate(MusicInGamePrefab);
		}
		
		if (backgroundMusic == null) {
			backgroundMusic = (GameObject)Instantiate(MusicOutGamePrefab);
		}
		
		musicControler = (GameMusic)backgroundMusic.GetComponent(typeof(GameMusic));
		recentMusicStatus = RecentGameData.isPlayMusic;
		// Starting from false means that, if music is on, the first Update sees a change and
		// starts playback.
		previosMusicStatus = false;
	}
	
	//Update is called once per frame
	void Update () {
		recentMusicStatus = RecentGameData.isPlayMusic;
		
		if (recentMusicStatus != previosMusicStatus) {
			if (recentMusicStatus) {
				if (!musicControler.isPlaying) {
					musicControler.playMusic();
				}
			} else {
				if (musicControler.isPlaying) {
					musicControler.pauseMusic();
				}
			}
			previosMusicStatus = recentMusicStatus;
		}
	}
	
	private void unlockAllLevel() {
		// Runs for levels 1 through 40.
		for (int i = 1; i < 41; i++) {
			PlayerPrefs.SetInt("StarNumber_" + i, 4);
		}
		PlayerPrefs.SetInt("numberOfInvite", 0);
	}
}
