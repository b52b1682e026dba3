/*
 * Makes a ghost play an animation every 7 seconds and show a speech bubble for 1.6 seconds. Update
 * counts the time and sets a flag that a coroutine clears later. OnGUI draws the bubble as an
 * immediate-mode button above the ghost's screen position while the flag is set.
 */
using UnityEngine;
using System.Collections;

public class Play_NumberGhostScript : MonoBehaviour {

	public const int GHOST_ANIMATION = 0;
	public const int GHOST_IDLE = 1;

	public Texture2D textImage; 
	private Vector2 textPosition;
	private float waitingTime;
	private Animator animator;
	private bool isShowText;

	/// <summary>
	/// Sized from the screen width in Start, e.g. 1080 wide gives a 324 by 108 bubble.
	/// </summary>
	private int BACKGROUND_W;
	private int BACKGROUND_H;
	private int WAITING_TIME = 7; // giay


	private string text = "I'm Handsome !";
	private GUIContent content = new GUIContent();
	public static Font TEXT_FONT;

	// Use this for initialization
	void Start () {
		BACKGROUND_W = (int) (Screen.width * 0.3);
		BACKGROUND_H = (int) (Screen.width * 0.1);
		// The font is static, so each instance's Start reloads it into one shared field.
		TEXT_FONT = Resources.Load<Font>("upcib");
		animator = GetComponent<Animator>();
		textPosition = Camera.main.WorldToScreenPoint(transform.position);
		// GUI coordinates start at the top of the screen, so the screen y is flipped, then moved
		// 150 pixels further up.
		textPosition.y = Screen.height - textPosition.y - 150;
		content.text = text;
	}
	
	// Update is called once per frame
	void Update () {
		waitingTime += Time.deltaTime;
		if (waitingTime >= WAITING_TIME) {
			waitingTime = 0; // re-setup
			updateAnimation(GHOST_ANIMATION);
			showGhostText();
		}
	}

	private void showGhostText() {
		isShowText = true;
		StartCoroutine(hideGhostText(1.6f));
	}

	private void OnGUI() {
		if (isShowText) {
			// These lines change the shared GUI.skin button style, so any other button drawn with
			// that skin gets the same look. The font size is 5% of screen width, for example 54 on
			// a 1080-wide screen.
			GUI.skin.button.normal.background = textImage;
			GUI.skin.button.font = TEXT_FONT;
			GUI.skin.button.fontSize = (int) (Screen.width * 0.05f);
			GUI.skin.button.fontStyle = FontStyle.Bold;
			GUI.skin.button.normal.textColor = Color.black;
			GUI.skin.button.alignment = TextAnchor.MiddleCenter;
			GUI.Button(new Rect(textPosition.x, textPosition.y, BACKGROUND_W, BACKGROUND_H), content);
		}
	}

	
	public void updateAnimation(int animationType) {
		switch (animationType) {
		case GHOST_ANIMATION:
			animator.SetTrigger ("isAnimation");
			break;
		case GHOST_IDLE:
			animator.SetTrigger ("isDefault");
			break;
		}
	}

	private IEnumerator hideGhostText(float delay) {
		yield return new WaitForSeconds(delay);
		isShowText = false;
	}
}
