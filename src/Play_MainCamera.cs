/*
 * When music is on, pauses the out-of-play background music if it is running and starts the
 * in-play music, looking up both music objects by their clone names, then lets the screen sleep
 * after 60 seconds idle.
 */
using UnityEngine;

public class Play_MainCamera : MonoBehaviour {

	private const int DELAY_SHOW_AD = 3;

	 GameObject InGameMusic;


	 GameMusic musicControler;

	bool previosMusicStatus;
	bool recentMusicStatus;
	public Play_MainCamera() {
	}

	void Start ()
	{
		if (RecentGameData.isPlayMusic) {
			GameObject outPlayMusic = GameObject.Find ("Music_BackgroundOutPlay(Clone)");
			if (outPlayMusic != null) {
				GameMusic outPlayControler = outPlayMusic.GetComponent<GameMusic> ();
				if (outPlayControler.isPlaying) {
					outPlayControler.pauseMusic();
				}
			}
			InGameMusic = GameObject.Find("Music_BackgroundInPlay(Clone)");
			if(InGameMusic != null) {
				musicControler = InGameMusic.GetComponent<GameMusic>();
				if(!musicControler.isPlaying) {
					musicControler.playMusic();
				}
			}
		}
		recentMusicStatus = RecentGameData.isPlayMusic;
		previosMusicStatus = false;
		Screen.sleepTimeout = 60;
	}
}
