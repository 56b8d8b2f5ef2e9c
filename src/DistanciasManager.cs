/*
 * On/off toggle button that swaps its Image sprite and records the state in status; Reset turns it
 * off just as Desliga does.
 */
using UnityEngine;
using UnityEngine.UI;
public class DistanciasManager : MonoBehaviour {

    public Sprite ligado, desligado;
	public bool status = false;

	void Start () {}
	
	public void Liga () {
		GetComponent<Image>().sprite = ligado;
		status = true;
	}

	public void Desliga () {
		GetComponent<Image>().sprite = desligado;
		status = false;
	}

	public void Reset () {
		GetComponent<Image>().sprite = desligado;
		status = false;
	}
}
