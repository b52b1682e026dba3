using UnityEngine;

public class GameOver_MenuButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Loads scene index 2 on tap, so it depends on build order.
	/// </summary>
	void OnMouseDown(){
		Application.LoadLevel (2);
	}
}
