using UnityEngine;
using System.Collections;

/// <summary>
/// Plays its clip once, then destroys its own object after the clip's length.
/// </summary>
public class Sound_SelectTrue : MonoBehaviour {
	// Use this for initialization
	void Start () {
		audio.Play();
		StartCoroutine(SoundEnd());
	}


	//destroy my selft when theo sound finished
	IEnumerator SoundEnd() {
		yield return new WaitForSeconds(audio.clip.length);
		Destroy(gameObject);
	}
}
