/*
 * Menu button handler that opens the options dialog and plays the button sound.
 */
using UnityEngine;
public class MenuManager : MonoBehaviour {

	void Start () {}

	public void MenuHandler () {
		Core.manager.GetComponent<Manager>().CreatePrefab("Opcoes");
		Manager.PlaySound("button");
	}
}
