/// <summary>
/// A board cell. Callers use x and y as row and column, or as column and row for the character.
/// </summary>
public class NumberPosition {

	public int x;
	public int y;

	public NumberPosition () {
	}

	public NumberPosition (int x, int y) {
		this.x = x;
		this.y = y;
	}

	public int getX () {
		return x;
	}

	public int getY () {
		return y;
	}

	// a new array, last position first
	public static NumberPosition[] reverseArray (NumberPosition[] positions) {
		int length = positions.Length;
		NumberPosition[] result = new NumberPosition[length];
		for (int i = 0; i < length; i++) {
			result[i] = positions[length - 1 - i];
		}
		return result;
	}
}
