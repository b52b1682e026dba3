using UnityEngine;

/// <summary>
/// The tutorial hand: slides over the highlighted cells, first to last, and starts again until its
/// object is destroyed.
/// </summary>
public class HandTutorial : MonoBehaviour {

	private const float MOVE_TIME = 0.5f; // giay, from one cell to the next

	private Vector3[] handPositions;
	private int positionIndex;
	private float movingTime;

	public void setHandPosition(Vector3[] positions) {
		handPositions = positions;
		positionIndex = 0;
		movingTime = 0;
		transform.position = positions[0];
	}

	// Update is called once per frame
	void Update () {
		if (handPositions == null) {
			return;
		}
		movingTime += Time.deltaTime;
		if (movingTime >= MOVE_TIME) {
			movingTime = 0;
			positionIndex++;
			// at the last cell, back to the first
			if (positionIndex >= handPositions.Length - 1) {
				positionIndex = 0;
			}
		}
		int nextIndex = (positionIndex + 1) % handPositions.Length;
		transform.position = Vector3.Lerp(handPositions[positionIndex], handPositions[nextIndex], movingTime / MOVE_TIME);
	}
}
