/*
 * Tapping reloads scene index 2 through Application.LoadLevel.
 */
using UnityEngine;

public class GameOver_ReplayButton : MonoBehaviour {

	void OnMouseDown(){
		Application.LoadLevel (2);
	}
}
