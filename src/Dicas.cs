/*
 * Steps through hint sprites: each UpdateDicas call shows this object, hides all sprites, clears
 * the simulation's arrows, then shows the current sprite, advances the shared counter and places
 * an arrow.
 */
using UnityEngine;

public class Dicas : MonoBehaviour {
	public Transform[] sprites;

	// Use this for initialization
	void Start () {

	}

	public void Suicide(){
		Destroy (this.gameObject);
	}

	public void Hide () {
		this.gameObject.SetActive (false);
	}

	public void Show() {
		this.gameObject.SetActive (true);
	}

	private void DisableAll(){
		for (int i = 0; i < this.sprites.Length; i++) {
			this.sprites [i].gameObject.SetActive (false);
		}
		Core.simulacao.GetComponent<Simulacao> ().LimpaArrows ();

	}

	public void UpdateDicas() {
		// Shows indices 0 to 3, so sprites needs at least four entries; once the counter reaches
		// 4, calls do nothing.
		if (Core.currentDica <= 3) {
			Show ();
			DisableAll ();
			this.sprites [Core.currentDica].gameObject.SetActive (true);
			Core.currentDica++;
			Core.simulacao.GetComponent<Simulacao> ().PosicionaArrow ();
		}
	}


}
