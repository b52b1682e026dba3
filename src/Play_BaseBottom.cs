/*
 * Moves the object to y = 52 minus the main camera's orthographicSize, with x and z zero.
 */
using UnityEngine;

public class Play_BaseBottom : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Vector3 position = new Vector3(0,-(Camera.main.orthographicSize*2f/2f)+52,0);
		transform.position = position;
	}
}
