using UnityEngine;

public class BaseBottomScript : MonoBehaviour {

	
	void Start () {
        // Half the camera height downward puts this object at the bottom edge of the view.
        Vector3 pos = new Vector3(0, -(Camera.main.orthographicSize*2)/2f, 0);
        this.transform.position = pos;
	}
	
	void Update () {
	
	}
}
