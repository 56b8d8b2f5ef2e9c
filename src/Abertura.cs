/*
 * Opening-screen button handlers. One enters scene 1 and lowers the music, and the other opens the
 * information dialog.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Abertura : MonoBehaviour {

	void Start () { }

	public void GoSim () {
		SceneManager.LoadScene(1);
		GameObject.Find("Audio").GetComponent<AudioManager>().SetVolume(0.3f);
		// Keeps Manager.Start from spawning another Audio object in later scenes.
		Core.firstTime = false;
		Manager.PlaySound("button");
	}

	public void InfoHandler () {
		Core.manager.GetComponent<Manager>().CreatePrefab("Informacoes");
		Manager.PlaySound("button");
	}
}
