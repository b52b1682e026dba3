using UnityEngine;
using System.Collections;

/// <summary>
/// The man walking to the door (prefab number_100).
/// </summary>
public class Play_AnhxtanhNumberScript : MonoBehaviour {

	public const int ANHXTANH_STEP = 0;
	public const int ANHXTANH_GHOST = 1;
	public const int ANHXTANH_DOOR = 2;

	private Animator animator;

	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
	}

	public void updateAnhxtanhNumberAnimation(int status) {
		switch (status) {
		case ANHXTANH_STEP:
			animator.SetTrigger ("isMoving");
			break;
		case ANHXTANH_GHOST:
			animator.SetTrigger ("isDead");
			break;
		case ANHXTANH_DOOR:
			animator.SetTrigger ("isDoor");
			break;
		}
	}
}
