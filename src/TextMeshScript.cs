/*
 * On Awake, copies the parent renderer's sorting layer and sets sorting order 5.
 */
using UnityEngine;

public class TextMeshScript : MonoBehaviour {

	void Awake () {
		renderer.sortingLayerID = transform.parent.renderer.sortingLayerID;
		renderer.sortingOrder = 5;
	}
}
