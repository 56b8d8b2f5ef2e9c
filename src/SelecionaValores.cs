/*
 * Passes a property click to that transform's ButtonsManager so it becomes the selection.
 */
using UnityEngine;

public class SelecionaValores : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

	public void SelecionaPropriedade (Transform propriedade) {

		propriedade.GetComponent<ButtonsManager>().SelectProperty ();
	}

}
