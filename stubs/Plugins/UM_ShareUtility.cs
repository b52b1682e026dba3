// Stand-in for the plug-in's UM_ShareUtility: nothing is posted, the share is logged.
using UnityEngine;

public class UM_ShareUtility {

	public static void FacebookShare (string text, Texture2D texture) {
		Debug.Log("Facebook share: " + text + " (image " + texture.width + " x " + texture.height + ")");
	}
}
