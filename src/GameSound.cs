/*
 * Plays the attached audio once on start, then destroys its GameObject after the clip's length.
 */
using UnityEngine;
using System.Collections;

public class GameSound : MonoBehaviour {

	// Use this for initialization
	void Start () {
		audio.Play ();
		StartCoroutine (SoundEnd ());
	}
	
	IEnumerator SoundEnd(){
		yield return new WaitForSeconds(audio.clip.length);
		Destroy (this.gameObject);
	}
}
