using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Unity adds a MeshCollider to any object that gets this component.
/// </summary>
[RequireComponent(typeof(MeshCollider))]
public class SwipeControler : MonoBehaviour {		
	
	private const int LOAD_LEFT_SIDE = 0;
	private const int LOAD_RIGHT_SIDE = 1;
	
	private List<Vector3> touchPositions = new List<Vector3>();
	
	private Vector3 fp;   //First touch position
    private Vector3 lp;   //Last touch position	
	private float dragDistance;  //minimum distance for a swipe to be registered
	
	private Vector3 screenPoint;
	private Vector3 offset;
	private Vector3 beganPosition;  //the strip's position when the touch began
		
	void Start ()
	{
		// The threshold is 20% of screen height, e.g. 384 pixels on a 1920-high screen.
		dragDistance = Screen.height * 20 / 100;
	}
	
	void Update()
	{
		foreach (Touch touch in Input.touches) {
		 	if (touch.phase == TouchPhase.Began) {
				fp = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,
				Input.mousePosition.y,screenPoint.z));
				beganPosition = transform.position;
				touchPositions.Clear();
		 	}
			if (touch.phase == TouchPhase.Moved) {	
				touchPositions.Add(touch.position);
				
				// Compares fp and lp as earlier events left them, before replacing them with the
				// last two recorded positions.
				if (touchPositions.Count > 1 && Mathf.Abs(lp.x - fp.x) > Mathf.Abs(lp.y - fp.y)) {		
					fp = touchPositions[touchPositions.Count-2];
					lp = touchPositions[touchPositions.Count-1];
					
					// A rightward step moves the object along world x by the pixel delta. A
					// leftward step calls moveNextFrame.
					if(lp.x > fp.x) {
						var trans = transform.position;
						trans.x += lp.x - fp.x;
						transform.position = trans;
					}else {
						Debug.Log("Left Swipe");
						moveNextFrame(LOAD_RIGHT_SIDE);
					}
				}
		 	}
		 	// On release, measures from the first recorded position to the last. Within
		 	// dragDistance on both axes, it counts as no swipe.
		 	if (touch.phase == TouchPhase.Ended && touchPositions.Count > 0) {
				fp = touchPositions[0];
				lp = touchPositions[touchPositions.Count-1];
				if (Mathf.Abs(lp.x - fp.x) <= dragDistance 
						&& Mathf.Abs(lp.y - fp.y) <= dragDistance) {
					backOldFrame();
				}
		 	}
		}
	}
 
	private void moveNextFrame(int side) {
		// One screen width in world units from where the touch began, so a swipe moves one frame;
		// the frame on the right comes in as the strip moves left.
		float frameWidth = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, screenPoint.z)).x - Camera.main.ScreenToWorldPoint(new Vector3(0, 0, screenPoint.z)).x;
		transform.position = beganPosition + new Vector3(side == LOAD_RIGHT_SIDE ? -frameWidth : frameWidth, 0, 0);
	}
	
	private void backOldFrame() {
		
		transform.position = beganPosition;
	}
}
