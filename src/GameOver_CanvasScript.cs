using UnityEngine;

/// <summary>
/// Only logs when closeDialog is called; Start and Update are empty.
/// </summary>
public class GameOver_CanvasScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void closeDialog(){
		Debug.Log ("Clicked close !!! ");
	}
}
