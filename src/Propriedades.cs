/*
 * Holds the input values of one movel plus its position and velocity series keyed by time. Start
 * and end times are seeded from Core on creation. CheckFill decides, from which quantity is
 * selected as the unknown, whether enough of the others are non-zero to run.
 */
using System.Collections.Generic;

public class Propriedades {

    /// <summary>
    /// Name of the selected unknown, compared upper-cased against the constants; the empty default
    /// matches none of them.
    /// </summary>
    public string selecionado = string.Empty;
    public Dictionary<float, float> posicoes = new Dictionary<float, float>();
    public Dictionary<float, float> velocidades = new Dictionary<float, float>();

    public const string TEMPOINICIAL = "TEMPOINICIAL";
    public const string TEMPOFINAL = "TEMPOFINAL";
    public const string VELOCIDADE = "VELOCIDADE";
    public const string ACELERACAO = "ACELERACAO";
    public const string POSICAOINICIAL = "POSICAOINICIAL";
    public const string POSICAOFINAL = "POSICAOFINAL";

    private float velocidade;
    private float posicaoInicial;
    private float posicaoFinal;
    private float tempoInicial;
    private float tempoFinal;
    private float aceleracao;
    private float posicaoAtual;

    // init
    public Propriedades() {
        // Copies the shared Core values, so a new instance starts with the current global time
        // range.
        TempoInicial = Core.tempoInicial;
        TempoFinal = Core.tempoFinal;
    }

    // propriedades
    public float PosicaoInicial {
        get {
            return posicaoInicial;
        }
        set {
            posicaoInicial = value;
        }
    }

    public float PosicaoFinal {
        get {
            return posicaoFinal;
        }
        set {
            posicaoFinal = value;
        }
    }

    public float TempoInicial {
        get {
            return tempoInicial;
        }
        set {
            tempoInicial = value;
        }
    }

    public float TempoFinal {
        get {
            return tempoFinal;
        }
        set {
            tempoFinal = value;
        }
    }

    public float Velocidade {
        get {
            return velocidade;
        }
        set {
            velocidade = value;
        }
    }

    public float Aceleracao {
        get {
            return aceleracao;
        }
        set {
            aceleracao = value;
        }
    }

    public float PosicaoAtual {
        get {
            return posicaoAtual;
        }
        set {
            posicaoAtual = value;
        }
    }

    /// <summary>
    /// A value of 0 counts as not filled. Example: selecionado "velocidade" with posicaoInicial 0,
    /// posicaoFinal 50 and tempoFinal 10 gives true; with tempoFinal 0 it gives false. Any other
    /// selection, including TEMPOINICIAL, ACELERACAO or empty, returns false.
    /// </summary>
    public bool CheckFill () {
        if (selecionado.ToUpper() == VELOCIDADE) {
            return (posicaoInicial != 0 || posicaoFinal != 0) && tempoFinal != 0;
        }
        else if (selecionado.ToUpper() == POSICAOINICIAL) {
            return velocidade != 0 && posicaoFinal != 0 && tempoFinal != 0;
        }
        else if (selecionado.ToUpper() == POSICAOFINAL) {
            return velocidade != 0 && tempoFinal != 0;
        }
        else if (selecionado.ToUpper() == TEMPOFINAL) {
            return velocidade != 0 && posicaoFinal != 0;
        }

        return false;
    }

}
