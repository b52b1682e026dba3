/*
 * Moves a pooled bullet up 3 units per frame while shown, then hides it after 2.2 seconds or when
 * it hits a runningGhost. Hiding resets the timer, so each createAttack gets a full lifetime.
 */
using UnityEngine;

public class Play_BulletScript : MonoBehaviour {
	public const float VISIBLE_TIME = 2.2f;

	private float counter;
	private bool isShow = false;
	// Use this for initialization
	void Awake () {
		// Starting hidden lets the pool treat the bullet as free.
		hideBullet ();
	}
	
	// Update is called once per frame
	void Update () {
		if (isShow) {
			counter -= Time.deltaTime;
			// With counter at 2.2 and 0.02 seconds per frame, the bullet moves for about 111
			// frames.
			if(counter >= 0){
				Vector3 position = this.transform.position;
				position.y+=3;
				this.transform.position = position;
			}else{
				hideBullet();
			}
		}
	}

	public void createAttack(Vector3 startPosition){
		this.renderer.enabled = true;
		this.transform.position = startPosition;
		isShow=true;
	}

	public bool isShowing(){
		return isShow;
	}

	public void hideBullet(){
		this.renderer.enabled = false;
		isShow=false;
		counter = VISIBLE_TIME;
	}


	void OnTriggerEnter2D (Collider2D other) {
		if (other.tag.Equals ("runningGhost")) {
			hideBullet();
		}
	}
}
