/*
 * Scene-level manager that spawns dialog prefabs by name and routes sound requests to the
 * persistent Audio object. It registers itself in Core.manager during Awake and creates the Audio
 * object only on the first scene entry.
 */
using UnityEngine;
public class Manager : MonoBehaviour {

	public Transform alerta, creditos, dicas, informacoes, inserir, opcoes, confirmacao, confirmaRemocao, selecaoMovel, selecaoPonto, valores, audioManager;
	
	void Awake() {
		// Set in Awake so that other scripts can reach it through Core.manager in their Start.
		Core.manager = this.transform;
	}

	void Start () {
		if (Core.firstTime) {
			// Named Audio so that GameObject.Find can locate it from any scene.
			Instantiate(audioManager).name = "Audio";
		}
	}

	public  Transform CreatePrefab(string s) {
		Transform t = null;

		if (s == "Alerta") {
			t = Instantiate(alerta);
		} else if (s == "Creditos") {
			t = Instantiate(creditos);
		} else if (s == "Dicas") {
			t = Instantiate(dicas);
		} else if (s == "Informacoes") {
			t = Instantiate(informacoes);
		} else if (s == "Inserir") {
			t = Instantiate(inserir);
		} else if (s == "Opcoes") {
			t = Instantiate(opcoes);
		} else if (s == "Confirmacao") {
			t = Instantiate(confirmacao);
		} else if (s == "ConfirmaRemocao") {
			t = Instantiate(confirmaRemocao);
		} else if (s == "SelecaoMovel") {
			t = Instantiate(selecaoMovel);
		} else if (s == "SelecaoPonto") {
			t = Instantiate(selecaoPonto);
		} else if (s == "Valores") {
			t = Instantiate(valores);
		}

		PlaySound("create");

		// Clears the simulation's arrows whenever a dialog opens, if a simulation exists.
		if (Core.simulacao && Core.simulacao.GetComponent<Simulacao>().arrows.Count > 0) {
			Core.simulacao.GetComponent<Simulacao>().LimpaArrows();
		}

		// ModalManager.Close branches on this name.
		t.name = s;
		return t;
	}

	public static void PlaySound(string str) {
		// Effects sound only while an Audio object exists and allowMusic is on; AudioManager then
		// also checks allowEffects.
		if (GameObject.Find("Audio") && GameObject.Find("Audio").GetComponent<AudioManager>().allowMusic) {
			GameObject.Find("Audio").GetComponent<AudioManager>().PlaySoundByName(str);
		}
	}
}
