/*
 * Toggles the shared music flag on click and shows the matching sprite, which is also set in
 * Start.
 */
using System;
using UnityEngine;

public class Welcom_MusicButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		bool isPlayMusic = RecentGameData.isPlayMusic;
		updateButtonSprite(isPlayMusic);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnMouseDown()
	{
		bool isPlayMusic = RecentGameData.swichPlayMusic();
		updateButtonSprite(isPlayMusic);
	}
	
	private void updateButtonSprite(bool isPlayMusic) {
		// Concatenating a bool gives "True" or "False", so the sprite paths are Images/Music_True
		// and Images/Music_False.
		String spriteName = "Images/Music_" + isPlayMusic;
		Sprite sprite = Resources.Load(spriteName,
				typeof(Sprite)) as Sprite;
		if (sprite != null) {
			this.GetComponent<SpriteRenderer>().sprite = sprite;
		} else {
			Debug.Log("Not found Sprite resource: " + spriteName);
		}
	}
}
