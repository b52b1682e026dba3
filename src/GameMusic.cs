/*
 * Keeps this music object across scene loads and tracks playback in isPlaying through its
 * AudioSource controls.
 */
using UnityEngine;

public class GameMusic : MonoBehaviour {

    public bool isPlaying;

    void Start() {
        // Start clears isPlaying, so a playMusic call made before Start runs would be reset to
        // false.
        isPlaying = false;
        DontDestroyOnLoad(this);
    }

    public void playMusic() {
        this.audio.Play();
        isPlaying = true;
    }

    public void pauseMusic() {
        this.audio.Pause();
        isPlaying = false;
    }

    public void destroyMusic() {
        this.audio.Stop();
        isPlaying = false;
    }
}
