/*
 * Drives a board tile that shows a number or a special marker through a TextMesh and an Animator
 * state value. setNumber chooses the text and state, and it gives the tile a question or orange
 * type the first time a marker is set. addNumber changes the value with an up or down animation.
 * OnMouseOver highlights the tile, and the end of any touch returns it to the look that matches
 * its value.
 */
using UnityEngine;

public class Play_NumberScript : MonoBehaviour {

	private const string TRIGGER_IS_INSCREASE = "isIncrease";
	private const string TRIGGER_IS_DECREASE = "isDecrease";
	private const string ANIMATION_NUMBER_STATUS = "NumberStatus";

	private const int ANI_IS_DEFAULT = 0;
	private const int ANI_IS_SELECTED = 1;
	private const int ANI_IS_QUESTION = 2;
	private const int ANI_IS_X = 3;
	private const int ANI_IS_0 = 4;
	private const int ANI_IS_9 = 5;
	private const int ANI_IS_ORANGE = 6;

	// 0-Normal, 400-Question, 500-Orange
	public int numberType;
	private int visibleNumber;
	private TextMesh textMesh;
	private Animator animator;
	private SpriteRenderer myRenderer;

	// Use this for initialization
	void Awake () {
		// Awake runs as soon as the tile is instantiated, so these components are ready for a
		// setNumber call made straight after spawning.
		numberType = 0;
		visibleNumber = -1;
		textMesh = GetComponentInChildren<TextMesh>();
		animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		// A special tile that still shows its marker keeps its marker animation and skips the
		// reset below.
		if (numberType == ConstantConfig.CHAR_QUESTION || numberType == ConstantConfig.CHAR_ORANGE) {
			if (visibleNumber == ConstantConfig.CHAR_QUESTION || visibleNumber == ConstantConfig.CHAR_ORANGE) {
				return;
			}
		}

		for (int i = 0; i < Input.touchCount; ++i) {
			if (Input.GetTouch(i).phase == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled) {
				// Values 1 to 8 get the plain look, or the orange look on special tiles; 0 and 9
				// have their own states.
				if (visibleNumber > 0 && visibleNumber < 9) {
					if (numberType == ConstantConfig.CHAR_QUESTION || numberType == ConstantConfig.CHAR_ORANGE) {
						animator.SetInteger(ANIMATION_NUMBER_STATUS, ANI_IS_ORANGE);
					} else {
						animator.SetInteger(ANIMATION_NUMBER_STATUS, ANI_IS_DEFAULT);
					}
				} else if (visibleNumber == 0) {
					animator.SetInteger(ANIMATION_NUMBER_STATUS, ANI_IS_0);
				} else if (visibleNumber == 9) {
					animator.SetInteger(ANIMATION_NUMBER_STATUS, ANI_IS_9);
				}
			}
		}
	}

	void OnMouseOver() {
		if (visibleNumber > -1 && visibleNumber < 10) {
			animator.SetInteger(ANIMATION_NUMBER_STATUS, ANI_IS_SELECTED);
		}
	}

	/// <summary>
	/// Any non-positive change, zero included, fires the decrease trigger. For example, 3 with
	/// addNumber(-1) shows "2".
	/// </summary>
	public void addNumber(int incr) {
		if (incr > 0) {
			animator.SetTrigger (TRIGGER_IS_INSCREASE);
		} else {
			animator.SetTrigger (TRIGGER_IS_DECREASE);
		}
		visibleNumber += incr;
		textMesh.text = string.Empty + visibleNumber;
	}

	private void flipObject(GameObject flipObject){ 
	}

	public void setNumber(int number) {
		visibleNumber = number;
		string text = string.Empty;

		switch (number) {
		case 0:
			text = text + number;
			animator.SetInteger(ANIMATION_NUMBER_STATUS, ANI_IS_0);
			break;
		case 9:
			text = text + number;
			animator.SetInteger(ANIMATION_NUMBER_STATUS, ANI_IS_9);
			break;
		case ConstantConfig.CHAR_QUESTION:			
			// The type is taken from the marker only while it is still 0, so a tile that already
			// has a special type keeps it.
			if (numberType == 0) {
				numberType = ConstantConfig.CHAR_QUESTION;
			}
			animator.SetInteger(ANIMATION_NUMBER_STATUS, ANI_IS_QUESTION);
			break;
		case ConstantConfig.CHAR_ORANGE:
			if (numberType == 0) {
				numberType = ConstantConfig.CHAR_ORANGE;
			}
			animator.SetInteger(ANIMATION_NUMBER_STATUS, ANI_IS_X);
			break;
		// These three values leave the text empty.
		case BusinessCalculator.ANHXTANH_NUMBER:
			break;
		case BusinessCalculator.DOOR_NUMBER:
			break;
		case BusinessCalculator.NUCLEAR_NUMBER:
			break;
		default:
			text = text + number;
			break;
		}
		textMesh.text = text;

		// For special tiles, any value from 0 to 9 is shown with the orange state, which replaces
		// the 0 or 9 state set above.
		if (visibleNumber > -1 && visibleNumber < 10) {
			if (numberType == ConstantConfig.CHAR_QUESTION || numberType == ConstantConfig.CHAR_ORANGE) {
				animator.SetInteger(ANIMATION_NUMBER_STATUS, ANI_IS_ORANGE);
			}
		}
	}
}
