/*
 * Plays the background music and named one-shot effects from an object that survives scene loads.
 * Manager creates this object once, and other scripts find it by the name Audio. Music volume is
 * set directly on musicSource, while effects go through effectsSource.
 */
using UnityEngine;
public class AudioManager : MonoBehaviour {
	
	public AudioClip musica, button, click, close, create, error, sucess, keyboard, switcher;
	public float coefficient = 0.01f;
	public float maxVolume = 1f;
	public float minVolume = 0f;
	[HideInInspector]
	public bool allowEffects = true, allowMusic;
	public int currentMusic = 0;
	public AudioSource musicSource, effectsSource;
	private float musicTime = 0f;
	
	void Awake() {
		// Kept across scene loads; Core.firstTime stops Manager from creating another copy.
		DontDestroyOnLoad(gameObject);
	}

	void Start() {
		musicSource.clip = musica;
		musicSource.Play();
		musicSource.time = musicTime;
	}

	/// <summary>
	/// A name not listed here plays nothing, and so does every name while allowEffects is false.
	/// </summary>
	public void PlaySoundByName(string name) {
		if (!allowEffects) {
			return;
		}

		if (name == "click") {
			effectsSource.PlayOneShot(click, 1f);
		} else if (name == "error") {
			effectsSource.PlayOneShot(error, 1f);
		} else if (name == "sucess") {
			effectsSource.PlayOneShot(sucess, 1f);
		} else if (name == "keyboard") {
			effectsSource.PlayOneShot(keyboard, 1f);
		} else if (name == "button") {
			effectsSource.PlayOneShot(button, 1f);
		} else if (name == "switcher") {
			effectsSource.PlayOneShot(switcher, 1f);
		} else if (name == "close") {
			effectsSource.PlayOneShot(close, 1f);
		} else if (name == "create") {
			effectsSource.PlayOneShot(create, 1f);
		}
	}

	public void SetVolume(float v) {
		musicSource.volume = v;
	}

	public float GetVolume() {
		return musicSource.volume;
	}

	public void IncreaseVolume() {
		// Steps the volume of this object's own AudioSource, read through GetComponent rather than
		// musicSource. The bound is checked before the step, so one step may pass maxVolume.
		if (GetComponent<AudioSource>().volume < maxVolume) {
			GetComponent<AudioSource>().volume += coefficient;
		}
	}

	public void DecreaseVolume() {
		if (GetComponent<AudioSource>().volume > minVolume) {
			GetComponent<AudioSource>().volume -= coefficient;
		}
	}
}
