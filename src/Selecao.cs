/*
 * Carousel modal that picks the movel or fixed-point sprite set by its own GameObject name and
 * steps through it with wrap-around. Insere closes the modal, refreshes the hints and creates the
 * object; a Movel gets the current index.
 */
using UnityEngine;

public class Selecao : MonoBehaviour {

    public Transform image;
    int index = 0;
    Simulacao sim;
    Sprite[] images;
	
	// Use this for initialization
	void Start () {
        sim = Core.simulacao.GetComponent<Simulacao>();

        // Any name other than "SelecaoMovel" uses the fixed-point sprites.
        if (name == "SelecaoMovel")
            images = sim.moveis;
        else
            images = sim.pontos;

        image.GetComponent<UnityEngine.UI.Image>().sprite = images[0];
        image.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
	}

    public void Insere() {
        // remove modal
        GetComponent<ModalManager>().Close();

        sim.dicas.GetComponent<Dicas>().UpdateDicas();

        if (name == "SelecaoMovel")
            sim.CreateObject("Movel", index);
        else
            sim.CreateObject("PontoFixo");             
    }

    public void Next() {
        // Wraps forward: with 3 images, index 2 goes back to 0.
        if (index < images.Length - 1)
            index++;
        else
            index = 0;

        SetImage(images[index]);
    }

    public void Prev() {
        // Wraps backward: from 0 it jumps to Length - 1.
        if (index > 0)
            index--;
        else
            index = images.Length - 1;

        SetImage(images[index]);
    }

    private void SetImage(Sprite s) {
        image.GetComponent<UnityEngine.UI.Image>().sprite = s;
        image.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        Manager.PlaySound("click");
    }

    
}
