/*
 * Swaps this icon and its first child's sprites to the win images on request, and spins that child
 * 30 degrees per second about z.
 */
using UnityEngine;

public class FinishIconBackground : MonoBehaviour {

    private GameObject backgroundObject;

	void Awake () {
        backgroundObject = this.gameObject.transform.GetChild(0).gameObject;
	}

    public void setIsWinSprite(bool isWin) {
        // A false argument leaves both sprites unchanged.
        if (isWin)
        {
            this.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Images/winTexture");
            Sprite backgroundSprite = Resources.Load<Sprite>("Images/winBackground");
            backgroundObject.GetComponent<SpriteRenderer>().sprite = backgroundSprite;
        }
    }
	
	void Update () {
        backgroundObject.transform.Rotate(0, 0, 30 * Time.deltaTime);
	}
}
