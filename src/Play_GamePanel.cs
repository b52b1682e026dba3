/*
 * Runs one round of a 7 by 7 number-grid puzzle. Start measures the layout, builds a random grid
 * of number objects and switches on the extra rules of each level type that
 * RecentGameData.listLevelType enables. In Update, touch input turns a straight swipe of three or
 * more cells into a selection that BusinessCalculator judges. A match scores, clears and refills
 * the cells and advances per-type targets, and every judged swipe costs a turn. GAME_MATRIX holds
 * the values and NUMBERS the scene objects, both indexed by row then column, so every change must
 * keep them in step. gameFinish turns the static isDoneTargets flags, the score and the star
 * thresholds into saved stars, then loads the next scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Play_GamePanel : MonoBehaviour
{

    /// <summary>
    /// Grid size shared by layout, hit testing, line validation, the refill loop, running-ghost
    /// placement and walker clamping.
    /// </summary>
    public static int GAME_ROW = 7;
    public static int GAME_COLUMN = 7;

    /// <summary>
    /// One flag per level-type index, parallel to RecentGameData.listLevelType. resetLevel replaces
    /// this array with one of that list's length, so the size of six only holds until the first
    /// reset. Because it is static, every instance shares it.
    /// </summary>
    public static bool[] isDoneTargets = new bool[6];

    /// <summary>
    /// World-space layout set once by initialVariable. MIN_X and MIN_Y are the bottom-left corner
    /// of cell (0,0), and each cell is ITEM_WIDTH on both sides.
    /// </summary>
    private float SCREEN_HEIGHT;
    private float SCREEN_WIDTH;
    private float MIN_X;
    private float MIN_Y;
    private float ITEM_WIDTH;
    private float ITEM_HEIGHT;
    private Vector3 NUMBER_SCALE_VECTOR;

    /// <summary>
    /// NUMBERS[row, column] holds the scene object for GAME_MATRIX[row][column]. For grid
    /// positions, NumberPosition.x is the row and .y the column.
    /// </summary>
    private GameObject[,] NUMBERS;
    private int[][] GAME_MATRIX;

    /// <summary>
    /// Cells under the latest touch start and touch end, set in Update. Either is null when its
    /// touch fell outside the grid.
    /// </summary>
    private NumberPosition oldPosition;
    private NumberPosition newPosition;
    private NumberPosition[] selectedPositions;

    private int levelTypeLength;
    public GameObject TopPanel;
    private Play_TopPanel topPanelScript;
    public GameObject tableObject;
    private Play_TableScript tableScript;

    /// <summary>
    /// timeLeft counts down the level's seconds. waitingTime counts the seconds since the last
    /// judged swipe and triggers the idle animation once it reaches AXANHT_WAITING_TIME.
    /// </summary>
    private float timeLeft;
    public int AXANHT_WAITING_TIME = 15;
    private int turnLeft;
    private float waitingTime;

    private Object itemPrefab;

    public GameObject AnhxtanhObject;
    private Play_AnhxtanhScript anhxtanhScript;

    public GameObject sound_WinnerPrefab;
    public GameObject sound_LosserPrefab;
    public GameObject sound_SelectTruePrefab;
    public GameObject sound_DoneTarget;
    public GameObject sound_Walking;

    //-------------------------- addtionary object for anhxtanh require
    private GameObject anhxtanhNumber;
    private GameObject doorNumber;
    private GameObject[] ghostNumber;
    private Play_AnhxtanhNumberScript anhxtanhNumberScript;

    /// <summary>
    /// anhxtanhPosition is the cell the walker is heading for; anhxtanhTempPosition is the cell
    /// where it is drawn. Unlike grid positions, x here is the column and y the row.
    /// updateAnhxtanhPosition moves the drawn cell toward the target one step per tick.
    /// </summary>
    private NumberPosition anhxtanhPosition;
    private NumberPosition anhxtanhTempPosition;

    //------------------------- addtional object for QUESTION REQUIRE --------------------------//
    private int questionEated;
    /// <summary>
    /// questionEated counts down the question cells still to eat; questionVisibled counts the
    /// question cells placed on the board so far.
    /// </summary>
    private int questionVisibled;

    //------------------------- addtional object for EAT_MOST ----------------------------------//
    private int targetScore;

    //------------------------- addtional object for after X_EATED ----------------------------//
    private int xEated;
    /// <summary>
    /// Same pair of counters as above, for X cells.
    /// </summary>
    private int xVisibled;

    /// <summary>
    /// Numbers the board requirement still needs. An entry set to -10 has been eaten, and
    /// checkPassRequireNumbes treats any non-negative entry as still open.
    /// </summary>
    private int[] requireNumbers;

    private Play_BulletScriptManager bulletScriptManager;
    public GameObject runningGhost;
    /// <summary>
    /// Ghosts left in the running-ghost sequence, counting the one currently on screen.
    /// </summary>
    private int ghostDiedCount;

    /// <summary>
    /// Once true, Update and the walker tick both return at once.
    /// </summary>
    private bool isGameFinish;

    //------------------------- declear for popup score -------------------------------//
    private SmallScoreManager smallScoreManager;

    //------------------------- declear for tutorial -------------------------------//
    public GameObject tutorialSprite;
    private GameObject handTutorial;
    private HandTutorial handTutorialScript;
    private int trueSelectedCount;		// use to help anhxtanh in tutorial

    // Use this for initialization
    void Start()
    {
        // initialVariable must run first, because resetLevel needs the layout, the NUMBERS array
        // and itemPrefab it sets. topPanelScript must also be fetched before resetLevel calls
        // updateTimeView.
        initialVariable();
        handTutorial = GameObject.Find("HandTutorial");
        anhxtanhScript = (Play_AnhxtanhScript)AnhxtanhObject.GetComponent(typeof(Play_AnhxtanhScript));
        topPanelScript = (Play_TopPanel)TopPanel.GetComponent(typeof(Play_TopPanel));
        tableScript = (Play_TableScript)tableObject.GetComponent(typeof(Play_TableScript));
        smallScoreManager = (SmallScoreManager)GetComponent(typeof(SmallScoreManager));
        resetLevel();
        // Either shows the first tutorial hint (turn 0) or removes the tutorial objects and marks
        // the tutorial finished.
        if (RecentGameData.needTutorial())
        {
            gameTutorial(RecentGameData.levelNumber, trueSelectedCount);
        }
        else
        {
            finishTutorial();
        }
        
        // For these level numbers, the menu button's dialog opens as soon as the level starts.
        if (RecentGameData.levelNumber == 0
            || RecentGameData.levelNumber == 6
            || RecentGameData.levelNumber == 7
            || RecentGameData.levelNumber == 16
            || RecentGameData.levelNumber == 21
            || RecentGameData.levelNumber == 26
            || RecentGameData.levelNumber == 31
            || RecentGameData.levelNumber == 36)
        {
            showNotifyDialog();
        }
    }

    private void showNotifyDialog()
    {
        GameObject dialogObject = GameObject.Find("MenuButton");
        Play_MenuButton scriptNotifyDialog = (Play_MenuButton)dialogObject.GetComponent(typeof(Play_MenuButton));
        scriptNotifyDialog.switchDialogVisible(true);
    }

    /// <summary>
    /// Debug helper: eats column 1 from row 5 down to row 0 without judging it, exactly as a match
    /// would, and consumes one turn. Because the rows run downward, eatObjects reverses them before
    /// clearing.
    /// </summary>
    private void eatTest()
    {
        NumberPosition[] temp = new NumberPosition[6];
        temp[0] = new NumberPosition(5, 1);
        temp[1] = new NumberPosition(4, 1);
        temp[2] = new NumberPosition(3, 1);
        temp[3] = new NumberPosition(2, 1);
        temp[4] = new NumberPosition(1, 1);
        temp[5] = new NumberPosition(0, 1);
        int[] number = new int[] {
			GAME_MATRIX[5][1], GAME_MATRIX[4][1], GAME_MATRIX[3][1],
			GAME_MATRIX[2][1], GAME_MATRIX[1][1], GAME_MATRIX[0][1]
		};
        processTrueSelected(temp, number, temp.Length, "auto eat by Machine to Test");
        decreaseTurn();
    }

    /// <summary>
    /// Called every 0.6 s by InvokeRepeating for level type 3, and it stops once target 3 is done.
    /// Collisions are checked at the drawn cell before any step, so landing on a ghost or the door
    /// only takes effect on the next tick. A ghost is checked before the door, so it wins when both
    /// share a cell.
    /// </summary>
    void updateAnhxtanhNumber()
    {
        if (RecentGameData.isPause || isGameFinish)
        {
            return;
        }
        if (isDoneTargets[3])
        {
            return;
        }
        bool isMatchWithObject = false;
        if (RecentGameData.ghostPositions != null && RecentGameData.ghostPositions.Length > 0)
        {
            for (int i = 0; i < RecentGameData.ghostPositions.Length; i++)
            {
                if (BusinessCalculator.isMatchPosition(anhxtanhTempPosition, RecentGameData.ghostPositions[i]))
                {
                    isMatchWithObject = true;
                    processMatchGhost(ghostNumber[i]);
                    break;
                }
            }
        }

        if (!isMatchWithObject && BusinessCalculator.isMatchPosition(anhxtanhTempPosition, RecentGameData.doorPosition))
        {
            isMatchWithObject = true;
            processMatchDoor();
        }
        if (!isMatchWithObject)
        {
            updateAnhxtanhPosition();
        }
    }

    /// <summary>
    /// Reaching the door completes target 3 and swaps in the open-door sprite loaded from
    /// Resources. It also clears the walker, door and ghosts after two seconds.
    /// </summary>
    private void processMatchDoor()
    {
        anhxtanhNumberScript.updateAnhxtanhNumberAnimation(Play_AnhxtanhNumberScript.ANHXTANH_DOOR);

        Sprite doorOpenSprite = Resources.Load("Images/doorOpen", typeof(Sprite)) as Sprite;
        doorNumber.GetComponent<SpriteRenderer>().sprite = doorOpenSprite;

        playSoundDoneTarget();
        isDoneTargets[3] = true;
        StartCoroutine(removeAnhxtanhLevelObject(2.0f));
    }

    /// <summary>
    /// Touching a ghost plays the ghost animations and ends the round at once; gameFinish then
    /// judges pass or fail from the targets as they stand.
    /// </summary>
    private void processMatchGhost(GameObject ghost)
    {
        Play_NumberGhostScript ghostScript = (Play_NumberGhostScript)ghost.GetComponent(typeof(Play_NumberGhostScript));
        ghostScript.updateAnimation(Play_NumberGhostScript.GHOST_ANIMATION);

        anhxtanhNumberScript.updateAnhxtanhNumberAnimation(Play_AnhxtanhNumberScript.ANHXTANH_GHOST);
        gameFinish();
    }

    /// <summary>
    /// Moves the drawn walker one cell per call, first along x until the column matches, then along
    /// y. Example: going from (1,1) toward (3,2), successive ticks visit (2,1), (3,1) and then
    /// (3,2). The world position uses the same cell-centre formula as createNewItem, at z 5.
    /// </summary>
    private void updateAnhxtanhPosition()
    {
        // first step: update row
        bool isMove = false;
        if (anhxtanhTempPosition.x != anhxtanhPosition.x)
        {
            if (anhxtanhPosition.x > anhxtanhTempPosition.x)
            {
                anhxtanhTempPosition.x++;
                isMove = true;
            }
            else
            {
                anhxtanhTempPosition.x--;
                isMove = true;
            }
        }
        else if (anhxtanhTempPosition.y != anhxtanhPosition.y)
        {
            if (anhxtanhPosition.y > anhxtanhTempPosition.y)
            {
                anhxtanhTempPosition.y++;
                isMove = true;
            }
            else
            {
                anhxtanhTempPosition.y--;
                isMove = true;
            }
        }

        if (isMove)
        {
            anhxtanhNumberScript.updateAnhxtanhNumberAnimation(Play_AnhxtanhNumberScript.ANHXTANH_STEP);
            Vector3 newVector = new Vector3(MIN_X + anhxtanhTempPosition.x * ITEM_WIDTH + (ITEM_WIDTH / 2),
					 MIN_Y + anhxtanhTempPosition.y * ITEM_HEIGHT + (ITEM_HEIGHT / 2), 5);
            anhxtanhNumber.transform.position = newVector;
        }
    }

    /// <summary>
    /// Turns a successful swipe into a new walker target. The walker moves in the swipe's direction
    /// by as many cells as were eaten, clamped to the board. A swipe up a column (rows increasing)
    /// raises y by the length, and a swipe along a row shifts x. Example: a 4-cell swipe to the
    /// right with the walker at column 5 gives 9, clamped to 6. Needs at least two selected cells.
    /// </summary>
    private void moveAnhxtanhNumber(NumberPosition[] selected)
    {
        int xStep = 0;
        int yStep = 0;
        if (selected[0].y == selected[1].y)
        {
            if (selected[0].x < selected[1].x)
            {
                yStep = selected.Length;
            }
            else if (selected[0].x > selected[1].x)
            {
                yStep = 0 - selected.Length;
            }
        }
        else if (selected[0].y < selected[1].y)
        {
            xStep = selected.Length;
        }
        else if (selected[0].y > selected[1].y)
        {
            xStep = 0 - selected.Length;
        }
        if (xStep != 0)
        {
            anhxtanhPosition.x = anhxtanhPosition.x + xStep;
            if (anhxtanhPosition.x >= GAME_COLUMN)
            {
                anhxtanhPosition.x = GAME_COLUMN - 1;
            }
            if (anhxtanhPosition.x < 0)
            {
                anhxtanhPosition.x = 0;
            }
        }
        else
        {
            anhxtanhPosition.y = anhxtanhPosition.y + yStep;
            if (anhxtanhPosition.y >= GAME_ROW)
            {
                anhxtanhPosition.y = GAME_ROW - 1;
            }
            if (anhxtanhPosition.y < 0)
            {
                anhxtanhPosition.y = 0;
            }
        }
    }

    #region Initial Game

    /// <summary>
    /// Builds a fresh round from RecentGameData: clears targets, restores time and turns, unpauses,
    /// destroys any earlier cell objects, creates and shows a new grid, then sets up the state of
    /// each enabled level type.
    /// </summary>
    private void resetLevel()
    {
        levelTypeLength = RecentGameData.listLevelType.Length;
        isDoneTargets = new bool[levelTypeLength];
        for (int i = 0; i < levelTypeLength; i++)
        {
            isDoneTargets[i] = false;
        }
        waitingTime = 0;
        timeLeft = RecentGameData.totalTime;
        turnLeft = RecentGameData.totalTurn;
        topPanelScript.updateTimeView(timeLeft);
        isGameFinish = false;
        // Resets the time scale because Time.deltaTime, the countdown and WaitForSeconds all
        // depend on it.
        Time.timeScale = 1;
        RecentGameData.isPause = false;
        trueSelectedCount = 0;	// use to help anhxtanh in tutorial

        if (NUMBERS != null)
        {
            for (int i = 0; i < NUMBERS.GetLength(0); i++)
            {
                for (int j = 0; j < NUMBERS.GetLength(1); j++)
                {
                    Destroy(NUMBERS[i, j]);
                }
            }
        }
        // The matrix must exist before showGamePlay, which reads it to create one object per cell.
        GAME_MATRIX = initialGameMatrix(GAME_ROW, GAME_COLUMN);
        showGamePlay(GAME_MATRIX, itemPrefab);

        // level type must be display score from startning
        if (RecentGameData.listLevelType[1])
        {
            setRecentScore(0);
            // addScore tests the score against firstScore, which this copies into targetScore.
            targetScore = RecentGameData.firstScore;
        }

        if (RecentGameData.listLevelType[ConstantConfig.REQUIRE_QUESTION])
        {
            // Counts down from the full requirement, not from the number of question cells first
            // placed.
            questionEated = RecentGameData.questionRequire;
        }

        if (RecentGameData.listLevelType[3])
        {
            // Starts the walker tick immediately, repeating every 0.6 s until the object is
            // destroyed or the invoke is cancelled.
            InvokeRepeating("updateAnhxtanhNumber", 0, 0.6f);
        }

        if (RecentGameData.listLevelType[ConstantConfig.REQUIRE_BOARD])
        {
            requireNumbers = RecentGameData.getNumberRequire();
        }

        if (RecentGameData.listLevelType[ConstantConfig.REQUIRE_BOX])
        {
            xEated = RecentGameData.xRequire;
        }

        if(RecentGameData.listLevelType[7])
		{
            bulletScriptManager = GetComponent<Play_BulletScriptManager>();
            bulletScriptManager.initBullets();
            ghostDiedCount = RecentGameData.ghostDied;
            // The first running ghost; processTrueSelected creates later ones as each disappears.
            runningGhost = createRunningGhost();
        }
    }

    /// <summary>
    /// Loads the prefab named "number_" followed by the type and places it at a cell at z 5, rather
    /// than the z 10 used for grid cells.
    /// </summary>
    GameObject createDoorObject(float x, float y, int objectType)
    {
        GameObject newItem = null;
        UnityEngine.Object prefab;
        prefab = Resources.Load("number_" + objectType);
        newItem = createNewItem(prefab, x, y, 5, objectType);
        return newItem;
    }

    void initialVariable()
    {
        SCREEN_HEIGHT = Camera.main.orthographicSize * 2;
        SCREEN_WIDTH = SCREEN_HEIGHT / Screen.height * Screen.width;
        // Sizes cells so the grid spans four sevenths of the view height, unless that is wider
        // than the view; then it fits the width less 15 units. Example: orthographicSize 100 gives
        // a height of 200 and cells of about 16.3, a grid about 114.3 wide. On a view 112.5 wide,
        // cells shrink to (112.5 − 15) / 7 ≈ 13.9.
        float temp = SCREEN_HEIGHT / 7 * 4 / GAME_COLUMN;
        if (temp * GAME_COLUMN > SCREEN_WIDTH)
        {
            temp = (SCREEN_WIDTH - 15) / GAME_COLUMN;
        }
        ITEM_WIDTH = temp;
        ITEM_HEIGHT = ITEM_WIDTH;
        // Centres the grid horizontally on x 0 and puts its bottom edge 52 units above the bottom
        // of the view.
        MIN_X = -(GAME_COLUMN * ITEM_WIDTH) / 2;
        MIN_Y = -SCREEN_HEIGHT / 2 + 52;
        NUMBERS = new GameObject[GAME_ROW, GAME_COLUMN];
        itemPrefab = Resources.Load("GameNumberFrame");
        // The cell size divided by the fixed 0.87 factor. The same vector scales grid cells, the
        // walker, door and ghosts, and running ghosts.
        NUMBER_SCALE_VECTOR = new Vector3(ITEM_WIDTH / 0.87f, ITEM_HEIGHT / 0.87f, 1f);
    }

    int[][] initialGameMatrix(int row, int column)
    {
        int[][] matrixOutput = new int[row][];
        for (int i = 0; i < row; i++)
        {
            matrixOutput[i] = new int[column];
            for (int j = 0; j < column; j++)
            {
                // Integer Random.Range excludes its upper bound, so values run from 0 to maxNumber
                // − 1.
                matrixOutput[i][j] = UnityEngine.Random.Range(0, RecentGameData.maxNumber);
            }
        }

        // check require question
        if (RecentGameData.listLevelType[ConstantConfig.REQUIRE_QUESTION])
        {
            // Places one fewer question cell than required; the rest appear during refills in
            // eatObjects. The redraw loop keeps picking until it finds a cell that does not
            // already hold a question. Example: questionRequire 3 places 2 at the start.
            questionVisibled = RecentGameData.questionRequire - 1;
            for (int k = 0; k < questionVisibled; k++)
            {
                int i_rand, j_rand;
                do
                {
                    i_rand = UnityEngine.Random.Range(0, GAME_COLUMN);
                    j_rand = UnityEngine.Random.Range(0, GAME_ROW);
                } while (matrixOutput[i_rand][j_rand] == BusinessCalculator.QUESTION_NUMBER);
                matrixOutput[i_rand][j_rand] = BusinessCalculator.QUESTION_NUMBER;
            }
        }

        // check eat x number
        if (RecentGameData.listLevelType[ConstantConfig.REQUIRE_BOX])
        {
            // Places X cells the same way, one fewer than required. It retries any cell holding
            // QUESTION_NUMBER or higher, so question cells placed above are kept.
            xVisibled = RecentGameData.xRequire - 1;
            for (int k = 0; k < xVisibled; k++)
            {
                int i_rand, j_rand;
                do
                {
                    i_rand = UnityEngine.Random.Range(0, GAME_COLUMN);
                    j_rand = UnityEngine.Random.Range(0, GAME_ROW);
                } while (matrixOutput[i_rand][j_rand] >= BusinessCalculator.QUESTION_NUMBER);
                matrixOutput[i_rand][j_rand] = BusinessCalculator.X_NUMBER;
            }
        }
        return matrixOutput;
    }
    #endregion

    #region Update Game

    void showGamePlay(int[][] inputMatrix, UnityEngine.Object prefab)
    {
        int row = inputMatrix.Length;
        int column = inputMatrix[0].Length;
        for (int i = 0; i < row; i++)
        {
            for (int j = 0; j < column; j++)
            {
                // Column j becomes the screen x and row i the screen y, so row 0 is the bottom
                // row.
                GameObject newItem = createNewItem(prefab, j, i, 10, inputMatrix[i][j]);
                NUMBERS[i, j] = newItem;
            }
        }
        if (RecentGameData.listLevelType[3])
        {
            // Target and drawn walker positions both start at the level's starting cell. They are
            // separate objects, so moving the target does not move the drawn walker.
            anhxtanhPosition = new NumberPosition();
            anhxtanhPosition.x = RecentGameData.anhxanhPosition.x;
            anhxtanhPosition.y = RecentGameData.anhxanhPosition.y;
            anhxtanhTempPosition = new NumberPosition();
            anhxtanhTempPosition.x = RecentGameData.anhxanhPosition.x;
            anhxtanhTempPosition.y = RecentGameData.anhxanhPosition.y;
            anhxtanhNumber = createDoorObject(RecentGameData.anhxanhPosition.x, RecentGameData.anhxanhPosition.y, BusinessCalculator.ANHXTANH_NUMBER);
            anhxtanhNumberScript = (Play_AnhxtanhNumberScript)anhxtanhNumber.GetComponent(typeof(Play_AnhxtanhNumberScript));
            doorNumber = createDoorObject(RecentGameData.doorPosition.x, RecentGameData.doorPosition.y, BusinessCalculator.DOOR_NUMBER);
            if (RecentGameData.ghostPositions != null && RecentGameData.ghostPositions.Length > 0)
            {
                ghostNumber = new GameObject[RecentGameData.ghostPositions.Length];
                for (int i = 0; i < RecentGameData.ghostPositions.Length; i++)
                {
                    ghostNumber[i] = createDoorObject(RecentGameData.ghostPositions[i].x, RecentGameData.ghostPositions[i].y, BusinessCalculator.NUCLEAR_NUMBER);
                }
            }
        }
    }

    GameObject createNewItem(UnityEngine.Object prefab, float positionX, float positionY, float positionZ, int itemType)
    {
        // Example: with MIN_X −56 and ITEM_WIDTH 16, column 2 is centred at −56 + 32 + 8 = −16.
        Vector3 positionVector = new Vector3(MIN_X + positionX * ITEM_WIDTH + (ITEM_WIDTH / 2),
				MIN_Y + positionY * ITEM_HEIGHT + (ITEM_HEIGHT / 2), positionZ);
        GameObject newItem = (GameObject)Instantiate(prefab, positionVector, Quaternion.identity);
        newItem.transform.parent = transform;
        newItem.transform.localScale = NUMBER_SCALE_VECTOR;
        if (itemType != BusinessCalculator.ANHXTANH_NUMBER || itemType != BusinessCalculator.DOOR_NUMBER || itemType != BusinessCalculator.NUCLEAR_NUMBER)
        {
            // setNumber is only reached when the created object carries a Play_NumberScript; other
            // prefabs are left as loaded.
            Play_NumberScript numberScript = newItem.GetComponent<Play_NumberScript>();
            if (numberScript)
            {
                numberScript.setNumber(itemType);
            }
        }
        return newItem;
    }

    void Update()
    {
        if (RecentGameData.isPause || isGameFinish)
        {
            return;
        }
        updateGameTimer();
        // The start and end cells are shared fields. A swipe is therefore the cell recorded by the
        // latest Began touch paired with the cell where a touch Ended.
        for (int i = 0; i < Input.touchCount; i++)
        {
            Vector2 touch_position = Input.GetTouch(i).position;
            Vector2 touchPos = Camera.main.ScreenToWorldPoint(touch_position);

            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                oldPosition = getRecentNumberPosition(touchPos.x, touchPos.y);
                // On level 6, the tutorial is removed as soon as a touch begins.
                if (RecentGameData.needTutorial() && RecentGameData.levelNumber == 6)
                {
                    finishTutorial();
                }
            }
            if (Input.GetTouch(i).phase == TouchPhase.Ended)
            {
                newPosition = getRecentNumberPosition(touchPos.x, touchPos.y);
                // A touch that starts or ends outside the grid is ignored.
                if (oldPosition != null && newPosition != null)
                {
                    processSelected();
                }
            }
        }
    }

    void updateGameTimer()
    {
        waitingTime += Time.deltaTime;
        if (waitingTime >= AXANHT_WAITING_TIME)
        {
            // After AXANHT_WAITING_TIME seconds without a judged swipe, shows the idle animation
            // and text and restarts the count. It therefore repeats at that interval while the
            // player waits.
            int waitingTextNum = RecentGameData.getAnhxtanhText(0);
            updateAnhxtanhBehavior(0, waitingTextNum);
            topPanelScript.updateBoardText(RecentGameData.getAnhxtanhText(0, waitingTextNum));
            waitingTime = 0;
        }

        // Runs out the clock; reaching zero ends the round through gameFinish.
        timeLeft -= Time.deltaTime;
        topPanelScript.updateTimeView(timeLeft);
        if (timeLeft <= 0 && !isGameFinish)
        {
            gameFinish();
        }
    }

    void processSelected()
    {
        NumberPosition[] selected = getSelectedNumbers(oldPosition, newPosition);
        // Swipes that are diagonal, shorter than three cells or run off the grid are dropped here
        // without costing a turn.
        if (selected != null && selected.Length > 2)
        {
            int selectedLength = selected.Length;
            waitingTime = 0;

            int[] selectedNumber = new int[selectedLength];
            for (int i = 0; i < selectedLength; i++)
            {
                // Values are read in swipe order, from the start cell to the end cell.
                selectedNumber[i] = GAME_MATRIX[selected[i].x][selected[i].y];
            }
            string checkResultString = BusinessCalculator.checkGameBusiness(selectedNumber);

            // eat =================
            if (checkResultString != null && checkResultString.Length > 0)
            {
                int textNumber = RecentGameData.getAnhxtanhText(selectedLength);
                topPanelScript.updateBoardText(RecentGameData.getAnhxtanhText(selectedLength, textNumber));
                topPanelScript.updateBoardResult(checkResultString);
                updateAnhxtanhBehavior(selectedLength, textNumber);
                processTrueSelected(selected, selectedNumber, selectedLength, checkResultString);
            }
            else
            {
                topPanelScript.updateBoardText("FAULT RESULT !!!");
                topPanelScript.updateBoardResult(string.Empty);
                // For level type 6 while its target is open, a miss calls increaseNumbers with
                // true, and a true return ends the round.
                if (RecentGameData.listLevelType[6] && !isDoneTargets[6])
                {
                    bool isLoss = BusinessCalculator.increaseNumbers(GAME_MATRIX, NUMBERS, true);
                    if (isLoss)
                    {
                        gameFinish();
                    }
                }
            }
            // Every judged swipe of three or more cells costs a turn, whether it hits or misses.
            decreaseTurn();
        }
    }

    /// <summary>
    /// Applies a match: sets the walker's new target, advances the running-ghost sequence, clears
    /// and refills cells, and updates level type 6 and the tutorial.
    /// </summary>
    void processTrueSelected(NumberPosition[] selected, int[] selectedNumber, int selectedLength,
		string checkResultString)
    {
        if (RecentGameData.listLevelType[3])
        {
            moveAnhxtanhNumber(selected);
            playSoundWalking();
        }
        if (RecentGameData.listLevelType[7] && !isDoneTargets[7])
		{
            // A destroyed Unity object compares equal to null, and the sequence only advances
            // here, on a match. Example: ghostDied 3 gives three ghosts in turn; once the third is
            // gone the count reaches 0 and target 7 is done.
            if (runningGhost == null)
            {
                ghostDiedCount--;
                if (ghostDiedCount > 0)
                {
                    runningGhost = createRunningGhost();
                }
                else
                {
                    isDoneTargets[7] = true;
                }
            }
        }
        eatObjects(selected, selectedNumber);
        playSoundSelect(true);

        // For level type 6 after a match, 3 or 4 cells call increaseNumbers with true, 7 cells
        // call it with false, and 5 or 6 cells leave the board alone.
        if (RecentGameData.listLevelType[6] && !isDoneTargets[6])
        {
            bool isLoss = false;
            if (selectedNumber.Length <= 4)
            {
                isLoss = BusinessCalculator.increaseNumbers(GAME_MATRIX, NUMBERS, true);
            }
            else if (selectedNumber.Length > 6)
            {
                isLoss = BusinessCalculator.increaseNumbers(GAME_MATRIX, NUMBERS, false);
            }
            if (isLoss)
            {
                gameFinish();
            }
        }

        // tutorialSprite stays non-null until finishTutorial destroys it, so this only runs while
        // a tutorial is showing. On level 1 the first match shows the second hint (a column); any
        // other match ends the tutorial.
        if (tutorialSprite != null)
        {
            trueSelectedCount++;
            if (RecentGameData.levelNumber == 1 && trueSelectedCount == 1)
            {
                gameTutorial(1, trueSelectedCount);
            }
            else
            {
                finishTutorial();
            }
        }
    }

    void decreaseTurn()
    {
        // Called once per judged swipe. The round ends when turns reach zero, unless it has
        // already finished.
        turnLeft--;
        topPanelScript.setTurnLeftView(turnLeft);
        if (turnLeft <= 0 && !isGameFinish)
        {
            gameFinish();
        }
    }

    void eatObjects(NumberPosition[] selected, int[] selectedNumber)
    {
        #region add score
        int score = BusinessCalculator.calculateScore(selectedNumber);
        // The score popup appears at the first swiped cell, using the order before any reversal.
        addScore(NUMBERS[selected[0].x, selected[0].y].transform.position, score);
        #endregion

        // reverse array when the selection runs backwards
        if (selected[0].y == selected[1].y
            && selected[0].x > selected[1].x)
        {
            // Both arrays are reversed together so each value stays with its cell. Afterwards, a
            // vertical swipe lists rows from bottom to top and a horizontal one lists columns from
            // left to right.
            selected = NumberPosition.reverseArray(selected);
            selectedNumber = BusinessCalculator.reverseArray(selectedNumber);
        }
        else if (selected[0].y > selected[1].y)
        {
            selected = NumberPosition.reverseArray(selected);
            selectedNumber = BusinessCalculator.reverseArray(selectedNumber);
        }


        if (RecentGameData.listLevelType[ConstantConfig.REQUIRE_QUESTION] || RecentGameData.listLevelType[ConstantConfig.REQUIRE_BOX])
        {
            // Neighbouring question and X cells are converted before updateMatrix changes the
            // matrix.
            NumberPosition[] nearObject = BusinessCalculator.checkNearObject(GAME_MATRIX, selected);
            if (nearObject != null && nearObject.Length > 0)
            {
                eatNearNumber(nearObject);
            }
        }

        // updateMatrix returns the eaten objects, and deleteObject needs them alongside their
        // values.
        GameObject[] eatedNumber = BusinessCalculator.updateMatrix(selected, GAME_MATRIX, NUMBERS);
        int selectedLength = selectedNumber.Length;
        deleteObject(eatedNumber, selectedNumber, selectedLength);

        // new obect line
        for (int i = 0; i < selectedLength; i++)
        {
            // For each eaten cell, scans from its row to the top row and refills every cell
            // holding a negative value, which this loop treats as empty. Each new object is
            // created eight rows above its cell, above the board.
            int row_selected = selected[i].x;
            int column_selected = selected[i].y;
            for (int rowIndex = row_selected; rowIndex < GAME_ROW; rowIndex++)
            {
                if (GAME_MATRIX[rowIndex][column_selected] < 0)
                {
                    int createNumber;
                    // Refill order: a question cell while fewer than required have been placed and
                    // the swipe was made with 12 or fewer turns left, then an X cell by the same
                    // rule, otherwise a random value. Example: questionRequire 3 starts with 2
                    // placed, so the first refilled cell of such a swipe becomes the third
                    // question.
                    if (RecentGameData.listLevelType[ConstantConfig.REQUIRE_QUESTION]
                        && turnLeft < 13
                        && questionVisibled < RecentGameData.questionRequire)
                    {
                        createNumber = BusinessCalculator.QUESTION_NUMBER;
                        questionVisibled++;
                    }
                    else if (RecentGameData.listLevelType[ConstantConfig.REQUIRE_BOX] && turnLeft < 13 && xVisibled < RecentGameData.xRequire)
                    {
                        createNumber = BusinessCalculator.X_NUMBER;
                        xVisibled++;
                    }
                    else
                    {
                        createNumber = UnityEngine.Random.Range(0, RecentGameData.maxNumber);
                    }
                    GAME_MATRIX[rowIndex][column_selected] = createNumber;
                    NUMBERS[rowIndex, column_selected] = createNewItem(itemPrefab, column_selected, rowIndex + 8, 10, createNumber);
                }
            }
        }
    }

    NumberPosition getRecentNumberPosition(float mouse_x, float mouse_y)
    {
        NumberPosition output = null;
        // Maps a world point to a cell. Example: with MIN_X −56 and ITEM_WIDTH 16, x −20 gives
        // floor(36 / 16) = column 2. Returns (row, column), or null below or left of the grid.
        int newX = Mathf.FloorToInt((mouse_x - MIN_X) / ITEM_WIDTH);
        int newY = Mathf.FloorToInt((mouse_y - MIN_Y) / ITEM_HEIGHT);
        // This bound lets an index equal to GAME_ROW or GAME_COLUMN through; getSelectedNumbers
        // discards any line that reaches one.
        if (newY >= 0 && newY <= GAME_ROW
            && newX >= 0 && newX <= GAME_COLUMN)
        {
            output = new NumberPosition(newY, newX);
        }
        return output;
    }

    /// <summary>
    /// Expands a start and end cell into the straight line between them, inclusive, in swipe order.
    /// Example: (2,1) to (2,4) gives (2,1), (2,2), (2,3), (2,4). Diagonal swipes and lines of fewer
    /// than three cells return null.
    /// </summary>
    NumberPosition[] getSelectedNumbers(NumberPosition oldP, NumberPosition newP)
    {
        NumberPosition[] output = null;
        int addX = newP.getX() - oldP.getX();
        int addY = newP.getY() - oldP.getY();
        if (addX == 0)
        {
            if (addY > 1)
            {
                output = new NumberPosition[addY + 1];
                for (int i = 0; i <= addY; i++)
                {
                    output[i] = new NumberPosition(oldP.getX(), oldP.getY() + i);
                }
            }
            else if (addY < -1)
            {
                addY = 0 - addY;
                output = new NumberPosition[addY + 1];
                for (int i = 0; i <= addY; i++)
                {
                    output[i] = new NumberPosition(oldP.getX(), oldP.getY() - i);
                }
            }
        }
        else if (addY == 0)
        {
            if (addX > 1)
            {
                output = new NumberPosition[addX + 1];
                for (int i = 0; i <= addX; i++)
                {
                    output[i] = new NumberPosition(oldP.getX() + i, oldP.getY());
                }
            }
            else if (addX < -1)
            {
                addX = 0 - addX;
                output = new NumberPosition[addX + 1];
                for (int i = 0; i <= addX; i++)
                {
                    output[i] = new NumberPosition(oldP.getX() - i, oldP.getY());
                }
            }
        }
        else
        {
            output = null;
        }
        if (output != null && output.Length > 2)
        {
            for (int i = 0; i < output.Length; i++)
            {
                // A line touching index GAME_ROW or GAME_COLUMN is rejected whole, not trimmed.
                if (output[i].x >= GAME_ROW || output[i].y >= GAME_COLUMN)
                {
                    output = null;
                    break;
                }
            }
        }
        return output;
    }

    /// <summary>
    /// Removes each eaten object and updates the board, question and X targets along the way.
    /// Launches running-ghost attacks while type 7 is open.
    /// </summary>
    void deleteObject(GameObject[] gameObject, int[] numbers, int length)
    {
        for (int i = 0; i < length; i++)
        {
            bool is_delay = false;
            float delay = 0;
            if (RecentGameData.listLevelType[ConstantConfig.REQUIRE_BOARD] && !isDoneTargets[ConstantConfig.REQUIRE_BOARD])
            {
                // Each eaten value consumes at most one matching open requirement, which is then
                // marked -10. Example: with required {3,3,5}, eating 3, 3, 4 leaves only the 5
                // open.
                int requirement = numbers[i];
                for (int j = 0; j < requireNumbers.Length; j++)
                {
                    if (requirement == requireNumbers[j])
                    {
                        requireNumbers[j] = -10;
                        tableScript.eatedRequireNumber(j);
                        is_delay = true;
                        break;
                    }
                }
            }
            if (is_delay)
            {
                // A matching object flies to (50, 120, 10) over 2 s and is destroyed after the
                // same 2 s; the others are destroyed with no delay.
                delay = 2f;
                StartCoroutine(moveNumberObject(gameObject[i], new Vector3(50f, 120f, 10f), delay));
                if (!isDoneTargets[ConstantConfig.REQUIRE_BOARD])
                {
                    isDoneTargets[ConstantConfig.REQUIRE_BOARD] = checkPassRequireNumbes();
                    if (isDoneTargets[ConstantConfig.REQUIRE_BOARD])
                    {
                        playSoundDoneTarget();
                    }
                }
            }

            if (RecentGameData.listLevelType[ConstantConfig.REQUIRE_QUESTION] || RecentGameData.listLevelType[ConstantConfig.REQUIRE_BOX])
            {
                // The object's own numberType decides here, not GAME_MATRIX. Each question or X
                // cell eaten adds 100 and updates the table with the eaten count out of the
                // required count.
                if (gameObject[i].GetComponent<Play_NumberScript>().numberType == BusinessCalculator.QUESTION_NUMBER)
                {
                    questionEated--;
                    tableScript.changeQuestionRequire(RecentGameData.questionRequire - questionEated, RecentGameData.questionRequire);
                    addScore(gameObject[i].transform.position, 100);
                    if (questionEated <= 0 && !isDoneTargets[ConstantConfig.REQUIRE_QUESTION])
                    {
                        isDoneTargets[ConstantConfig.REQUIRE_QUESTION] = true;
                        playSoundDoneTarget();
                    }
                }
                else if (gameObject[i].GetComponent<Play_NumberScript>().numberType == BusinessCalculator.X_NUMBER)
                {
                    xEated--;
                    tableScript.changeQuestionRequire(RecentGameData.xRequire - xEated, RecentGameData.xRequire);
                    addScore(gameObject[i].transform.position, 100);
                    if (xEated <= 0 && !isDoneTargets[ConstantConfig.REQUIRE_BOX])
                    {
                        isDoneTargets[ConstantConfig.REQUIRE_BOX] = true;
                        playSoundDoneTarget();
                    }
                }

            }
            StartCoroutine(killObject(gameObject[i], delay));
        }
        if(RecentGameData.listLevelType[7] && !isDoneTargets[7])
        {
            // Launches one attack from the local position of each eaten object.
            createGhostAttack(gameObject, length);
        }
    }

    IEnumerator moveNumberObject(GameObject numberObject, Vector3 endPoint, float duration)
    {
        // Making the collider a trigger and removing the Rigidbody2D stop physics from pushing or
        // colliding the object while it is moved by script.
        numberObject.collider2D.isTrigger = true;
        Destroy(numberObject.GetComponent<Rigidbody2D>());

        Transform transform = numberObject.transform;
        Vector3 startPoint = transform.position;
        yield return StartCoroutine(moveObject(transform, startPoint, endPoint, duration));
    }

    /// <summary>
    /// Moves linearly from start to end over the duration. Example: a duration of 2 gives a rate of
    /// 0.5, about 120 frames at 60 fps. Vector3.Lerp clamps t, so an overshoot on the last frame
    /// stays at the end point. The loop stops early if the object is destroyed.
    /// </summary>
    IEnumerator moveObject(Transform tranform, Vector3 startPoint, Vector3 endPoint, float duration)
    {
        float i = 0.0f;
        float rate = 1.0f / duration;
        while (i < 1.0f && tranform != null)
        {
            i += Time.deltaTime * rate;
            tranform.position = Vector3.Lerp(startPoint, endPoint, i);
            yield return null;
        }
    }

    /// <summary>
    /// Waits for the delay, then destroys the object; a zero delay still lets one frame pass first.
    /// </summary>
    public IEnumerator killObject(GameObject numberObject, float delay)
    {
        yield return new WaitForSeconds(delay);
        Destroy(numberObject);
    }

    /// <summary>
    /// Converts neighbouring cells in both view and matrix: an X cell becomes a question, and a
    /// question cell becomes a random number.
    /// </summary>
    void eatNearNumber(NumberPosition[] numberPosition)
    {
        int length = numberPosition.Length;
        int chageNumber = 0;
        for (int i = 0; i < length; i++)
        {
            int x_index = numberPosition[i].x;
            int y_index = numberPosition[i].y;
            if (GAME_MATRIX[x_index][y_index] == BusinessCalculator.X_NUMBER)
            {
                chageNumber = BusinessCalculator.QUESTION_NUMBER;
            }
            else if (GAME_MATRIX[x_index][y_index] == BusinessCalculator.QUESTION_NUMBER)
            {
                // Integer Range(2, 9) gives a value from 2 to 8.
                chageNumber = UnityEngine.Random.Range(2, 9);
            }
            NUMBERS[x_index, y_index].GetComponent<Play_NumberScript>().setNumber(chageNumber);
            GAME_MATRIX[x_index][y_index] = chageNumber;
        }
    }

    void gameFinish()
    {
        // Stars need checkPassRequire to succeed and a score of at least firstScore. A pass below
        // firstScore keeps 4, which finishScene shows as a loss. Example: with thresholds 1000,
        // 2000 and 3000, a score of 2500 earns 2 stars.
        int starNumber = 4; // 4 is mean not pass level
        bool passLevel = checkPassRequire();
        if (passLevel)
        {
            if (RecentGameData.recentScore >= RecentGameData.thirdScore)
            {
                starNumber = 3;
            }
            else if (RecentGameData.recentScore >= RecentGameData.secondScore)
            {
                starNumber = 2;
            }
            else if (RecentGameData.recentScore >= RecentGameData.firstScore)
            {
                starNumber = 1;
            }
            if (starNumber < 4)
            {
                // Stars are saved only when they beat the stored value; a stored 4 counts as worse
                // than any star.
                if (RecentGameData.starNumber == 4 || starNumber > RecentGameData.starNumber)
                {
                    updateStarLevel(RecentGameData.levelNumber, starNumber);
                }
            }

            RecentGameData.starNumber = starNumber;
        }
        else
        {
            RecentGameData.starNumber = 4;
        }

        // update high score
        if (RecentGameData.recentScore > RecentGameData.highScore)
        {
            RecentGameData.highScore = RecentGameData.recentScore;
            // Saved per level under "HightScore_" followed by the level number.
            PlayerPrefs.SetInt("HightScore_" + RecentGameData.levelNumber, RecentGameData.recentScore);
        }

        // Setting this halts Update and the walker tick. finishScene then plays the result and
        // schedules the scene change.
        isGameFinish = true;
        finishScene();
    }

    bool checkPassRequireNumbes()
    {
        // True only when every requirement entry has gone negative; an empty list counts as
        // passed.
        bool result = true;
        for (int i = 0; i < requireNumbers.Length; i++)
        {
            if (requireNumbers[i] >= 0)
            {
                result = false;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Passes only when each enabled level type has its target done. Type 3 also counts as done if
    /// the drawn walker is standing on the door, even when the tick has not yet handled it.
    /// Example: types 1 and 3 enabled with only target 1 done fails unless the walker is on the
    /// door.
    /// </summary>
    bool checkPassRequire()
    {
        bool result = true;
        // special process for move to target
        for (int i = 0; i < levelTypeLength; i++)
        {
            if (RecentGameData.listLevelType[i] && !isDoneTargets[i])
            {
                if (i == 3) // anhxtang
                {
                    if (BusinessCalculator.isMatchPosition(anhxtanhTempPosition, RecentGameData.doorPosition))
                    {
                        isDoneTargets[i] = true;
                    }
                }
            }
        }
        for (int i = 0; i < levelTypeLength; i++)
        {
            if (RecentGameData.listLevelType[i] && !isDoneTargets[i])
            {
                result = false;
                break;
            }
        }
        return result;
    }

    int addBonusScore()
    {
        // Example: 5 turns left gives 500.
        return 100 * turnLeft;
    }

    void finishScene()
    {
        // The next scene loads after 3 s whatever the outcome; star counts 1 to 3 count as a win.
        StartCoroutine(initialNextScene(3));// delay 3 seconds for display text
        if (RecentGameData.starNumber > 0 && RecentGameData.starNumber < 4)
        {
            playSoundFinish(true);
            createFinishSprite(true);
        }
        else
        {
            playSoundFinish(false);
            createFinishSprite(false);
        }
    }

    private void createFinishSprite(bool isWin)
    {
        // Both outcomes use the "LoseText" prefab, with isWin passed to its FinishIconBackground.
        Object prefab = Resources.Load("LoseText");
        GameObject newRow = (GameObject)Instantiate(prefab);
        newRow.GetComponent<FinishIconBackground>().setIsWinSprite(isWin);
    }

    /* utility method for requirement */
    public void setRecentScore(int score)
    {
        RecentGameData.recentScore = score;
    }

    public void setTargetScore(int score)
    {
        // Stores the target and shows it on the top panel.
        targetScore = score;
        topPanelScript.setTargetScoreView(score);
    }

    void addScore(Vector3 position, int addNumber)
    {
        // Adds to the shared score and shows a "+n" popup at the given world position. Both
        // thresholds are strict: with firstScore 1000, reaching 1000 sets nothing and 1001 sets
        // both. Target 6 is marked without a sound.
        RecentGameData.recentScore = RecentGameData.recentScore + addNumber;
        smallScoreManager.ShowSmallScore(position, "+" + addNumber);
        if (!isDoneTargets[1] && RecentGameData.recentScore > RecentGameData.firstScore)
        {
            isDoneTargets[1] = true;
            playSoundDoneTarget();
        }
        if(!isDoneTargets[6] && RecentGameData.recentScore > RecentGameData.firstScore)
        {
            isDoneTargets[6] = true;
        }
    }

    void playSoundFinish(bool isWinner)
    {
        // Each sound plays by instantiating its prefab, and only when sound is enabled.
        if (RecentGameData.isPlaySound)
        {
            if (isWinner)
            {
                Instantiate(sound_WinnerPrefab);
            }
            else
            {
                Instantiate(sound_LosserPrefab);
            }
        }
    }

    void playSoundSelect(bool isTrue)
    {
        if (RecentGameData.isPlaySound)
        {
            Instantiate(sound_SelectTruePrefab);
        }
    }

    void playSoundDoneTarget()
    {
        if (RecentGameData.isPlaySound)
        {
            Instantiate(sound_DoneTarget);
        }
    }

    void playSoundWalking()
    {
        if(RecentGameData.isPlaySound)
        {
            Instantiate(sound_Walking);
        }
    }

    IEnumerator initialNextScene(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Loads the scene at build index 3 after the delay, counted in scaled time.
        Application.LoadLevel(3);
    }

    void updateAnhxtanhBehavior(int eatNumber, int textNumber)
    {
        // Picks the walker's animation by how many cells were eaten: 0 (from the idle timer)
        // waits, 3–4 good, 5–6 very good, 7 the top animation.
        if (eatNumber <= 0)
        {
            anhxtanhScript.setAnimation_Waiting(textNumber);
        }
        else if (eatNumber <= 4)
        {
            anhxtanhScript.setAnimation_Good(textNumber);
        }
        else if (eatNumber <= 6)
        {
            anhxtanhScript.setAnimation_VerryGood(textNumber);
        }
        else
        {
            anhxtanhScript.setAnimation_Obsolute(textNumber);
        }
    }

    void updateStarLevel(int level, int starNumber)
    {
        // Saves the level's stars. A passing result also unlocks the next level by writing 4 when
        // its key is missing, since GetInt then returns 0.
        PlayerPrefs.SetInt("StarNumber_" + level, starNumber);
        if (starNumber > 0 && starNumber < 4)
        {
            int nextLevel = PlayerPrefs.GetInt("StarNumber_" + (level + 1));
            if (nextLevel == 0)
            {
                PlayerPrefs.SetInt("StarNumber_" + (level + 1), 4);
            }
        }
    }

    void createGhostAttack(GameObject[] eatedNumber, int length)
	{
        for (int i = 0; i < length; i++)
        {
            Vector2 position = eatedNumber[i].transform.localPosition;
            bulletScriptManager.createAttack(position);
        }
    }

    /// <summary>
    /// Spawns a ghost over a random column, one row above the top row. The position and layout go
    /// to its script rather than to Instantiate.
    /// </summary>
    GameObject createRunningGhost()
    {
        GameObject newGhost = null;
        Object prefab = Resources.Load("runningGhost");
        int MIN_COLUMN = 0;
        int MAX_COLUMN = GAME_COLUMN;
        int rand = UnityEngine.Random.Range(MIN_COLUMN,MAX_COLUMN);
        Vector3 position = new Vector3(MIN_X + rand * ITEM_WIDTH + (ITEM_WIDTH / 2), MIN_Y + GAME_ROW * ITEM_HEIGHT + (ITEM_HEIGHT / 2), 10);
        newGhost = (GameObject)Instantiate(prefab);
        newGhost.GetComponent<Play_GhostRunningScript>().setGhostData (transform, MIN_X, ITEM_WIDTH, GAME_COLUMN, position, NUMBER_SCALE_VECTOR);
        return newGhost;
    }

    IEnumerator removeAnhxtanhLevelObject(float delay)
    {
        // Clears the walker, door and ghost objects after the delay so the door animation can play
        // first.
        yield return new WaitForSeconds(delay);
        Destroy(anhxtanhNumber);
        Destroy(doorNumber);
        if (ghostNumber != null && ghostNumber.Length > 0)
        {
            for (int i = 0; i < ghostNumber.Length; i++)
            {
                Destroy(ghostNumber[i]);
            }
        }
    }

    #endregion


    #region Tutorial method must detail

    /// <summary>
    /// Removes the hand and tutorial sprite if they exist and tells RecentGameData the tutorial is
    /// over.
    /// </summary>
    private void finishTutorial()
    {
        if (handTutorial != null)
        {
            Destroy(handTutorial);
        }
        if (tutorialSprite != null)
        {
            Destroy(tutorialSprite);
        }
        RecentGameData.tutorialFinish();
    }

    /// <summary>
    /// Highlights the cells of a hint and moves the hand through them. On level 1, turn 0 uses a
    /// row found by searchRowResult and turn 1 a column found by searchColumnResult. On level 6 the
    /// hint runs from the door to the walker.
    /// </summary>
    public void gameTutorial(int levelNumber, int turn)
    {
        tutorialSprite.SetActive(true);
        handTutorialScript = (HandTutorial)handTutorial.GetComponent(typeof(HandTutorial));
        NumberPosition[] tutorialRow = null;
        if (levelNumber == 1)
        {
            if (turn == 0)
            {
                tutorialRow = BusinessCalculator.searchRowResult(GAME_MATRIX);
            }
            else if (turn == 1)
            {
                tutorialRow = BusinessCalculator.searchColumnResult(GAME_MATRIX);
            }
        }
        else if (levelNumber == 6)
        {
            tutorialRow = new NumberPosition[2];
            // Door and walker positions store the column in x, so they are swapped into (row,
            // column) to index NUMBERS. This relies on anhxtanhPosition, which showGamePlay sets
            // only for level type 3.
            tutorialRow[0] = new NumberPosition(RecentGameData.doorPosition.y, RecentGameData.doorPosition.x);
            tutorialRow[1] = new NumberPosition(anhxtanhPosition.y, anhxtanhPosition.x);
        }
        if (tutorialRow != null && tutorialRow.Length > 0)
        {
            int length = tutorialRow.Length;
            Vector3[] tutorialVector = new Vector3[length];
            for (int i = 0; i < length; i++)
            {
                // Each hinted cell gets sprite order 4, text order 5 and z −200; the hand then
                // follows those positions in order.
                GameObject numberObject = NUMBERS[tutorialRow[i].x, tutorialRow[i].y];
                numberObject.GetComponent<SpriteRenderer>().renderer.sortingOrder = 4;
                Vector3 position = numberObject.transform.position;
                position.z = -200;
                numberObject.transform.position = position;
                tutorialVector[i] = position;
                GameObject textChild = numberObject.transform.GetChild(0).gameObject;
                textChild.GetComponent<TextMesh>().renderer.sortingOrder = 5;
            }
            if (tutorialRow != null)
            {
                handTutorialScript.setHandPosition(tutorialVector);
            }
        }
    }
    #endregion
}
