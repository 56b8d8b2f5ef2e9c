/*
 * Lets the user pick the direction once. The chosen side hides and disables the opposite button,
 * stores the direction in Core.orientacao, refreshes the hints and enables insertion. Reload
 * restores both buttons, clears the choice and zeroes the slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class Trajetoria : MonoBehaviour {

	public Transform leftButton;
	public Transform rightButton;
	public Slider slider;
	
	void Start () {}
	
	// Handler
	public void DefineOrientacao(string ori) {

		// Once an orientation is stored, later clicks do nothing until Reload clears it.
		if (Core.orientacao != string.Empty)
			return;
	
		if (ori == "esquerda") {
			rightButton.gameObject.SetActive (false);
			rightButton.GetComponent<Button> ().enabled = false;
		} else if (ori == "direita") {
			leftButton.gameObject.SetActive (false);
			leftButton.GetComponent<Button> ().enabled = false;
		}

		// A string other than the two known directions is still stored, but no button is hidden.
		Core.orientacao = ori;

		Core.simulacao.GetComponent<Simulacao>().dicas.GetComponent<Dicas>().UpdateDicas();
		Core.simulacao.GetComponent<Simulacao> ().HabilitaInserir (true);

		Manager.PlaySound ("button");
	}

	public void Reload () {
		rightButton.gameObject.SetActive (true);
		rightButton.GetComponent<Button> ().enabled = true;

		leftButton.gameObject.SetActive (true);
		leftButton.GetComponent<Button> ().enabled = true;

		Core.orientacao = string.Empty;
	
		slider.GetComponent<Slider> ().value = 0;
	}

}
