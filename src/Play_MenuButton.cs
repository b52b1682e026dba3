/*
 * Builds and runs the in-game pause dialog, which lists the level's targets. At start it creates
 * UI Text and Image rows under pauseDialog at runtime: play instructions for level 21, otherwise
 * one row per active target type. It then closes the dialog. Tapping the object opens the dialog
 * only while some target is unfinished. Opening freezes time, sets the shared pause flag, shows
 * banners and colours finished targets green. Closing undoes all of that, and both directions hide
 * or restore the game panel and tutorial objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class Play_MenuButton : MonoBehaviour {

	public const bool DIALOG_TYPE_NOTIFY = true;
	public const bool DIALOG_TYPE_PAUSE = false;

	private const int LayerUI = 5;
	private Font TEXT_FONT;

	private const int LABEL_WIDTH = 400;
	private const int LABEL_HEIGHT = 70;
	/// <summary>
	/// Row origin for the text; initLevelInstruction and initLeveRequire each reset it so their
	/// rows line up differently.
	/// </summary>
	private int LABEL_POS_X = -200;
	private int FIRST_POS_Y = -120;

	private const int IMAGE_WIDTH = 60;
	private const int IMAGE_HEIGHT = 60;
	private const int IMAGE_POS_X = -280;

	private Vector2 ANCHORS_VECTOR = new Vector2(0.5f, 0.5f);
	private Vector2 PIVOT_VECTOR = new Vector2(0f, 0f);
	private Vector2 LOCAL_SCALE_VECTOR = new Vector3(1f, 1f, 1f);
	private Vector2 SIZE_DELTA_VECTOR = new Vector2(LABEL_WIDTH, LABEL_HEIGHT);
	private Color COLOR_BLACK = new Color(0f,0f,0f);
	private Color COLOR_GREEN = new Color(0f, 1f/2, 0f);

	private GameObject gamePanel;
	private GameObject tutorialPanel;
	private GameObject tutorialHand;
	public GameObject pauseDialog;
	private bool isDialogVisible;

	private Image[] checkListImages;
	private Text[] checkListTexts;

	public GameObject backButton;
	public GameObject resumButton;
	public GameObject playButton;

	/// <summary>
	/// Counts calls to switchDialogVisible; level 21 uses it to swap its instruction text for the
	/// target list.
	/// </summary>
	private int showCounter;

	// Use this for initialization
	void Start () {
		TEXT_FONT = Resources.Load<Font>("upcib");

		showCounter = 0;
		if (RecentGameData.levelNumber == 21) {
			initLevelInstruction();
		} else {
			initLeveRequire ();
		}
		// Runs the full close path so the game starts unpaused, at normal time scale, with the
		// dialog hidden.
		closeDialog();
	}

	private void initLevelInstruction() {
		LABEL_POS_X = -310;
		FIRST_POS_Y = -150;

		// Rows are filled from index 3 down to 0. Higher positions sit higher on screen, so rule 1
		// ends up on top at y 60 and the warning at the bottom at y -150.
		checkListTexts = new Text[4];
		checkListTexts[3] = createNewUIText(3, "1. Match 3-4 numbers: all number will inscrease by 1");
		checkListTexts[2] = createNewUIText(2, "2. Match 5-6 numbers: all number will unchange");
		checkListTexts[1] = createNewUIText(1, "3. Match 7 numbers: all numbers will decrease by 1");
		checkListTexts[0] = createNewUIText(0, "Dont let any number inscrease to 10");
	}

	private void initLeveRequire() {
		LABEL_POS_X = -200;
		FIRST_POS_Y = -120;
		// Removes only the Text components of the earlier list before it is rebuilt.
		if (checkListTexts != null) {
			for(int i=0; i<checkListTexts.Length; i++) {
				Destroy(checkListTexts[i]);
			}
		}
		
		// The first pass counts the active target types to size the arrays. The second pass fills
		// them, so rows are packed without gaps: if only types 1 and 3 are on, type 1 gets row 0
		// and type 3 gets row 1.
		int numberTarget = 0;
		for(int i=0; i<RecentGameData.listLevelType.Length; i++) {
			if (RecentGameData.listLevelType[i]) {
				numberTarget ++;
			}
		}
		
		checkListImages = new Image[numberTarget];
		checkListTexts = new Text[numberTarget];
		
		numberTarget = 0;
		for(int i=0; i<RecentGameData.listLevelType.Length; i++) {
			if (RecentGameData.listLevelType[i]) {
				checkListTexts[numberTarget] = createNewUIText(numberTarget, LevelInfor.getLevelText(i));
				checkListImages[numberTarget] = createNewUIImage(numberTarget, i);
				numberTarget ++;
			}
		}
	}
		
	private Text createNewUIText(int position, string textLabel) {
		GameObject textObject = new GameObject("Require Text");
		textObject.transform.SetParent(pauseDialog.transform);
		textObject.layer = LayerUI;
		
		RectTransform rectT = textObject.AddComponent<RectTransform>();
		rectT.anchorMin = ANCHORS_VECTOR;
		rectT.anchorMax = ANCHORS_VECTOR;
		rectT.pivot = PIVOT_VECTOR;
		
		// Rows are 70 units apart from FIRST_POS_Y; with the target layout, row 0 is at y -120 and
		// row 1 at y -50.
		rectT.anchoredPosition3D = new Vector3(LABEL_POS_X, FIRST_POS_Y+LABEL_HEIGHT*position, 0f);
		rectT.localScale = LOCAL_SCALE_VECTOR;
		rectT.sizeDelta = SIZE_DELTA_VECTOR;
		
		CanvasRenderer objRenderer = textObject.AddComponent<CanvasRenderer>();
		Text textComponent = textObject.AddComponent<Text>();
		textComponent.supportRichText = true;
		textComponent.text = textLabel;
		textComponent.fontSize = 40;
		textComponent.fontStyle = FontStyle.Bold;
		textComponent.font = TEXT_FONT;
		textComponent.alignment = TextAnchor.MiddleLeft;
		textComponent.horizontalOverflow = HorizontalWrapMode.Overflow;
		textComponent.color = COLOR_BLACK;
		
		return textComponent;
	}

	private Image createNewUIImage(int position, int levelType) {
		GameObject imageObject = new GameObject("Require Image");
		imageObject.transform.SetParent(pauseDialog.transform);
		imageObject.layer = LayerUI;
		
		RectTransform rectT = imageObject.AddComponent<RectTransform>();
		rectT.anchorMin = ANCHORS_VECTOR;
		rectT.anchorMax = ANCHORS_VECTOR;
		rectT.pivot = PIVOT_VECTOR;
		
		// The extra 10 centres the 60-unit-high icon in its 70-unit row.
		rectT.anchoredPosition3D = new Vector3(IMAGE_POS_X, FIRST_POS_Y+LABEL_HEIGHT*position + 10, 0f);
		rectT.localScale = LOCAL_SCALE_VECTOR;
		rectT.sizeDelta = new Vector2(IMAGE_WIDTH, IMAGE_HEIGHT);
		
		CanvasRenderer objRenderer = imageObject.AddComponent<CanvasRenderer>();
		Image imageComponent = imageObject.AddComponent<Image>();

		Sprite spriteImage;
		switch (levelType) {
		case 3:
			spriteImage = Resources.Load("Images/number_100", typeof(Sprite)) as Sprite;
			break;
		case ConstantConfig.REQUIRE_QUESTION:
			spriteImage = Resources.Load("Images/number_400", typeof(Sprite)) as Sprite;
			break;
		case ConstantConfig.REQUIRE_BOX:
			spriteImage = Resources.Load("Images/number_500", typeof(Sprite)) as Sprite;
			break;
		case 1:
			spriteImage = Resources.Load("Images/MisstionPoint", typeof(Sprite)) as Sprite;
			break;
		case ConstantConfig.REQUIRE_BOARD:
			spriteImage = Resources.Load("Images/MissionRequireNumber", typeof(Sprite)) as Sprite;
			break;
		case 7:
			spriteImage = Resources.Load("Images/number_300", typeof(Sprite)) as Sprite;
			break;
		// An unmatched target type leaves the Image without a sprite.
		default:
			spriteImage = null;
			break;
		}
		if (spriteImage != null) {
			imageComponent.sprite = spriteImage;
		}
		return imageComponent;
	}

	/// <summary>
	/// Walks the target flags in the same order as initLeveRequire so that index matches each row.
	/// Completion is read by target type from Play_GamePanel.isDoneTargets.
	/// </summary>
	private void initialCheckList() {
		int index = 0;
		for(int i=0; i<RecentGameData.listLevelType.Length; i++) {
			if (RecentGameData.listLevelType[i]) {
				updateCheckList(null, checkListTexts[index], Play_GamePanel.isDoneTargets[i]);
				index ++;
			}
		}
	}

	/// <summary>
	/// Only ever turns a row green; a row already green is not reset to black here.
	/// </summary>
	private void updateCheckList(Image checkImage, Text checkText, bool checkValue) {
		if (checkValue) {
			checkText.color = COLOR_GREEN;
		}
	}

	void OnMouseDown() {
		// Opens the pause dialog only if at least one target is still unfinished; once all are
		// done, the tap does nothing.
		for (int i=0; i<Play_GamePanel.isDoneTargets.Length; i++) {
			if (!Play_GamePanel.isDoneTargets[i]) {
				switchDialogVisible(DIALOG_TYPE_PAUSE);
				break;
			}
		}
	}

	public void canvas_BackToMenu() {
		closeDialog();
		Application.LoadLevel(1);
	}

	public void canvas_ResumeGame() {
		closeDialog();
	}

	/// <summary>
	/// Hides the banners, hides the dialog and brings the game UI back, then clears the pause flag
	/// and restores the time scale to 1.
	/// </summary>
	private void closeDialog() {
		RecentGameData.showAllBanner(false);

		isDialogVisible = false;
		pauseDialog.SetActive(isDialogVisible);
		
		manageUI(!isDialogVisible);
		
		RecentGameData.isPause = false;
		Time.timeScale = 1f;
	}
	
	public void switchDialogVisible(bool dialogType)
	{

		// For level 21 the first opening shows the instructions; on the second call the list is
		// rebuilt as the target checklist.
		if (RecentGameData.levelNumber == 21) {
			if (showCounter == 1) {
				initLeveRequire ();
			}
			

		}
		showCounter = showCounter +1;
		isDialogVisible = !isDialogVisible;
		// Time.timeScale 0 stops time-scaled updates while the dialog is up. The checklist colours
		// are refreshed on each opening.
		if (isDialogVisible) {
			RecentGameData.showAllBanner(true);

			Time.timeScale = 0f;
			RecentGameData.isPause = true;
			initialCheckList();
		}
		else {
			closeDialog();
		}
		
		setDialogVisible(isDialogVisible, dialogType);
		manageUI(!isDialogVisible);
	}

	private void setDialogVisible(bool isVisible, bool dialogType) {

		/** Buttons and positions*/
		if (dialogType == DIALOG_TYPE_PAUSE) {
			playButton.SetActive(false);
			resumButton.SetActive(true);
			backButton.SetActive(true);
		} else
		if (dialogType == DIALOG_TYPE_NOTIFY) {
			playButton.SetActive(true);
			resumButton.SetActive(false);
			backButton.SetActive(false);
		}
		pauseDialog.SetActive(isVisible);
	}

	/// <summary>
	/// Finds the panel objects by name on first need and caches them. A missing game panel is only
	/// logged, and a missing tutorial object is skipped.
	/// </summary>
	private void manageUI(bool isActive) {
		if (gamePanel == null) {
			gamePanel = GameObject.Find("GamePanel");
		}
		
		if (gamePanel != null) {
			showPlayPanel(gamePanel, isActive);
		} else {
			Debug.Log("Not found gamePanel ^^");
		}
		// Hand and tuitorial
		if (tutorialPanel == null) {
			tutorialPanel = GameObject.Find("TutorialSprite");
		}
		if (tutorialPanel != null) {
			showTutorialPanel(tutorialPanel, isActive);
		}
		if (tutorialHand == null) {
			tutorialHand = GameObject.Find("HandTutorial");
		}
		if (tutorialHand != null) {
			showTutorialPanel(tutorialHand, isActive);
		}
	}

	private void showPlayPanel(GameObject gamePanel, bool isShow)
	{
		// Hiding moves the game panel 1000 units along z instead of deactivating it.
		if (isShow) {
			gamePanel.transform.position = new Vector3(0, 0, 0);
		} else {
			gamePanel.transform.position= new Vector3(0, 0, 1000f);
		}
	}

	private void showTutorialPanel(GameObject tutorialPane, bool isShow) {
		tutorialPane.SetActive(isShow);
	}
}
