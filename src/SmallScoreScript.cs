/*
 * A floating red score label drawn with OnGUI. CreateScoreText places the label at the screen
 * point of a world position, marks it as showing and starts a coroutine that clears the flag after
 * ALIVE_TIME. While the label is showing, Update moves it 4 pixels up per frame and counts down,
 * switching from the small to the big font once less than a second remains.
 */
using UnityEngine;
using System.Collections;

public class SmallScoreScript : MonoBehaviour {

	private float ALIVE_TIME = 1.3f;
	private float counter = 0;
	private GUIContent content;
	private int BACKGROUND_W;
	private int BACKGROUND_H;
	private int labelSize;
	private int LABEL_SMALL_SIZE;
	private int LABEL_BIG_SIZE;
	private Vector2 textPosition;
	private bool isShowScore = false;
	
	/// <summary>
	/// Static, so every instance shares one font, and each instance's Start loads it again.
	/// </summary>
	public static Font TEXT_FONT;
	
	// Use this for initialization
	void Start () {
		
		TEXT_FONT = Resources.Load<Font>("upcib");
		// All sizes scale with screen width; at 1080 pixels the box is 432 by 216, the small font
		// is 75 and the big font is 108.
		BACKGROUND_W = (int)(Screen.width * 0.4);
		BACKGROUND_H = (int)(Screen.width * 0.2);

		LABEL_SMALL_SIZE = (int)(Screen.width * 0.07f);
		LABEL_BIG_SIZE = (int)(Screen.width * 0.1f);
		labelSize = LABEL_BIG_SIZE;
		
		isShowScore = false;
		content = new GUIContent();
	}
	
	public bool isShowing() {
		return isShowScore;
	}
	
	// Update is called once per frame
	public void Update () {
		if (isShowScore) {
			counter -= Time.deltaTime;
			textPosition.y -= 4;
			// With ALIVE_TIME at 1.3, the counter drops below 1 about 0.3 seconds after the label
			// appears.
			if (labelSize != LABEL_BIG_SIZE && counter < 1) {
				labelSize = LABEL_BIG_SIZE;
			}
		}
	}
	
	public void CreateScoreText(Vector3 positionVector, string textScore) 
	{
		textPosition = Camera.main.WorldToScreenPoint(positionVector);
		// GUI y runs downward, so screen y is flipped against the screen height and raised 100
		// pixels.
		textPosition.y = Screen.height - textPosition.y - 100;
		counter = ALIVE_TIME;
		labelSize = LABEL_SMALL_SIZE;
		isShowScore = true;
		content.text = textScore;
		
		// Each call starts a separate coroutine, and the pool only reuses labels that are not
		// showing.
		StartCoroutine(hideScoreText(ALIVE_TIME));
	}
	
	//hide the score text after the delay
	IEnumerator hideScoreText(float delay) {
		yield return new WaitForSeconds(delay);
		isShowScore = false;
	}

	void OnGUI()
	{
		if(isShowScore) {	
			// GUI.skin is shared by every OnGUI caller, so these label settings stay in effect
			// after this draw.
			GUI.skin.label.fontSize = labelSize;
			GUI.skin.label.font = TEXT_FONT;
			GUI.skin.label.fontStyle = FontStyle.Bold;
			GUI.skin.label.normal.textColor = Color.red;
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			GUI.Label(new Rect(textPosition.x, textPosition.y, BACKGROUND_W, BACKGROUND_H), content);
		}
	}
}
