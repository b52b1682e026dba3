/*
 * Pools score popups. Start loads the prefab from Resources and creates OBJECT_LENGTH copies,
 * caching their scripts. ShowSmallScore hands the text to the first popup that is not showing, and
 * if every popup is busy, nothing is shown.
 */
using System;
using UnityEngine;

public class SmallScoreManager : MonoBehaviour {
	
	UnityEngine.Object smallScorePrefab = null;
	
	GameObject[] smallScoreObject = null;
	
	SmallScoreScript[] smallScoreScript = null;
	
	/// <summary>
	/// Read only in Start, so a change in the inspector must happen before Start to resize the
	/// pool.
	/// </summary>
	public int OBJECT_LENGTH = 3;

	// Use this for initialization
	void Start () {
		
		smallScorePrefab = Resources.Load("SmallScore");
		if (smallScorePrefab != null) {
			
			//creat all the prefabs
			smallScoreObject = new GameObject[OBJECT_LENGTH];
			smallScoreScript = new SmallScoreScript[OBJECT_LENGTH];
			
			for (int i = 0; i < OBJECT_LENGTH; i++) {
				smallScoreObject[i] = createSmallScore(new Vector3(0, 0, 0));
				// The script is cached so ShowSmallScore can poll isShowing without a component
				// lookup on each call.
				smallScoreScript[i] = (SmallScoreScript)smallScoreObject[i].GetComponent(typeof(SmallScoreScript));
			}

		} else {
			Debug.Log("Cannot found frefab:  SmallScore");
		}
	}
	
	public void ShowSmallScore(Vector3 position, String scoreText) {
		for (int i = 0; i < OBJECT_LENGTH; i++) {
			if (!smallScoreScript[i].isShowing()) {
				smallScoreScript[i].CreateScoreText(position, scoreText);
				break;
			}
		}		
	}
	
	private GameObject createSmallScore(Vector3 positionVector) {
		GameObject scoreObject = (GameObject)Instantiate(smallScorePrefab, positionVector, Quaternion.identity);
		return scoreObject;
	}
}
