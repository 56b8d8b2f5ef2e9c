/// <summary>
/// Options modal: at start it shows the info entry outside the "simulacao" scene and the restart
/// entry inside it, and each handler runs its action and then closes the modal.
/// </summary>
public class Opcoes : UnityEngine.MonoBehaviour {

	public UnityEngine.Transform home, media, mediaOff, informacoes, reiniciar;
	
	// Use this for initialization
	void Start () {

		Organize ();

	}

	private void Organize () {
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "simulacao") {
			informacoes.gameObject.SetActive (false);
			reiniciar.gameObject.SetActive (true);
		} else {
			informacoes.gameObject.SetActive (true);
			reiniciar.gameObject.SetActive (false);
		}
	}

	public void InfoHandler () {

		Core.manager.GetComponent<Manager>().CreatePrefab ("Informacoes");
		GetComponent<ModalManager>().Close ();
	}

	public void HomeHandler () {

		// From the "abertura" scene no confirmation is created, so the modal only closes.
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "abertura")
			Core.manager.GetComponent<Manager>().CreatePrefab ("Confirmacao");

		GetComponent<ModalManager>().Close ();
	}

	public void ReiniciarHandler () {

		Core.simulacao.GetComponent<Simulacao>().Reset();

		Core.simulacao.GetComponent<Simulacao>().dicas.GetComponent<Dicas>().UpdateDicas();

		GetComponent<ModalManager>().Close ();
	}

	public void LimparHandler () {

		// The orientation is saved and put back around LimpaTela, so clearing the screen keeps the
		// chosen direction.
		string orientacao = Core.orientacao;
		Core.simulacao.GetComponent<Simulacao>().LimpaTela();
		Core.orientacao = orientacao;

		// Both counters are set to 2 before UpdateDicas, so the hints are rebuilt from that step.
		Core.currentButton = 2;
		Core.currentDica = 2;
		Core.simulacao.GetComponent<Simulacao>().dicas.GetComponent<Dicas>().UpdateDicas();

		GetComponent<ModalManager>().Close ();
	}

}
