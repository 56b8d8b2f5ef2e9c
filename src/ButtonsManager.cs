/*
 * Toggles one option button among its siblings. SelectProperty first puts every button under the
 * grandparent back to its normal sprite, then flips this one and stores its parent's name in the
 * root Valores component as the selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonsManager : MonoBehaviour {

	public Sprite normal;
	public Sprite selected;
	public bool habilitado = false;
	
	// Use this for initialization
	void Start () {}
	
	// Handles
	public void SelectProperty () {
		ResetButtons ();
		ChangeView ();

		transform.root.GetComponent<Valores> ().Selected = transform.parent.name;
	}

	private void ChangeView () {

		// ResetButtons has already put this button on its normal sprite, so it becomes selected
		// only if that sprite asset's name is "normal".
		Select(GetState() == "normal");

		Manager.PlaySound ("switcher");
	}

	private void ResetButtons () {
		Transform container = transform.parent.parent;

		// deixa todos os outros items em normal
		foreach (Transform child in container){
			child.GetComponentInChildren<ButtonsManager>().Reset ();
		}
	}

	// Mais métodos
	public void Select (bool b) {
		GetComponent<Image> ().sprite = b ? selected : normal;
		habilitado = b;
	}

	public string GetState () {
		return GetComponent<Image> ().sprite.name;
	}

	public void Reset () {
		GetComponent<Image> ().sprite = normal;
		habilitado = false;
	}

}
