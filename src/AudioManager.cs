/*
 * Gives the scene one static Instance, set in Awake; PlayOutOfTime mutes the main music and plays
 * the time-out sound.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
    public static AudioManager Instance;

    public AudioSource mainMusic;
    public AudioSource outOfTimeSound;

    void Awake() {
        Instance = this;
    }

    public void PlayOutOfTime() {
        mainMusic.mute = true;
        outOfTimeSound.Play();
    }
}
