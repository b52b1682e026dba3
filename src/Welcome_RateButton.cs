/*
 * On click, opens the store link returned by RecentGameData.getUrlInStore.
 */
using UnityEngine;

public class Welcome_RateButton : MonoBehaviour {

	void OnMouseDown()
	{
		Application.OpenURL(RecentGameData.getUrlInStore());
	}
}
