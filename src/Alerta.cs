/*
 * Holds the alert dialog's text, which Core.EmiteAlerta fills through SetMessage.
 */
using UnityEngine;
using UnityEngine.UI;
public class Alerta : MonoBehaviour {

	public Text alertaText;
	
	void Start () {}
	
	public void SetMessage (string str) {
		alertaText.text = str;
	}
}
