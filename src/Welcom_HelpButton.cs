using UnityEngine;

public class Welcom_HelpButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Loads scene index 4, the same scene the play button opens as help.
	/// </summary>
	private void OnMouseDown() {
		Application.LoadLevel(4);
	}
}
