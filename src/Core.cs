/*
 * Static state shared by the scenes and dialogs: counters, the chosen unit, timing values, the
 * list of movel transforms, and references to the manager and simulation objects. Reset restores
 * the per-run fields between runs. Two helpers sort movel transforms by their slider values.
 * EmiteAlerta raises a timed alert dialog through Manager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Core {

	public static int currentDica = 0, currentButton = 1;
	public static string orientacao = string.Empty;
	public static bool showingValores = false, firstTime = true;
	public static int moveisCount = 0;
	public static bool showDistancias = true;
	public static List<Transform> moveisList = new List<Transform>();
	/// <summary>
	/// Manager sets manager in Awake; simulacao must be set before Reset, GetChildrenList or the
	/// graph code use it.
	/// </summary>
	public static Transform manager, simulacao, movelToRemove = null, movelToUPP;
	public static float proporcao = 1f, slidersValue = 100f, tempo = 0f, tempoUP = 0f, tempoFinal = 0f, tempoInicial = 0f;
	public static bool timeIsRunning = false;
	public static float movelInc = 0.1f, upp = 0.1f;
	public static bool playedOnce = false;
	public static string unidade = "mks";
	public static Dictionary<float, float> posicoes = new Dictionary<float, float>();
    public static Dictionary<float, float> velocidades = new Dictionary<float, float>();
    public static Simulacao simulacaoClass;
    public static bool canSelectTime = true;
    public static float generalTime = 0f;
    public static float greaterTime = 0f;
    public static float minorTime = 0f;

    public static void Reset () {
		currentButton = 1;
		currentDica = 0;
		showingValores = false;
		moveisCount = 0;
		// Needs a Distancias object in the current scene; the distances flag is copied from it
		// rather than reset.
		showDistancias = GameObject.Find("Distancias").GetComponent<Distancias>().GetStatus();
		moveisList = new List<Transform>();
		tempoInicial = 0f;
		tempoFinal = 0f;
		orientacao = string.Empty;
		canSelectTime = true;
		tempo = tempoUP = 0f;
		movelToUPP = null;
		playedOnce = false;
		simulacao.GetComponent<Simulacao>().graphicsButton.gameObject.SetActive(false);
	}

    public static List<Transform> GetChildrenList (Transform container) {
		List<Transform> lista = new List<Transform>();
		// The simulation's origin always comes first, ahead of the container's children in sibling
		// order.
		lista.Add(simulacao.GetComponent<Simulacao>().origem);

		foreach (Transform child in container) {
			lista.Add(child);
		}

		return lista;
	}

    /// <summary>
    /// Sorts moveisList in place by Slider value, ascending. After any swap, i is set to -1 so the
    /// scan restarts at 0. For example, values 3, 1, 2 become 1, 3, 2, then 1, 2, 3.
    /// </summary>
    public static void OrdenaPorPosicao () {
		List<Transform> lista = moveisList;

		if (lista.Count > 1) {
            for (int i = 0; i < lista.Count - 1; i++) {
				Transform thisMovel = lista[i];
				Transform nextMovel = lista[i + 1];
				float thisValue = thisMovel.GetComponent<Slider>().value;
				float nextValue = nextMovel.GetComponent<Slider>().value;

				if (nextValue < thisValue) {
					Transform movel = lista[i];
					lista[i] = lista[i + 1];
					lista[i + 1] = movel;
					i = -1;
				}
			}
		}

		moveisList = lista;
	}

    /// <summary>
    /// Insertion sort by Movel.GetSliderValue, ascending and in place. Equal values keep their
    /// order because only a strictly larger neighbour is shifted, and lists of zero or one item
    /// come back unchanged.
    /// </summary>
    public static List<Transform> OrdenaPorValor (List<Transform> lista) {
		if (lista.Count <= 1) {
			return lista;
		}

		for (int i = 1; i < lista.Count; i++) {
            int index;
			Transform intermediario = lista[i];
			index = i;
			float valorAnterior = lista[index - 1].GetComponent<Movel>().GetSliderValue();
			float valorAtual =  intermediario.GetComponent<Movel>().GetSliderValue();
			
			while (index > 0 && valorAnterior > valorAtual) {
				lista[index] = lista[index - 1];
				index--;
				// This guard keeps index - 1 from going below 0 once the item reaches the front.
				if (index > 0) {
					valorAnterior = lista[index - 1].GetComponent<Movel>().GetSliderValue();
				}
			}
			
			lista[index] = intermediario;
		}

		return lista;
	}

	/// <summary>
	/// An unknown type leaves the message empty. The dialog closes itself after 60 seconds through
	/// ModalManager.
	/// </summary>
	public static void EmiteAlerta (string type = "propriedades") {
		string str = string.Empty;

		if (type == "moveis") {
			str = "Você ainda não inseriu móveis. Faça isso antes de tentar iniciar a simulação!";
		} else if (type == "propriedades") {
			str = "Não foi possível executar a simulação! Verifique se todos os móveis possuem as propriedades necessárias.";
		} else if (type == "tempo") {
			str = "Os valores para os campos de tempo não podem ser negativos!";
		} else if (type == "play") {
			str = "Esta simulação já foi executada uma vez. Você precisa fornecer novos valores.";
		} else if (type == "ajustes") {
			str = "Seus valores não condizem com a montagem do cenário. Observe se a posição do móvel está de acordo com os valores informados.";
		}

		Transform n = manager.GetComponent<Manager>().CreatePrefab("Alerta");
		n.GetComponent<ModalManager>().PrepareToClose(60f);
		n.GetComponent<Alerta>().SetMessage(str);
		Manager.PlaySound("error");
	}

	public static string GetTUnit () {
		// Every unit system measures time in seconds.
		return "s";
	}

	public static string GetDUnit () {
		// Only cgs gives centimetres; any other unit name gives metres.
		return unidade == "cgs" ? "cm" : "m";
	}
}
