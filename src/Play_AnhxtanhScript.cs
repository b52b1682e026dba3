/*
 * Drives a character's Animator and AudioSource together. Each public setAnimation method fires
 * the matching animator trigger through updateAnhxtanhAnimationStatus, then takes a clip from its
 * own array at the given index and plays it only when RecentGameData.isPlaySound is true. Start
 * must run before these calls, because it caches the Animator that every trigger uses.
 */
using UnityEngine;

public class Play_AnhxtanhScript : MonoBehaviour {
	public const int IDLE_STATUS = -100;
	public const int WAITING_STATUS = 0;
	public const int GOOD_SELECT_STATUS = 1;
	public const int VERY_GOOD_STATUS = 2;
	public const int OBSOLUTELY_STATUS = 3;

	public AudioClip[] anhxtanh_waiting;
	public AudioClip[] anhxtanh_good;
	public AudioClip[] anhxtanh_verygood;
	public AudioClip[] anhxtanh_obsolute;

	private Animator animator;

	// Use this for initialization
	void Start () {
		animator = this.GetComponent<Animator> ();
		// Only this integer parameter is set here; the states below are reached through separate
		// trigger parameters.
		animator.SetInteger ("Animation_AnhxtanhStatus", IDLE_STATUS);
	}


	public void setAnimation_Waiting(int tableText){
		updateAnhxtanhAnimationStatus(WAITING_STATUS);
		// tableText indexes the clip array directly, so it must be from zero to one less than that
		// array's length, or the lookup throws.
		this.audio.clip = anhxtanh_waiting [tableText];
		playAnhxtanhAudio ();
	}

	public void setAnimation_Good(int tableText){
		updateAnhxtanhAnimationStatus(GOOD_SELECT_STATUS);
		this.audio.clip = anhxtanh_good [tableText];
		playAnhxtanhAudio ();
	}

	public void setAnimation_VerryGood(int tableText){
		updateAnhxtanhAnimationStatus(VERY_GOOD_STATUS);
		this.audio.clip = anhxtanh_verygood [tableText];
		playAnhxtanhAudio ();
	}

	public void setAnimation_Obsolute(int tableText){
		updateAnhxtanhAnimationStatus(OBSOLUTELY_STATUS);
		this.audio.clip = anhxtanh_obsolute [tableText];
		playAnhxtanhAudio ();
	}

	private void playAnhxtanhAudio(){
		if (RecentGameData.isPlaySound) {
			this.audio.Play();
		}
	}

	public void updateAnhxtanhAnimationStatus(int status){
		// A status value with no matching case fires no trigger.
		switch (status) {
			case IDLE_STATUS:
				animator.SetTrigger ("isDefault");
				break;
			case WAITING_STATUS:
				animator.SetTrigger ("isWaiting");
				break;
			case GOOD_SELECT_STATUS:
				animator.SetTrigger ("isGoodSelected");
				break;
			case VERY_GOOD_STATUS:
				animator.SetTrigger ("isVeryGoodSelected");
				break;
			case OBSOLUTELY_STATUS:
				animator.SetTrigger ("isObsolutelySelected");
				break;
		}
	}
}
