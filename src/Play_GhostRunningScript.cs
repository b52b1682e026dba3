/*
 * Moves a ghost back and forth across a row of columns and kills it after enough bullet hits.
 * Update waits, picks a random column, then starts two coroutines: one slides the ghost there and
 * one returns the animation to idle when the slide ends. Bullet triggers lower the shared health
 * value. When health reaches zero, the ghost plays its death animation and sound, and its
 * GameObject is destroyed shortly after. setGhostData must supply the column layout before moves
 * land in the right place.
 */
using UnityEngine;
using System.Collections;

public class Play_GhostRunningScript : MonoBehaviour {

	public const float WAITING_TIME = 2f;

	public const int GHOST_STATUS_IDLE = 0;
	public const int GHOST_STATUS_ATTACKED = 1;
	public const int GHOST_STATUS_MOVING = 2;
	public const int GHOST_STATUS_DIED = 3;

	private float waitCounter;
	public AudioClip attackedGhost;
	public AudioClip diedGhost;
	public string[] ANIMATION_NAME = {"GhostMoving_Waiting",
									  "GhostMoving_Attacked",
									  "GhostMoving_Walking",
									  "GhostMoving_Dead"};

	/// <summary>
	/// Left edge, column width and column count, all set by setGhostData; together they define the
	/// column centres the ghost jumps between.
	/// </summary>
	private float MIN_X;
	private float ITEM_WIDTH;
	private int GAME_COLUMN;
	private int currentStatus;
	/// <summary>
	/// Column index of the last move target, used to make longer slides take longer.
	/// </summary>
	private int PREV_POSITION;

	/// <summary>
	/// Each bullet removes 100, so five hits take the ghost from 500 to 0.
	/// </summary>
	private int GHOST_HEALTH = 500;
	private Animator animator;

	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
		updateAnimation(GHOST_STATUS_IDLE);
		PREV_POSITION = 0;
		waitCounter = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		waitCounter += Time.deltaTime;
		// Moves stop once health is gone, so a dying ghost stays where it is.
		if (waitCounter >= WAITING_TIME && GHOST_HEALTH > 0) {
			// The integer Random.Range excludes its upper bound, so the result is a valid column
			// index from 0 to GAME_COLUMN - 1.
			int rndPosition = Random.Range(0, GAME_COLUMN);
			// Centre of the chosen column; for example, MIN_X -2, width 1 and column 3 give x 1.5.
			float ranX = MIN_X + rndPosition * ITEM_WIDTH + ITEM_WIDTH/2;
			Vector3 post = transform.position;
			post.x = ranX;
			// Travel time is one second per column crossed, so going from column 1 to column 4
			// takes 3 seconds.
			float waitTime = Mathf.Abs(rndPosition - PREV_POSITION)*1f;
			// A negative counter covers the travel time before the usual wait; in the 3-second
			// example, the next move starts 5 seconds later.
			waitCounter = -waitTime;
			updateAnimation(GHOST_STATUS_MOVING);
			StartCoroutine(moveObject(this.transform, this.transform.position, post, waitTime));
			StartCoroutine(stopMovingAnimation(waitTime));
			PREV_POSITION = rndPosition;
		}
	}

	public IEnumerator stopMovingAnimation(float delay) {
		yield return new WaitForSeconds(delay);
		updateAnimation(GHOST_STATUS_IDLE);
	}
	
	IEnumerator moveObject(Transform tranform, Vector3 startPoint, Vector3 endPoint, float duration) {
		float i = 0;
		float rate = 1/duration;
		// i is the fraction of the path covered. It grows by deltaTime / duration each frame until
		// it reaches 1, and Lerp clamps the final step onto endPoint.
		while (i < 1 && this.transform != null) {
			i += Time.deltaTime * rate;
			tranform.position = Vector3.Lerp(startPoint, endPoint, i);
			yield return null;
		}
	}

	public void setGhostData(Transform parentTransform,
	                         float MIN_X, float ITEM_WIDTH, int GAME_COLUMN,
	                         Vector3 positionVector, Vector3 scaleVector) {
		this.MIN_X = MIN_X;
		this.ITEM_WIDTH = ITEM_WIDTH;
		this.GAME_COLUMN = GAME_COLUMN;
		this.transform.parent = parentTransform;
		this.transform.position = positionVector;
		this.transform.localScale = scaleVector;
			
	}

	/// <summary>
	/// Idle and moving set a pair of bools so the animator holds that state, while attacked and
	/// died fire one-shot triggers; dying also plays its sound.
	/// </summary>
	public void updateAnimation(int animationType) {
		switch (animationType) {
		case GHOST_STATUS_IDLE:
			animator.SetBool ("isDefault", true);          
			animator.SetBool ("isMoving", false);
			break;
		case GHOST_STATUS_MOVING:		 
			animator.SetBool ("isDefault", false);
			animator.SetBool ("isMoving", true);
			break;
		case GHOST_STATUS_ATTACKED:
			animator.SetTrigger ("isAttacked");
			break;
		case GHOST_STATUS_DIED:
			animator.SetTrigger ("isDead");
			onDied();
			break;
		}
	}

	private void onDied() {
		if (RecentGameData.isPlaySound) {
			audio.PlayOneShot(diedGhost, 1f);
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		// The health check ignores bullets that arrive during the death delay, so the death
		// sequence starts only once.
		if (other.tag.Equals("bullet") && GHOST_HEALTH > 0) {
			onAttacked();
		}
	}

	private void onAttacked() {
		updateAnimation(GHOST_STATUS_ATTACKED);
		decreaseHealth(100);

		if (RecentGameData.isPlaySound) {
			audio.PlayOneShot(attackedGhost, 1f);
		}
	}
	
	private void decreaseHealth(int number) {
		GHOST_HEALTH -= number;
		// check killed
		if (GHOST_HEALTH <= 0) {
			destroyGhost();
			
		}
	}

	private void destroyGhost() {
		updateAnimation(GHOST_STATUS_DIED);
		// The 1.5 s delay lets the death animation play before the object is removed.
		StartCoroutine(killObject(1.5f));
	}
	
	private IEnumerator killObject(float delay) {
		yield return new WaitForSeconds(delay);
		Destroy(this.gameObject);
	}
}
