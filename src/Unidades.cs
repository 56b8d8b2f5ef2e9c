/*
 * At start, resets every unit option under the container and then selects the "MKS" child with
 * "mks". Every child of the container must carry an UnidadeManager.
 */
using UnityEngine;

public class Unidades : MonoBehaviour {
	
	public Transform container;
	
	// Use this for initialization
	void Start () {
		DisableAll ();

		container.Find ("MKS").GetComponent<UnidadeManager> ().SelecionaUnidade("mks");
	}

	public void DisableAll () {
		
		for (int i = 0; i < container.childCount; i++) {
			Transform child = container.GetChild (i);
			child.GetComponent<UnidadeManager> ().Reset ();
		}
	}
	
}
