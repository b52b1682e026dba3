/*
 * Shows the level's targets on the board from the shared level data. Start creates one prefab per
 * required number for board targets, or a single "done/total" counter for question or box targets.
 * Callers later swap a required number's sprite after a delay when it is reached, read its
 * position, or update the counter text. The counter and the number list exist only when their
 * target type is active.
 */
using UnityEngine;
using System.Collections;

public class Play_TableScript : MonoBehaviour {
	
	private int NUMBER_SIZE = 19;
	private int SEPARATE_NUMBER_LENGTH = 4;

	private Vector3 REQUIRE_SCALE_VECTOR;

	private Object requireNumberPrefab;
	private GameObject[] requireNumbers;
	private int requireNumLength;

	private GameObject requireQuestionObject;

	// Use this for initialization
	void Start () {
		// Each required number gets its own prefab copy, indexed as in
		// RecentGameData.numberRequire.
		if (RecentGameData.listLevelType[ConstantConfig.REQUIRE_BOARD]) {
			requireNumberPrefab = Resources.Load("TargetNumber");
			REQUIRE_SCALE_VECTOR = new Vector3(0.55f, 0.55f, 1f);
			requireNumLength = RecentGameData.numberRequire.Length;
			requireNumbers = new GameObject [requireNumLength];
			int separateLength = 0;
			for (int i=0; i<requireNumLength; i++) {
				requireNumbers[i] = createRequireNumber(requireNumberPrefab, i, RecentGameData.numberRequire[i], separateLength);
			}
		}

		if (RecentGameData.listLevelType[ConstantConfig.REQUIRE_QUESTION]
		    || RecentGameData.listLevelType[ConstantConfig.REQUIRE_BOX]) {
			// If both flags are set, the question total and the question sprite take precedence
			// over the box ones.
			int totalRequire = (RecentGameData.listLevelType[ConstantConfig.REQUIRE_QUESTION])
				? RecentGameData.questionRequire : RecentGameData.xRequire;
			requireNumberPrefab = Resources.Load("TargetNumber");
			string requireString = "0/" + totalRequire;
			REQUIRE_SCALE_VECTOR = new Vector3(0.55f, 0.55f, 1f);
			requireQuestionObject = createRequireQuestion(requireNumberPrefab, requireString);
		}
	}

	private GameObject createRequireQuestion(Object requireNumberPrefab, string requireText) {
		GameObject questionObject = (GameObject) Instantiate(requireNumberPrefab);
		questionObject.transform.parent = this.transform;
		questionObject.transform.localScale = REQUIRE_SCALE_VECTOR;

		Vector3 tempPosition = questionObject.transform.position;
		tempPosition.x = 60f;

		tempPosition.y = 120f;
		questionObject.transform.position = tempPosition;


		GameObject questionShapObject = questionObject.transform.GetChild(0).gameObject;
		Vector3 shapPosition = questionShapObject.transform.position;
		shapPosition.x = 35f;
		questionShapObject.transform.position = shapPosition;
		questionShapObject.transform.GetComponentInChildren<TextMesh>().text = requireText;

		string spritePath = RecentGameData.listLevelType[ConstantConfig.REQUIRE_QUESTION]
			? "Images/number_400" : "Images/number_500";
		Sprite sprite = Resources.Load<Sprite>(spritePath);
		questionObject.GetComponent<SpriteRenderer>().sprite = sprite;

		return questionObject;
	}

	private GameObject createRequireNumber(Object requireNumberPrefab, int position, int numberRequire, int separateLength) {
		GameObject requireNumberObject = (GameObject) Instantiate(requireNumberPrefab);
		requireNumberObject.transform.parent = this.transform;
		requireNumberObject.transform.localScale = REQUIRE_SCALE_VECTOR;
		
		// Numbers are 19 units apart, and every pair of numbers adds 4 more through integer
		// division. Positions 0 to 3 get x -1, 18, 41 and 60.
		separateLength = NUMBER_SIZE * position;
		separateLength = separateLength + position/2 * SEPARATE_NUMBER_LENGTH;
		// The position is set in world space after parenting, at a fixed y of 120.
		Vector3 tempPosition = new Vector3(separateLength - 1, 120, 10f);
		requireNumberObject.transform.position = tempPosition;
		requireNumberObject.GetComponentInChildren<TextMesh>().text = "" + numberRequire;
		requireNumberObject.GetComponentInChildren<TextMesh>().color = new Color(1f, 0.87f, 0.47f);
		return requireNumberObject;
	}

	/// <summary>
	/// Returns the world position without its z value; valid only when the board target list was
	/// built.
	/// </summary>
	public Vector2 getRequireVisiblePosition(int i) {
		return requireNumbers[i].transform.position;
	}

	public void eatedRequireNumber(int postion) {
		StartCoroutine(changeSpriteImage(postion, 1.9f));
	}
	
	/// <summary>
	/// The delay lets whatever plays on reaching the number finish before its sprite turns to the
	/// white version.
	/// </summary>
	private IEnumerator changeSpriteImage(int position, float delay) {
		yield return new WaitForSeconds(delay);
		Sprite sprite = Resources.Load<Sprite>("Images/NormalNumberWhite");
		requireNumbers[position].GetComponent<SpriteRenderer>().sprite = sprite;
	}

	public void changeQuestionRequire(int require, int total) {
		string reString = require + "/" + total;
		requireQuestionObject.GetComponentInChildren<TextMesh>().text = reString;
	}
}
