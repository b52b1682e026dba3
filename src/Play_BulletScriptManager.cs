/*
 * Keeps a fixed pool of bullets instantiated from the "bullet" resource. initBullets must run
 * before createAttack, which reuses the first bullet that is not showing.
 */
using UnityEngine;

public class Play_BulletScriptManager : MonoBehaviour {
	GameObject[] bulletObjects ;
	Play_BulletScript[] bulletScripts;
	private Object bulletPrefab;

	/// <summary>
	/// Public, so the Inspector can set the pool size; both the loop in initBullets and the loop in
	/// createAttack read it.
	/// </summary>
	public int OBJECT_LENGTH = 12;

	// Use this for initialization
	void Start () {
	}

	public void initBullets(){
		bulletPrefab = Resources.Load ("bullet");
		if (bulletPrefab != null) {
			bulletObjects = new GameObject[OBJECT_LENGTH];
			bulletScripts = new Play_BulletScript[OBJECT_LENGTH];
			GameObject tmpObject;
			for(int i = 0; i< OBJECT_LENGTH; i++){
				tmpObject = (GameObject) Object.Instantiate (bulletPrefab);
				bulletObjects[i] = tmpObject;
				bulletScripts[i] = tmpObject.GetComponent<Play_BulletScript> ();
			}
		} else {
			Debug.Log("Cannot found frefab:  Bullet");
		}
	}

	public void createAttack(Vector3 bulletPosition){
		for(int i=0; i<OBJECT_LENGTH; i++){
			// When every bullet is showing, no bullet is fired and the call does nothing.
			if(!bulletScripts[i].isShowing()){
				bulletScripts[i].createAttack(bulletPosition);
				break;
			}
		}
	}

	// Update is called once per frame
	void Update () {
	}
}
