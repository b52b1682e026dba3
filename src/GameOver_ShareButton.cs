using UnityEngine;
using System.Collections;

public class GameOver_ShareButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseDown(){
		uploadScreenShort ();
	}
	void uploadScreenShort(){
		StartCoroutine (FBUploadScreenShort ());
	}
	IEnumerator FBUploadScreenShort(){
		
		// We should only read the screen after all rendering is complete
		yield return new WaitForEndOfFrame();
		
		// Create a texture the size of the screen, RGB24 format
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D( width, height, TextureFormat.RGB24, false );
		
		// Read screen contents into the texture
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0 );
		tex.Apply();
		
		string message = RecentGameData.getShareText();
		// The texture is destroyed right after this call, so sharing must finish using it
		// synchronously.
		UM_ShareUtility.FacebookShare(message, tex);
		
		// Cleanup
		Destroy( tex );
	}
}
