/*
 * Drives a menu modal whose buttons unlock step by step. Awake dims and disables every button, and
 * HabilitaButtons re-enables a range chosen by Core.currentButton. Each handler opens the next
 * step and closes the modal through a delayed coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Inserir : MonoBehaviour
{

    public Transform[] buttons;
    private Simulacao simulacao;



    private void Awake()
    {
        DesabilitaButtons();
    }

    void Start()
    {

        this.simulacao = GameObject.Find("Simulacao").GetComponent<Simulacao>();

    }

    private void DesabilitaButtons()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].GetComponent<CanvasGroup>().alpha = 0.3f;
            buttons[i].GetComponent<Button>().enabled = false;
        }
    }

    public void HabilitaButtons()
    {
        // Enables buttons from index 0 or 1 up to currentButton, capped at the array length. With
        // 4 buttons, currentButton 1 enables only index 0, and currentButton 3 enables indices 1
        // and 2.
        int end = Core.currentButton;

        if (end >= buttons.Length)
        {
            end = buttons.Length;
        }

        for (int i = Core.currentButton > 1 ? 1 : 0; i < end; i++)
        {
            buttons[i].GetComponent<CanvasGroup>().alpha = 1;
            buttons[i].GetComponent<Button>().enabled = true;
        }
    }

    public void Trajetoria()
    {

        if (this.simulacao.dicas)
        {
            this.simulacao.dicas.GetComponent<Dicas>().UpdateDicas();
        }




        // The coroutine is started by name so the delay can be passed as its argument; the modal
        // closes after the wait rather than at once.
        StartCoroutine("ClosePrefab", 0f);
        simulacao.CreateObject("Trajetoria", 0);

        Core.currentButton = 2;

    }



    public void Movel()
    {
        Core.manager.GetComponent<Manager>().CreatePrefab("SelecaoMovel");
        StartCoroutine("ClosePrefab", 0f);

        Core.currentButton = 3;

    }

    public void Distancia()
    {
        Core.simulacao.GetComponent<Simulacao>().HabilitaDistancias(!Core.showDistancias);
        StartCoroutine("ClosePrefab", 0.1f);
    }

    public void PontoFixo()
    {
        Core.manager.GetComponent<Manager>().CreatePrefab("SelecaoPonto");
        StartCoroutine("ClosePrefab", 0f);
    }

    private int UpdateButtonCount()
    {
        // Advances the step but never past 3.
        Core.currentButton++;

        if (Core.currentButton > 3)
        {
            Core.currentButton = 3;
        }

        return Core.currentButton;
    }


    private IEnumerator ClosePrefab(float time)
    {
        yield return new WaitForSeconds(time);

        GetComponent<ModalManager>().Close();

    }
}
