/*
 * Moves one figure along a slider track under uniform motion, S = So + v(t − to). Executa solves
 * whichever of the five quantities Propriedades marks as selected and then sets a countdown to the
 * trip's duration. While Core.tempoUP lies inside the trip, Update counts down, moves the slider
 * toward PosicaoFinal, plays a run clip and refreshes the distance label. FillDictionaries samples
 * velocity and position once per second, and DuplicateMovel leaves a faded, non-interactive copy
 * behind. The clock, orientation, units per pixel and scale are shared through Core.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Movel : MonoBehaviour
{
    public Propriedades propriedades;
    public string lado = "direita";
    public Transform distancia;
    [HideInInspector]
    public string indefinida = string.Empty;
    /// <summary>
    /// Working copies of the properties, refreshed by AtualizaVariaveis before each calculation.
    /// </summary>
    private float SA;
    private float S;
    private float So;
    private float v;
    private float t;
    private float to;
    public Transform movelPrefab;
    public Transform movelContainer;
    private Transform copiasContainer;
    private float maxValue;
    [HideInInspector]
    public bool isCopy;
    [HideInInspector]
    public bool temCopia;
    public Image image;
    [HideInInspector]
    public float resultado;
    string movelName = "dog";
    private Animator animator;
    public bool animated;

    public Image[] moveisAnim;
    /// <summary>
    /// Seconds of travel left; PosicaoFinal minus v times this value is the current position.
    /// </summary>
    private float movelTime;

    private float coroutineCount;


    // Use this for initialization
    void Start()
    {

        if (image.GetComponent<Animator>())
        {
            animator = image.GetComponent<Animator>();
        }

        Core.simulacaoClass = GameObject.Find("Simulacao").GetComponent<Simulacao>();

        this.copiasContainer = Core.simulacaoClass.P;

        // A copy keeps the properties DuplicateMovel gave it.
        if (!isCopy) this.propriedades = new Propriedades();

        this.GetComponent<Slider>().onValueChanged.AddListener(delegate (float val)
        {
            UpdateSlider();
        });

        // Passing true here keeps the arrows from being cleared at startup.
        UpdateSlider(true);
    }


    void Update()
    {

        if (InsideTime())
        {
            // The countdown runs only inside the trip window and stops changing once the clock
            // leaves it.
            movelTime -= Time.deltaTime;
        }
        else
        {
            StopAnimation();
        }

        if (Core.timeIsRunning && InsideTime())
        {

            // Copies count their own clock down but never move their slider.
            if (isCopy) return;

            AtualizaMovelPosition();

            
        }
    }

    public void AtualizaMovelPosition()
    {

        if (!animated) Animate();


        // Example: PosicaoFinal 50, v 5 and 4 seconds left give a current distance of 30.
        float currentDistance = CalculaPosicaoAtual();

        float domainValue = 0;

        // To convert distance to a slider value, it is divided by Core.upp. The sign is flipped
        // when the orientation is not direita and flipped again when the start is negative and upp
        // is negative; the origin is then added. With upp 2, direita, start ≥ 0, distance 30 and
        // origin 10, the slider goes to 25.
        if (Core.orientacao == "direita")
        {
            if (propriedades.PosicaoInicial >= 0)
            {
                domainValue = (currentDistance / Core.upp) + GetOrigemValue();
            }
            else if (Core.upp < 0)
            {
                domainValue = (currentDistance / -Core.upp) + GetOrigemValue();
            }
            else
            {
                domainValue = (currentDistance / Core.upp) + GetOrigemValue();
            }
        }
        else
        {
            if (propriedades.PosicaoInicial >= 0)
            {
                domainValue = (currentDistance / -Core.upp) + GetOrigemValue();
            }
            else if (Core.upp < 0)
            {
                domainValue = (currentDistance / Core.upp) + GetOrigemValue();
            }
            else
            {
                domainValue = (currentDistance / -Core.upp) + GetOrigemValue();
            }
        }





        SetSliderValue(domainValue);

        UpdateMovel();

    }

    public void DefineImage(int index)
    {
        // The chosen image's lowercased name selects the clips in Animate and StopAnimation; every
        // other image is hidden.
        this.image = moveisAnim[index];
        this.movelName = image.name.ToLower();

        foreach (Image img in moveisAnim)
        {
            img.gameObject.SetActive(false);
        }

        moveisAnim[index].gameObject.SetActive(true);
    }

    public void UpdateSlider(bool auto = false)
    {

        if (isCopy) return;

        Core.simulacaoClass.UpdateDistancias();

        if (Core.orientacao == "direita")
        {
            // Faces the figure along its velocity, mirrored when the orientation is not direita;
            // velocity -3 with direita turns it to esquerda.
            Vira(propriedades.Velocidade < 0 ? "esquerda" : "direita");
        }
        else
        {
            Vira(propriedades.Velocidade < 0 ? "direita" : "esquerda");
        }

        // Arrows are cleared only on user changes, not on the call from Start.
        if (!auto) Core.simulacaoClass.LimpaArrows();
    }

    private void UpdateMovel()
    {

        // The shown distance is rounded and capped at PosicaoFinal, in the direction of motion.
        float value = Mathf.Round(CalculaPosicaoAtual());

        // Example: v 5, PosicaoFinal 50 and a rounded value of 51 show 50. With negative v, values
        // below PosicaoFinal are capped instead.
        value = (propriedades.Velocidade < 0 ? value < propriedades.PosicaoFinal : value > propriedades.PosicaoFinal) ? propriedades.PosicaoFinal : value;

        AtualizaDistancias(value.ToString());

    }

    public void Vira(string lado = "direita")
    {

        // direita shows Arrow1 and Label2. esquerda shows the other pair and turns the image half
        // a turn about y. Any other string only updates lado.
        if (lado == "direita")
        {
            this.image.GetComponent<RectTransform>().rotation = new Quaternion(0, 0, 0, 0);
            this.distancia.Find("Arrow1").gameObject.SetActive(true);
            this.distancia.Find("Arrow2").gameObject.SetActive(false);
            this.distancia.Find("Label2").gameObject.SetActive(true);
            this.distancia.Find("Label1").gameObject.SetActive(false);
        }
        else if (lado == "esquerda")
        {
            this.image.GetComponent<RectTransform>().rotation = new Quaternion(0f, 1f, 0f, 0f);
            this.distancia.Find("Arrow1").gameObject.SetActive(false);
            this.distancia.Find("Arrow2").gameObject.SetActive(true);
            this.distancia.Find("Label2").gameObject.SetActive(false);
            this.distancia.Find("Label1").gameObject.SetActive(true);

        }

        this.lado = lado;

    }

    public float GetSliderValue()
    {
        int decimals = 100;

        // Rounds to two decimals, so 12.3456 becomes 12.35.
        return Mathf.Round(this.GetComponent<Slider>().value * decimals) / decimals;

    }



    private void SetSliderValue(float inc)
    {
        this.GetComponent<Slider>().value = inc;
    }

    public float GetOrigemValue()
    {
        int decimals = 100;

        float origemV = 0;

        // Returns zero when there is no simulation or the origin slider is at or below zero.
        if (Core.simulacaoClass && Core.simulacaoClass.origem.GetComponent<Slider>().value > 0)
        {
            origemV = Mathf.Round(Core.simulacaoClass.origem.GetComponent<Slider>().value * decimals) / decimals;
        }

        return origemV;
    }

    private Transform GetLine()
    {
        // The track is the grandparent; its width turns slider percentages into pixels.
        return transform.parent.parent;
    }

    private float GetLineWidth()
    {
        return this.GetLine().GetComponent<RectTransform>().rect.width;
    }

    public void HabilitaDistancia(bool b)
    {
        this.distancia.gameObject.SetActive(b);
    }

    public void PosicionaDistancia(int index, float valorDistancia = 0, float valorAnterior = 0)
    {

        float origemV = GetOrigemValue();

        float controlValue = GetSliderValue();

        int offset = origemV > controlValue ? -10 : 10;

        if (index > 0 && origemV > controlValue)
        {
            valorDistancia = valorDistancia - (valorAnterior / 100);
            offset = 10;
        }

        // Example with track 400, origin 10, slider 30, index 0 and valorDistancia 0.1: the offset
        // is +10, and barSize 120 is not added because the slider is past the origin. The position
        // is therefore 40 + 10 = 50, and the local x is 50 − 200 = −150 from the track's centre.
        float barSize = (controlValue / 100) * GetLineWidth();

        float position = (GetLineWidth() * valorDistancia) + offset + (controlValue < origemV ? barSize : 0);


        this.distancia.GetComponent<RectTransform>().localPosition = new Vector2(position - (GetLineWidth() * 0.5f), GetLinePosition());

        SetDistanciaWidth(index, valorAnterior);
    }

    private float GetLinePosition()
    {
        string strPos = string.Empty;

        // The row comes from a digit in the name: the last character for originals, and index 5
        // for copies because Copy is appended. Digit n gives y = 60 + 25·(n − 1), so 2 gives 85; a
        // non-digit makes int.Parse throw.
        if (this.isCopy)
        {
            strPos = base.name.Substring(5, 1);
        }
        else
        {
            strPos = base.name.Substring(base.name.Length - 1);
        }

        int mobilePosition = int.Parse(strPos) - 1;

        float totalSize = 60 + (25 * mobilePosition);

        return totalSize;
    }

    private void SetDistanciaWidth(int index, float valorAnterior)
    {

        float totalDistance = 0;

        float origemV = GetOrigemValue();

        float controlValue = GetSliderValue();

        // The first figure measures from the origin to its slider or, when it is left of the
        // origin, from its slider to the second figure's slider in Core.moveisList. Later figures
        // measure from the origin, minus the part already covered by the previous value.
        if (index < 1)
        {
            if (origemV < controlValue)
            {
                totalDistance = (controlValue - origemV);
            }
            else
            {
                totalDistance = (Core.moveisList[1].GetComponent<Slider>().value - controlValue);
            }
        }
        else
        {
            if (origemV < controlValue)
            {
                totalDistance = (controlValue - origemV);
                if (valorAnterior > origemV)
                {
                    totalDistance -= (valorAnterior - origemV);
                }
            }
            else
            {
                totalDistance = (origemV - controlValue);
            }
        }

        int baseOffset = index == 0 ? 0 : 25;

        // Width is the distance's share of the track, minus 25 for later figures. Track 400,
        // origin 10, slider 30 and index 0 give 80 by 3.
        this.distancia.GetComponent<RectTransform>().sizeDelta = new Vector2(GetLineWidth() * (totalDistance / 100) - baseOffset, 3);

    }

    public void AtualizaPropriedades(Propriedades p)
    {
        propriedades = p;

        AtualizaProporcao(p.PosicaoInicial);

        // With a copy and a known end, the label shows the rounded current position; otherwise it
        // shows a nonzero start, and if neither applies the labels stay as they were.
        if (p.PosicaoFinal != 0 && temCopia)
        {
            AtualizaDistancias(Mathf.Round(CalculaPosicaoAtual()).ToString());
        }
        else if (p.PosicaoInicial != 0)
        {
            AtualizaDistancias(p.PosicaoInicial != 0 ? p.PosicaoInicial.ToString() : string.Empty);
        }

        UpdateSlider();
    }

    private void AtualizaProporcao(float p)
    {
        Core.proporcao = (GetSliderValue() / p);
    }

    private void AtualizaDistancias(string value)
    {
        // An empty value clears the label without adding the unit.
        this.distancia.Find("Label1").GetComponent<Text>().text = (value == string.Empty) ? value : value + Core.GetDUnit();
        this.distancia.Find("Label2").GetComponent<Text>().text = (value == string.Empty) ? value : value + Core.GetDUnit();
    }

    public void AtualizaVariaveis()
    {
        S = propriedades.PosicaoFinal;
        So = propriedades.PosicaoInicial;
        t = propriedades.TempoFinal;
        to = propriedades.TempoInicial;
        v = propriedades.Velocidade;
    }

    public void Executa()
    {
        GetPropriedadeValue();

        // This must follow the solve so that a computed time is included in the duration that
        // Update counts down.
        movelTime = propriedades.TempoFinal - propriedades.TempoInicial;
    }

    public float GetPropriedadeValue()
    {

        float r = 0;

        // The selection is compared in upper case against the Propriedades constants; an unmatched
        // selection leaves the result at 0.
        indefinida = GetPropriedadeQueFalta().ToUpper();

        if (indefinida == Propriedades.POSICAOINICIAL)
        {
            r = CalculaPosicaoInicial();
        }
        else if (indefinida == Propriedades.POSICAOFINAL)
        {
            r = CalculaPosicaoFinal();
        }
        else if (indefinida == Propriedades.TEMPOINICIAL)
        {
            r = CalculaTempoInicial();
        }
        else if (indefinida == Propriedades.TEMPOFINAL)
        {
            r = CalculaTempoFinal();
        }
        else if (indefinida == Propriedades.VELOCIDADE)
        {
            r = CalculaVelocidade();
        }

        resultado = r;

        Debug.Log("Resultado: " + resultado);

        return r;
    }

    public void DuplicateMovel()
    {

        if (isCopy) return;

        // isCopy is set below, right after Instantiate and before the clone's Start runs, so that
        // Start keeps the properties assigned here.
        var copy = Instantiate(this.transform);

        copy.SetParent(this.copiasContainer);

        copy.localPosition = this.transform.localPosition;

        // When the start is 0, the copy sits at the origin; otherwise it sits at the current
        // slider value rounded to two decimals.
        copy.GetComponent<Slider>().value = propriedades.PosicaoInicial == 0 ? GetOrigemValue() : GetSliderValue();

        copy.localScale = this.transform.localScale;

        copy.GetComponent<RectTransform>().sizeDelta = this.transform.GetComponent<RectTransform>().sizeDelta;

        copy.GetComponent<CanvasGroup>().alpha = 0.7f;

        copy.GetComponent<Slider>().interactable = false;

        copy.name = base.name + "Copy";


        if (propriedades.PosicaoInicial == 0)
        {
            this.transform.GetComponent<Slider>().value = GetSliderValue();
        }

        Movel m = copy.GetComponent<Movel>();

        m.propriedades = propriedades;

        m.isCopy = true;

        temCopia = true;
    }

    public string GetPropriedadeQueFalta()
    {
        return propriedades.selecionado;
    }

    private float CalculaVelocidade()
    {
        AtualizaVariaveis();

        // Velocity is stored unrounded and returned to one decimal: S 50, So 10, t 8 and to 0 give
        // 5.
        v = (S - (So)) / (t - to);

        propriedades.Velocidade = this.v;

        Debug.Log("Velocidade: " + propriedades.Velocidade);

        return (Mathf.Round(v * 10) / 10);
    }

    private float CalculaPosicaoInicial()
    {
        AtualizaVariaveis();

        // Example: S 50, v 5, t 8 and to 0 give So 10.
        So = (S - (v * (t - to)));

        propriedades.PosicaoInicial = So;

        return So;
    }

    private float CalculaPosicaoFinal()
    {
        AtualizaVariaveis();

        S = (So + (v * (t - to)));

        propriedades.PosicaoFinal = S;

        return S;
    }

    private float CalculaPosicaoAtual()
    {
        AtualizaVariaveis();

        // As movelTime falls toward zero, the result approaches PosicaoFinal.
        SA = (propriedades.PosicaoFinal - (v * movelTime));

        return SA;
    }

    private float CalculaTempoInicial()
    {
        AtualizaVariaveis();

        to = t - ((S - (So)) / v);

        propriedades.TempoInicial = to;

        return (to);
    }

    public float CalculaTempoFinal()
    {
        AtualizaVariaveis();

        // Example: S 50, So 10, v 5 and TempoInicial 2 give t 10.
        t = ((S - So) / v) + propriedades.TempoInicial;

        propriedades.TempoFinal = t;

        // The clock keeps the greatest final time, so it runs until every figure has arrived.
        Core.tempo = Mathf.Max(Core.tempo, propriedades.TempoFinal);

        return (t);
    }

    public void Animate()
    {
        // A figure without an Animator does nothing; an unknown name plays no clip but still marks
        // the figure animated.
        if (animator == null) return;

        if (movelName == "dog")
        {
            animator.Play("DogRun");
        }
        else if (movelName == "girl")
        {
            animator.Play("GirlRun");
        }
        else if (movelName == "boy")
        {
            animator.Play("BoyRun");
        }
        else if (movelName == "bike")
        {
            animator.Play("BikeRun");
        }
        else if (movelName == "turtle")
        {
            animator.Play("TurtleRun");
        }

        animated = true;
    }

    public void StopAnimation()
    {
        if (animator == null) return;

        if (movelName == "dog")
        {
            animator.Play("DogIdle");
        }
        else if (movelName == "girl")
        {
            animator.Play("GirlIdle");
        }
        else if (movelName == "boy")
        {
            animator.Play("BoyIdle");
        }
        else if (movelName == "bike")
        {
            animator.Play("BikeIdle");
        }
        else if (movelName == "turtle")
        {
            animator.Play("TurtleIdle");
        }

        animated = false;
    }

    public void FillDictionaries(float t)
    {
        StartCoroutine("GetDicValues", t);
    }

    private IEnumerator GetDicValues(float ti)
    {

        if (InsideTime())
        {
            // Each pass takes one sample, keyed by the clock rounded to whole seconds, with values
            // rounded to one decimal.
            propriedades.velocidades.Add(Mathf.RoundToInt(Core.tempoUP), Mathf.Round(propriedades.Velocidade * 10) / 10);
            propriedades.posicoes.Add(Mathf.RoundToInt(Core.tempoUP), Mathf.Round(CalculaPosicaoAtual() * 10) / 10);
        }

        yield return new WaitForSeconds(1);

        // The counter holds the passes completed before this one. While the clock runs, the loop
        // restarts, even outside the window, as long as that count is below ti, so ti 5 allows six
        // passes.
        if (Core.timeIsRunning && (InsideTime() || ti > coroutineCount))
        {
            // Restarts itself by name, so the loop continues while the clock runs.
            StartCoroutine("GetDicValues", ti);
        }
        else
        {
            // The final sample uses PosicaoFinal; any exception from these adds is swallowed, and
            // the loop simply ends.
            try
            {
                propriedades.velocidades.Add(Mathf.RoundToInt(Core.tempoUP), Mathf.Round(propriedades.Velocidade * 10) / 10);
                propriedades.posicoes.Add(Mathf.RoundToInt(Core.tempoUP), Mathf.Round(propriedades.PosicaoFinal * 10) / 10);
            }
            catch (System.Exception)
            {

            }
        }

        coroutineCount++;

    }

    private bool InsideTime()
    {
        // The window is half-open: true at TempoInicial and false from TempoFinal on.
        return (Core.tempoUP >= propriedades.TempoInicial && Core.tempoUP < propriedades.TempoFinal);
    }

}
