/*
 * Mute toggle for the background music. It shows the on or off button to match
 * AudioManager.allowMusic and pauses or resumes musicSource. Pausing keeps the track position, so
 * resuming continues where it stopped.
 */
using UnityEngine;
using UnityEngine.UI;
public class SoundManager : MonoBehaviour {

	public Button mediaOn, mediaOff;
	private AudioManager audioManager;

	void Start () {
		// Requires an object named Audio that carries an AudioManager.
		audioManager = GameObject.Find("Audio").GetComponent<AudioManager>();
		if (audioManager.allowMusic) {
			mediaOn.gameObject.SetActive(true);
			mediaOff.gameObject.SetActive(false);
		} else {
			mediaOn.gameObject.SetActive(false);
			mediaOff.gameObject.SetActive(true);
			audioManager.musicSource.Pause();
		}
	}

	public void PauseMusic () {
		mediaOn.gameObject.SetActive(false);
		mediaOff.gameObject.SetActive(true);
		audioManager.allowMusic = false;
		audioManager.musicSource.Pause();
	}

	public void ResumeMusic () {
		mediaOn.gameObject.SetActive(true);
		mediaOff.gameObject.SetActive(false);
		audioManager.allowMusic = true;
		audioManager.musicSource.UnPause();
	}
}
