/*
 * On a left-button double click over a movel that is not a copy, opens one Valores panel for it.
 * Core.showingValores blocks further clicks from opening more panels while that one is open.
 */
using UnityEngine;

public class Explore : MonoBehaviour {

	public Transform movel;
	private ClickManager cm = new ClickManager();
	
	// Use this for initialization
	void Start () {
		
	}

	void OnMouseDown() {
		if (Input.GetMouseButtonDown(0)) {

			if (Core.showingValores || movel.GetComponent<Movel>().isCopy)
				return;

			// verifica duplo click
			if (cm.DoubleClick()) {

				Transform valores = Core.manager.GetComponent<Manager>().CreatePrefab("Valores");

				valores.GetComponent<Valores>().Init(movel);

				Core.showingValores = true;
			}
		}	
	}

}
