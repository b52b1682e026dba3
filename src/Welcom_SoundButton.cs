/*
 * Toggles the shared sound flag on click and swaps the button sprite to match the new state, which
 * Start also sets.
 */
using System;
using UnityEngine;

public class Welcom_SoundButton : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
		bool isPlaySound = RecentGameData.isPlaySound;
		updateButtonSprite(isPlaySound);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnMouseDown()
	{
		bool isPlaySound = RecentGameData.switchPlaySound();
		updateButtonSprite(isPlaySound);
	}
	
	private void updateButtonSprite(bool isPlaySound) {
		// The bool is written as "True" or "False", giving Images/Sound_True or
		// Images/Sound_False.
		String spriteName = "Images/Sound_" + isPlaySound;
		Sprite sprite = Resources.Load(spriteName,
				typeof(Sprite)) as Sprite;
		if (sprite != null) {
			this.GetComponent<SpriteRenderer>().sprite = sprite;
		} else {
			Debug.Log("Not found Sprite resource: " + spriteName);
		}
	}
}
