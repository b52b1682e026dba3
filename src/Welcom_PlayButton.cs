/*
 * On click, plays the click sound if sound is on and counts launches in PlayerPrefs. The count
 * also feeds RecentGameData.loginCount for tutorial checks.
 */
using UnityEngine;

public class Welcom_PlayButton : MonoBehaviour {
	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	private void initialSelectLevelScene() {
		Application.LoadLevel(1);
	}
	
	private void initialHelpScene() {
		Application.LoadLevel(4);
	}
	
	void OnMouseDown()
	{	
		if (RecentGameData.isPlaySound) {
			audio.Play();
		}
		
		RecentGameData.loginCount = PlayerPrefs.GetInt("LoginCount"); 
		// Stored counts 0, 1 and 2 open scene 4 and add one; after that the count stays at 3 and
		// scene 1 opens.
		if (RecentGameData.loginCount < 3) {
			PlayerPrefs.SetInt("LoginCount", RecentGameData.loginCount + 1);
			initialHelpScene();
		} else {
			initialSelectLevelScene();
		}
	}
		
}
