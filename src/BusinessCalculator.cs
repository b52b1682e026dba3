/*
 * Places this object at the bottom edge of the main camera's view on start.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Xml.Linq;

public class BusinessCalculator {

    //Const value fot logic
    public const int ANHXTANH_NUMBER = 100;
    public const int DOOR_NUMBER = 200;
    public const int NUCLEAR_NUMBER = 300;
    public const int QUESTION_NUMBER = 400;
    public const int X_NUMBER = 500;
    /// <summary>
    /// Operator codes held in the arrays from buildResultStructure: a 1 means the next operand is
    /// added, a 0 that it is subtracted.
    /// </summary>
    public const int SUB = 0;
    public const int ADD = 1;
    static XElement GAME_DATA_ELEMENT;

    /// <summary>
    /// Runs once before the first use of the class, so the GameData text asset must sit in a
    /// Resources folder; if it is missing, Resources.Load returns null and the type initializer
    /// throws.
    /// </summary>
    static BusinessCalculator() {
        TextAsset gameDataFile = (TextAsset)Resources.Load("GameData");
        GAME_DATA_ELEMENT = XDocument.Parse(gameDataFile.text).Element("GameData");
    }

    /*Update and check number in ghost lightning*/
    public static bool increaseNumbers(int[][] GAME_MATRIX, GameObject[,] NUMBERS, bool isAdd) {
        // Adds one (isAdd) or subtracts one from each cell whose current value is below
        // ANHXTANH_NUMBER, so object codes of 100 and up never change, and skips any change that
        // would go below zero. Cells are indexed GAME_MATRIX[j][i], with j bounded by the first
        // row's length and i by the row count. Each accepted change is mirrored on the matching
        // NUMBERS view through addNumber. Returns true when any new value passes 9: 9 plus one
        // gives 10 and true, while 0 minus one is skipped.
        bool highValueEvent = false;
        int rowNumber = GAME_MATRIX.Length;
        int colNumber = GAME_MATRIX[0].Length;
        int newValue;
        int addingValue = isAdd ? 1 : -1;
        for (int j = 0; j < colNumber; j++)
        {
            for (int i = 0; i < rowNumber; i++)
            {
                newValue = GAME_MATRIX[j][i] + addingValue;
                // A -1 cell left by updateMatrix passes this test on an add and becomes 0, but
                // stays -1 on a subtract.
                if (newValue >= 0 && GAME_MATRIX[j][i] < ANHXTANH_NUMBER)
                {
                    GAME_MATRIX[j][i] = newValue;
                    NUMBERS[j, i].GetComponent<Play_NumberScript>().addNumber(addingValue);
                    if (newValue > 9)
                    {
                        highValueEvent = true;
                    }
                }
            }
        }
        return highValueEvent;
    }

    /*Check object near true result points. Example X object, Question object*/
    public static NumberPosition[] checkNearObject(int[][] inputMatrix, NumberPosition[] numberPos) {
        // Needs at least two positions: a shared x sends the run to getNearByX, anything else to
        // getNearByY. The result lists QUESTION_NUMBER or X_NUMBER cells touching the run and may
        // be empty, but is not null.
        NumberPosition[] result = null;
        if (numberPos[0].x == numberPos[1].x)
        {
            result = getNearByX(inputMatrix, numberPos);
        }
        else 
        {
            result = getNearByY(inputMatrix, numberPos);
        }
        return result;
    }

    /*Get all X or Question near target true selected*/
    private static NumberPosition[] getNearByX(int[][] inputMatrix, NumberPosition[] numberPos) {
        // For each run cell it checks x - 1 and x + 1 at the same y, then the cell before the
        // first entry and after the last, so numberPos must be ordered by rising y. A run at x 2
        // over y 3 to 5 checks (1,3), (1,4), (1,5), (3,3), (3,4), (3,5), (2,2) and (2,6). The
        // upper x bound is Play_GamePanel.GAME_COLUMN and the upper y bound GAME_ROW.
        NumberPosition[] result = null;
        ArrayList stack = new ArrayList();
        int numberLength = numberPos.Length;
        //Get on top and bottom
        int pos = numberPos[0].x;
        int y;
        int addX = pos + 1;
        int subX = pos - 1;

        if (subX > -1)
        {
            for (int i = 0; i < numberLength; i++)
            {
                y = numberPos[i].y;
                if (inputMatrix[subX][y] == BusinessCalculator.QUESTION_NUMBER ||
                    inputMatrix[subX][y] == BusinessCalculator.X_NUMBER)
                {
                    stack.Add(new NumberPosition(subX, y));
                }
            }
        }
        
        if (addX < Play_GamePanel.GAME_COLUMN)
        {
            for (int i = 0; i < numberLength; i++)
            {
                y = numberPos[i].y;
                if (inputMatrix[addX][y] == BusinessCalculator.QUESTION_NUMBER ||
                    inputMatrix[addX][y] == BusinessCalculator.X_NUMBER)
                {
                    stack.Add(new NumberPosition(addX, y));
                }
            }
        }
        
        //Get on left of first number
        pos = numberPos[0].x;
        y = numberPos[0].y - 1;
        if (y > -1)
        {
            if (inputMatrix[pos][y] == BusinessCalculator.QUESTION_NUMBER ||
                inputMatrix[pos][y] == BusinessCalculator.X_NUMBER)
            {
                stack.Add(new NumberPosition(pos, y));
            }
        }
        //Get on right of last number
        pos = numberPos[numberLength - 1].x;
        y = numberPos[numberLength - 1].y + 1;
        if (y < Play_GamePanel.GAME_ROW)
        {
            if (inputMatrix[pos][y] == BusinessCalculator.QUESTION_NUMBER ||
                inputMatrix[pos][y] == BusinessCalculator.X_NUMBER)
            {
                stack.Add(new NumberPosition(pos, y));
            }
        }
        
        // Copies the ArrayList into a typed NumberPosition array; with no hits this is an empty
        // array.
        result = stack.ToArray(typeof(NumberPosition)) as NumberPosition[];
        return result;
    }

    /*Get all X or Question near target true selected*/
    private static NumberPosition[] getNearByY(int[][] inputMatrix, NumberPosition[] numberPos) {
        // Mirrors getNearByX for a run sharing one y: it checks y - 1 and y + 1 beside every run
        // cell, then x - 1 above the first entry and x + 1 below the last, so entries must be
        // ordered by rising x. The y bound is GAME_COLUMN and the x bound GAME_ROW.
        NumberPosition[] result = null;
        ArrayList stack = new ArrayList();
        int numberLength = numberPos.Length;
        //Get on left and right
        int pos = numberPos[0].y;
        int x;
        int addY = pos + 1;
        int subY = pos - 1;

        if (subY > -1)
        {
            for (int i = 0; i < numberLength; i++)
            {
                x = numberPos[i].x;
                if (inputMatrix[x][subY] == BusinessCalculator.QUESTION_NUMBER ||
                    inputMatrix[x][subY] == BusinessCalculator.X_NUMBER)
                {
                    stack.Add(new NumberPosition(x, subY));
                }
            }
        }

        if (addY < Play_GamePanel.GAME_COLUMN)
        {
            for (int i = 0; i < numberLength; i++)
            {
                x = numberPos[i].x;
                if (inputMatrix[x][addY] == BusinessCalculator.QUESTION_NUMBER ||
                    inputMatrix[x][addY] == BusinessCalculator.X_NUMBER)
                {
                    stack.Add(new NumberPosition(x, addY));
                }
            }
        }
        
        //Get on top of first number
        pos = numberPos[0].y;
        x = numberPos[0].x - 1;
        if (x > -1)
        {
            if (inputMatrix[x][pos] == BusinessCalculator.QUESTION_NUMBER ||
                inputMatrix[x][pos] == BusinessCalculator.X_NUMBER)
            {
                stack.Add(new NumberPosition(x, pos));
            }
        }
        //Get on bottom of last number
        pos = numberPos[numberLength - 1].y;
        x = numberPos[numberLength - 1].x + 1;
        if (x < Play_GamePanel.GAME_ROW)
        {
            if (inputMatrix[x][pos] == BusinessCalculator.QUESTION_NUMBER ||
                inputMatrix[x][pos] == BusinessCalculator.X_NUMBER)
            {
                stack.Add(new NumberPosition(x, pos));
            }
        }
        
        result = stack.ToArray(typeof(NumberPosition)) as NumberPosition[];
        return result;
    }

    /*Calculate score follow rule*/
    public static int calculateScore(int[] selectedNumber) {
        // Starts from a size bonus (30 for three values up to 1000 for seven, nothing for any
        // other length), then adds 100 for each value equal to 0 or 9. For example, [9, 4, 0, 5]
        // scores 100 + 100 + 100 = 300.
        int resultScore = 0;
        int length = selectedNumber.Length;
        switch (length)
        {
            case 3:
                resultScore += 30;
                break;
            case 4:
                resultScore += 100;
                break;
            case 5:
                resultScore += 200;
                break;
            case 6:
                resultScore += 500;
                break;
            case 7:
                resultScore += 1000;
                break;
        }

        int tempValue;
        for (int i = 0; i < length; i++)
        {
            tempValue = selectedNumber[i];
            if (tempValue == 0 || tempValue == 9)
            {
                resultScore += 100;
            }
        }
        return resultScore;
    }

    /*Compare if 2 object in 2 dimension is match*/
    public static bool isMatchPosition(NumberPosition first, NumberPosition second) {
        // Returns false when either side is null, so two nulls do not match.
        bool result = false;
        if (first != null && second != null && 
            first.x == second.x && first.y == second.y)
        {
            result = true;
        }
        return result;
    }

    /*
     Update visual game and game matrix
     Update matrix with empty point
     Return object array has update
   */
    public static GameObject[] updateMatrix(NumberPosition[] numberPos, int[][] inputMatrix, GameObject[,] NUMBERS) {
        // The first pass stores each matched view and marks its cell -1 before any shifting, so
        // the second pass sees every gap at once. For each matched position, the second pass
        // counts the -1 cells from that x upward and slides the rest of column y down by that
        // count into lower x. It writes -1 behind the moved values and moves the NUMBERS
        // references along. Removed views come back in numberPos order.
        int numbersLength = numberPos.Length;
        GameObject[] movingObjects = new GameObject[numbersLength];

        // Update matrix and get updating objects list
        int x, y;
        for (int i = 0; i < numbersLength; i++)
        {
            x = numberPos[i].x;
            y = numberPos[i].y;
            movingObjects[i] = NUMBERS[x, y];
            inputMatrix[x][y] = -1;//Mark as update to prevent logic affect
        }

        int length = inputMatrix.Length;
        int index;
        for (int i = 0; i < numbersLength; i++)
        {
            x = numberPos[i].x;
            y = numberPos[i].y;
            index = 0;
            //Find the object to push to empty point
            while (x + index < length && inputMatrix[x + index][y] < 0)
            {
                index++;
            }
            // For the column [5, -1, -1, 8, 2], the entry for row 1 finds index 2 and yields [5,
            // 8, 2, -1, -1]. Row 2 then holds 2, so its entry gets index 0 and skips this block.
            if (index > 0)
            {
                //Update all point from empty position to bottom
                for (int j = x; j < length - index; j++)
                {
                    inputMatrix[j][y] = inputMatrix[j + index][y];
                    inputMatrix[j + index][y] = -1;
                    NUMBERS[j, y] = NUMBERS[j + index, y];
                }
            }
        }
        return movingObjects;
    }

    /* 
     Search true result in row 
     Return selected object position group
     */
    public static NumberPosition[] searchRowResult(int[][] inputMatrix) {
        // Checks rows in order and stops at the first one where checkTrueSelected finds a window.
        // It returns that window's cells as (row, column) positions in rising column order, or
        // null when no row matches.
        NumberPosition[] result = null;
        int rowLength = inputMatrix.Length;
        int[] values;
        for (int i = 0; i < rowLength; i++)
        {
            values = inputMatrix[i];
            values = checkTrueSelected(inputMatrix, i, values, true);
            if (values != null && values.Length > 0)
            {
                result = new NumberPosition[values.Length];
                for (int j = 0; j < values.Length; j++)
                {
                    result[j] = new NumberPosition(i, values[j]);
                }
                break;
            }
        }
        return result;
    }

    /* 
     Search true result in column 
     Return selected object position group
     */
    public static NumberPosition[] searchColumnResult(int[][] inputMatrix) {
        // Copies each column into values, but checkTrueSelected only uses its length. The column
        // index goes in as the row argument with isRowCheck false, and hits come back as (row,
        // column) in rising row order. The column count is taken from inputMatrix[0].
        NumberPosition[] result = null;
        int rowLength = inputMatrix.Length;
        int colLength = inputMatrix[0].Length;
        int[] values;
        for (int i = 0; i < colLength; i++)
        {
            values = new int[rowLength];
            for (int j = 0; j < rowLength; j++)
            {
                values[j] = inputMatrix[j][i];
            }

            values = checkTrueSelected(inputMatrix, i, values, false);
            if (values != null && values.Length > 0)
            {
                result = new NumberPosition[values.Length];
                for (int j = 0; j < values.Length; j++)
                {
                    result[j] = new NumberPosition(values[j], i);
                }
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Returns the operator bits of the first sign sequence whose value equals trueResult. It
    /// returns null when none matches or there are fewer than two operands. When several sign
    /// choices reach the target, the lowest leaf index wins.
    /// </summary>
    private static int[] checkGameBusiness(int[] selectedNumbers, int trueResult) {
        int[] result = null;
        int length = selectedNumbers.Length;
        if (length > 1)
        {
            int[] treeStage = calculateGameBusiness(selectedNumbers);
            int lengthTree = treeStage.Length;
            for (int i = 0; i < lengthTree; i++)
            {
                if (trueResult == treeStage[i])
                {
                    result = buildResultStructure(length, i);
                    break;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Turns a leaf index from calculateGameBusiness into valueLength - 1 operator codes. It writes
    /// the index's binary digits from the last slot backward, and leading slots stay 0 (SUB). For
    /// operands [2, 3, 4] the leaves are [-5, 3, 1, 9]; target 1 sits at index 2, binary 10, which
    /// gives [ADD, SUB], that is 2 + 3 - 4.
    /// </summary>
    private static int[] buildResultStructure(int valueLength, int position) {
        int[] result = new int[valueLength - 1];
        //set default top is negative
        int index = valueLength - 2;
        for (int i = 0; i < valueLength - 1; i++)
        {
            result[i] = 0;
        }

        int mod;
        while (position > 0)
        {
            mod = position / 2;
            result[index] = (position % 2);
            index--;
            position = mod;
        }
        return result;
    }

    /*Get game business 1 dimension array*/
    public static string checkGameBusiness(int[] selectedNumbers) {

        // Returns the equation text when the last value is reachable from the others, otherwise an
        // empty string.
        return checkArrayBusiness(selectedNumbers);
    }

    /// <summary>
    /// Needs at least three values: all but the last become operands and the last is the target, so
    /// [2, 3, 4, 1] yields 2 + 3 - 4 = 1. Shorter input or no matching signs give an empty string,
    /// never null.
    /// </summary>
    private static string checkArrayBusiness(int[] selectedNumbers) {
        string result = string.Empty;
        int[] checkResults = null;
        int length = selectedNumbers.Length;
        if (selectedNumbers.Length > 2)
        {
            int tempValue = selectedNumbers[length - 1];
            int[] rootNumbers = new int[length - 1];
            for (int i = 0; i < length - 1; i++)
            {
                rootNumbers[i] = selectedNumbers[i];
            }
            checkResults = checkGameBusiness(rootNumbers, tempValue);
            if (checkResults != null && checkResults.Length > 0)
            {
                result = buildResultString(checkResults, rootNumbers, tempValue);
            }
        }
        return result;
    }

    /// <summary>
    /// Interleaves each operand with the sign for its code, then appends the last operand (at the
    /// index equal to the operator count) and the target. rootNumbers must therefore be exactly one
    /// longer than operators.
    /// </summary>
    private static string buildResultString(int[] operators, int[] rootNumbers, int trueResult) {
        string result = string.Empty;
        if (operators != null)
        {
            for (int i = 0; i < operators.Length; i++)
            {
                result += rootNumbers[i];
                if (operators[i] == BusinessCalculator.ADD)
                {
                    result += " + ";
                }
                else if (operators[i] == BusinessCalculator.SUB)
                {
                    result += " - ";
                }
                else
                {
                    result += " * ";
                }
            }
            result += rootNumbers[operators.Length];
            result += " = ";
            result += trueResult;
        }
        return result;
    }

    public static int[] reverseArray(int[] tempArray) {
        // Builds a new reversed copy and leaves the input unchanged.
        int length = tempArray.Length;
        int[] returnArray = new int[length];
        for (int i = 0; i < length; i++)
        {
            returnArray[length - i - 1] = tempArray[i];
        }
        return returnArray;
    }

    /*
     Check if true result in search array row or column
     Return position index of true result
     */
    private static int[] checkTrueSelected(int[][] matrix, int row, int[] cols, bool isRowCheck) {
        // Because startIndex grows with i, each window covers indices i - 3 to i; a seven-cell
        // line gives 0-3, 1-4, 2-5 and 3-6. Cells are read from matrix, and only the length of
        // cols is used. The first window checkArrayBusiness accepts comes back as its indices, and
        // lines shorter than four give null.
        int[] result = null;
        int length = cols.Length;
        int[] temps;
        int currentIndex;
        int startIndex = 0;
        for (int i = 3; i < length; i++)
        {
            //Remove in first in 1's search
            currentIndex = 0;
            temps = new int[i - startIndex + 1];
            for (int j = startIndex; j <= i; j++)
            {
                if (isRowCheck)
                {
                    temps[currentIndex] = matrix[row][j];
                }
                else 
                {
                    temps[currentIndex] = matrix[j][row];
                }
                currentIndex++;
            }

            string results = checkArrayBusiness(temps);
            if (results != null && results.Length > 0)
            {
                result = new int[i - startIndex + 1];
                currentIndex = 0;
                for (int j = startIndex; j <= i; j++)
                {
                    result[currentIndex] = j;
                    currentIndex++;
                }
                break;
            }
            startIndex++;
        }

        return result;
    }

    private static int[] splitArray(int[] inputArray, int startPosition, int endPosition) {
        // Copies the inclusive range, so start 1 and end 3 return three elements.
        int[] result = new int[endPosition - startPosition + 1];
        int index = 0;
        for (int i = startPosition; i <= endPosition; i++)
        {
            result[index] = inputArray[i];
            index++;
        }
        return result;
    }

    private static int[] calculateGameBusiness(int[] numbers) {
        // The first operand is the root, and each later operand doubles the leaf count, so n
        // operands give 2^(n - 1) signed sums in the order buildResultStructure decodes. Fewer
        // than two operands give null.
        int[] result = null;
        int numbersLength = numbers.Length;
        if (numbersLength > 1)
        {
            result = new int[1];
            result[0] = numbers[0];
            for (int i = 1; i < numbersLength; i++)
            {
                result = calculateMultiState(result, numbers[i]);
            }
        }
        else
        {
            result = null;
        }
        return result;
    }

    private static int[] calculateMultiState(int[] rootResult, int newNumber) {
        // Each earlier value v yields v - newNumber at slot 2i and v + newNumber at 2i + 1, which
        // is why bit 0 means SUB and bit 1 ADD. An empty input gives null.
        int[] result = null;
        int rootResultLength = rootResult.Length;
        if (rootResultLength > 0)
        { 
            result = new int[rootResultLength * 2];
            int tempValue;
            for (int i = 0; i < rootResultLength; i++)
            {
                tempValue = rootResult[i];
                result[i * 2] = tempValue - newNumber;
                result[i * 2 + 1] = tempValue + newNumber;
            }
        }
        else
        {
            result = null;
        }
        return result;
    }

    /*Initial new level seting with target score 1 score level 0 star config*/
    public static void initialTargetScore(int levelNumber) {
        // Matches level elements by comparing the number attribute with the decimal text of
        // levelNumber and copies the first match's firstscore. With no match nothing changes; a
        // missing firstscore element or non-numeric text throws.
        var result =
            from el in GAME_DATA_ELEMENT.Elements("level")
            where (string)el.Attribute("number") == string.Empty + levelNumber
            select el;
        foreach (XElement levelElement in result)
        {
            string values = levelElement.Element("firstscore").Value;
            RecentGameData.firstScore = int.Parse(values);
            break;
        }
    }

    /*Initial new level seting without target score, 1 score level and star*/
    public static void initialGameData(int levelNumber) {
        // Resets RecentGameData, then reads the first matching level. Its type element holds
        // comma-separated codes; each code is switched on in listLevelType and loads its own
        // fields.
        RecentGameData.resetLevel();
        var result =
            from el in GAME_DATA_ELEMENT.Elements("level")
            where (string)el.Attribute("number") == string.Empty + levelNumber
            select el;
        foreach (XElement levelElement in result)
        {
            string type = levelElement.Element("type").Value;
            foreach (int num in splitNumberFromString(type))
            {

                RecentGameData.listLevelType[num] = true;
                if (num == 3)//ANHXANH
                {
                    string anhXanhPosition = levelElement.Element("anhxtanh_position").Value;
                    string doorPosition = levelElement.Element("door_position").Value;
                    RecentGameData.anhxanhPosition = readPositionFromString(anhXanhPosition, 0, 1);
                    RecentGameData.doorPosition = readPositionFromString(doorPosition, 0, 1);
                    XElement ghostPos = levelElement.Element("nuclear_position");
                    if (ghostPos != null)
                    {
                        string positionString = ghostPos.Value;
                        // The string length picks the pair count: 3 characters fit x,y, 7 fit two
                        // pairs and 11 fit three, which works only with single-digit coordinates.
                        // Any other length leaves ghostPositions unassigned here.
                        if (positionString.Length == 3)
                        {
                            RecentGameData.ghostPositions = new NumberPosition[1];
                            RecentGameData.ghostPositions[0] = readPositionFromString(positionString, 0, 1);
                        }
                        else if (positionString.Length == 7)
                        {
                            RecentGameData.ghostPositions = new NumberPosition[2];
                            RecentGameData.ghostPositions[0] = readPositionFromString(positionString, 0, 1);
                            RecentGameData.ghostPositions[1] = readPositionFromString(positionString, 2, 3);
                        }
                        else if (positionString.Length == 11)
                        {
                            RecentGameData.ghostPositions = new NumberPosition[3];
                            RecentGameData.ghostPositions[0] = readPositionFromString(positionString, 0, 1);
                            RecentGameData.ghostPositions[1] = readPositionFromString(positionString, 2, 3);
                            RecentGameData.ghostPositions[2] = readPositionFromString(positionString, 4, 5);
                        }
                    }
                }
                else if (num == ConstantConfig.REQUIRE_QUESTION)
                {
                    string value = levelElement.Element("questionrequire").Value;
                    RecentGameData.questionRequire = int.Parse(value);
                }
                else if (num == ConstantConfig.REQUIRE_BOARD)
                {
                    string value = levelElement.Element("numberrequire").Value;
                    RecentGameData.numberRequire = splitNumberFromString(value);
                }
                else if (num == 1)//SCORE
                {
                    string tempFirst = levelElement.Element("firstscore").Value;
                    string tempSecond = levelElement.Element("secondscore").Value;
                    string tempThird = levelElement.Element("thirdscore").Value;
                    RecentGameData.firstScore = int.Parse(tempFirst);
                    RecentGameData.secondScore = int.Parse(tempSecond);
                    RecentGameData.thirdScore = int.Parse(tempThird);
                }
                else if (num == ConstantConfig.REQUIRE_BOX)
                {
                    string value = levelElement.Element("xrequire").Value;
                    RecentGameData.xRequire = int.Parse(value);
                }
                else if (num == 7)//ghost
                {
                    string ghostDie = levelElement.Element("runningGhost").Value;
                    RecentGameData.ghostDied = int.Parse(ghostDie);
                }
                // These shared fields are rewritten with the same values for every listed code; a
                // missing totalturn, totaltime or maxnumber element makes .Value throw.
                RecentGameData.recentScore = 0;
                RecentGameData.levelNumber = levelNumber;
                RecentGameData.totalTurn = int.Parse(levelElement.Element("totalturn").Value);
                RecentGameData.totalTime = int.Parse(levelElement.Element("totaltime").Value);
                RecentGameData.maxNumber = int.Parse(levelElement.Element("maxnumber").Value);
                RecentGameData.starNumber = PlayerPrefs.GetInt("StarNumber_" + levelNumber);
            }
            // PlayerPrefs.GetInt gives 0 for an unsaved key, so a new level starts with no stars
            // and no high score.
            RecentGameData.highScore = PlayerPrefs.GetInt("HightScore_" + levelNumber);
            break;
        }
    }

    /*Read data from XML as string 'x,y'*/
    private static NumberPosition readPositionFromString(string positionString, int xPos, int yPos) {
        // Builds a position from the split entries at xPos and yPos, so 1,2,3,4 read at 2 and 3
        // gives (3,4). Any parse or index failure is swallowed and yields null.
        NumberPosition temp = null;
        try
        {
            int[] tempPos = splitNumberFromString(positionString);
            if (tempPos != null)
            {
                int x = tempPos[xPos];
                int y = tempPos[yPos];
                temp = new NumberPosition();
                temp.x = x;
                temp.y = y;
            }
        }
        catch (System.Exception)
        {
        }

        return temp;
    }

    private static int[] splitNumberFromString(string positionString) {
        // An empty string or an empty piece, as in 1,,2, makes int.Parse throw; the method never
        // returns null.
        int[] result = null;
        char[] charArray = new char[] { ',' };
        string[] splitResults = positionString.Split(charArray);
        result = new int[splitResults.Length];
        for (int i = 0; i < splitResults.Length; i++)
        {
            result[i] = int.Parse(splitResults[i]);
        }
        return result;
    }

    /*Get total score of game*/
    public static int getTotalScore() {
        // Sums the saved high scores of levels 0 to 19 under the HightScore_ keys that
        // initialGameData reads; unsaved levels add 0.
        int totalScore = 0;
        int number;
        for (int i = 0; i < 20; i++)
        {
            number = PlayerPrefs.GetInt("HightScore_" + i);
            totalScore += number;
        }
        return totalScore;
    }
}
