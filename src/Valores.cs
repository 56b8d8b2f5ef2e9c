/*
 * Drives a modal that edits one moving object's properties in two steps. Init stores the object,
 * reads its Propriedades and highlights the stored selected property, falling back to
 * "PosicaoFinal" when none is stored. The first ConfirmaValores call, while the selection panel is
 * visible, switches to the value panel, records the choice and fills the inputs. The next call
 * parses the inputs, copies both times into Core, passes the properties to the Movel and closes
 * the modal. Init must run before ConfirmaValores or RemoveMovel, since both use movel.
 */
using UnityEngine;
using UnityEngine.UI;

/*
 * Classe responsável por exibir informações dos
 * móveis na área de edição e na visualização de
 * formulário de exibição da equação do movimento.
 */

public class Valores : MonoBehaviour
{
    public Transform propriedades, velocidade, posicaoInicial, posicaoFinal,tempoInicial,tempoFinal,aceleracao;

    public Text instrucao;

    private Propriedades p;
    private Transform movel;

    [SerializeField]
    public Transform selecionaveis,valores;

    private string propriedadeSelecionada;

    public string Selected {
        set { propriedadeSelecionada = value; }
        get { return propriedadeSelecionada; }
    }

    // Use this for initialization
    void Start()
    {
        // Gives p an empty instance until Init replaces it with the object's own properties.
        p = new Propriedades();
    }


    /*
     **************************
     * INICIALIZA VALORES
     **************************
     */

    public void Init(Transform m)
    {
        movel = m;
        // Edits made below act on this instance before it is handed back through
        // AtualizaPropriedades.
        p = movel.GetComponent<Movel>().propriedades;

        // Vamos, na interface, destacar a propriedade selecionada.
        Transform t = selecionaveis.Find(p.selecionado != string.Empty ? p.selecionado : "PosicaoFinal").Find("Button");
        selecionaveis.GetComponent<SelecionaValores>().SelecionaPropriedade(t);
    }

    /*
     ***********************
     * ATUALIZA VALORES E PREENCHE INTERFACE
     ***********************
     */

    public void ConfirmaValores()
    {
        p = movel.GetComponent<Movel>().propriedades;
        if (selecionaveis.gameObject.activeSelf)
        {
            selecionaveis.gameObject.SetActive(false);
            valores.gameObject.SetActive(true);
            // Selected must match a child name of valores; that property's field is hidden in this
            // form.
            valores.Find(Selected).gameObject.SetActive(false);
            p.selecionado = Selected;
            instrucao.gameObject.SetActive(false);
            PreencheValores();
        } else {
            // An empty field counts as zero; any other text that is no number leaves the object as
            // it was, and the form stays open.
            foreach (Transform campo in new Transform[] { velocidade, posicaoInicial, posicaoFinal, tempoInicial, tempoFinal })
            {
                if (GetInput(campo).text != string.Empty && !float.TryParse(GetInput(campo).text, out _))
                {
                    return;
                }
            }
            // An empty field gives 0 and "2.5" gives 2.5; float.Parse reads the text in the
            // current culture.
            p.Velocidade = (GetInput(velocidade).text == string.Empty) ? 0 : float.Parse(GetInput(velocidade).text);
            p.PosicaoInicial = (GetInput(posicaoInicial).text == string.Empty) ? 0 : float.Parse(GetInput(posicaoInicial).text);
            p.PosicaoFinal = (GetInput(posicaoFinal).text == string.Empty) ? 0 : float.Parse(GetInput(posicaoFinal).text);
            p.TempoInicial = (GetInput(tempoInicial).text == string.Empty) ? 0 : float.Parse(GetInput(tempoInicial).text);
            // Core receives the times even when they are negative; the alert below does not stop
            // the save.
            Core.tempoInicial = p.TempoInicial;
            p.TempoFinal = (GetInput(tempoFinal).text == string.Empty) ? 0 : float.Parse(GetInput(tempoFinal).text);
            Core.tempoFinal = p.TempoFinal;
            if(p.TempoFinal<0 || p.TempoInicial < 0)
            {
                Core.EmiteAlerta("tempo");
            }
            movel.GetComponent<Movel>().AtualizaPropriedades(p);
            this.GetComponent<ModalManager>().Close();
        }

    }

    private void PreencheValores()
    {
        GetInput(velocidade).text = Apura(p.Velocidade);
        GetInput(posicaoInicial).text = Apura(p.PosicaoInicial);
        GetInput(posicaoFinal).text = Apura(p.PosicaoFinal);
        GetInput(tempoInicial).text = Apura(p.TempoInicial);
        GetInput(tempoFinal).text = Apura(p.TempoFinal);

    }

    /*
     **********************
     * REMOVE MÓVEL DA CENA
     **********************
     */

    public void RemoveMovel()
    {
        // The object is not removed here: Core keeps it for the confirmation dialog that is
        // created next.
        Core.movelToRemove = movel;
        Core.manager.GetComponent<Manager>().CreatePrefab("ConfirmaRemocao");
        this.GetComponent<ModalManager>().Close();
    }


    /*
     **********************
     * MÉTODOS AUXILIARES
     **********************
     */
    private InputField GetInput(Transform t)
    {
        return t.Find("InputField").GetComponent<InputField>();
    }

    private Button GetButton(Transform t)
    {
        return t.Find("Button").GetComponent<Button>();
    }


    private string Apura(float valor)
    {
        // Concatenation uses the float's default text, so 3f becomes "3", the same text
        // float.Parse reads back.
        return valor + string.Empty;
    }

}
