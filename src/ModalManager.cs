/*
 * Closes or cancels dialog windows, running a follow-up action chosen by the object's name, which
 * Manager.CreatePrefab sets. PrepareToClose schedules Close after a delay.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
public class ModalManager : MonoBehaviour {
	
	void Start () {}

	public void Close () {
		if (name == "Valores") {
			Core.showingValores = false;
		} else if (name == "Confirmacao") {
			// Resets shared state while the current scene's objects are still reachable, then
			// returns to scene 0.
			Core.Reset();
			SceneManager.LoadScene(0);
			GameObject.Find("Audio").GetComponent<AudioManager>().SetVolume(0.5f);
		} else if (name == "ConfirmaRemocao") {
			Core.simulacao.GetComponent<Simulacao>().RemoveMovel(Core.movelToRemove);
		}
		Manager.PlaySound("close");
		Destroy(gameObject);
	}

	public void Cancel () {
		if (name == "Inserir") {
			Core.simulacao.GetComponent<Simulacao>().HabilitaInserir(true);
		}
		Manager.PlaySound("close");
		Destroy(gameObject);
	}

	public void PrepareToClose (float time) {
		print("Prepare: " + time);
		// The coroutine is started by name, so WaitToClose must keep that name.
		StartCoroutine("WaitToClose", time);
	}

	IEnumerator WaitToClose (float timeToClose) {
		yield return new WaitForSeconds(timeToClose);
		Close();
	}
}
