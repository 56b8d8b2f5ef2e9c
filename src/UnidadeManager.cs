/*
 * Unit-system button. Once a run has played, changes are refused with an alert; otherwise the
 * button marks itself selected and stores the name in Core.unidade, which GetDUnit reads.
 */
using UnityEngine;
using UnityEngine.UI;
public class UnidadeManager : MonoBehaviour {

    public Sprite normal, selecionado;
    private Unidades unidades;

	void Start () {
		unidades = GameObject.Find("Unidades").GetComponent<Unidades>();
	}

	public void SelecionaUnidade (string nome) {
		if (Core.playedOnce) {
			Core.EmiteAlerta("play");
			return;
		}
		unidades.DisableAll();
		GetComponent<Image>().sprite = selecionado;
		Core.unidade = nome;
		Manager.PlaySound("switcher");
	}

	public void Reset () {
		GetComponent<Image>().sprite = normal;
	}
}
