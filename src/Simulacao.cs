/*
 * Drives the motion simulation scene. It registers itself in Core, places moveis on the line,
 * checks their properties when Play is pressed, then starts the clock and each movel's animation,
 * and later shows results and graphs. Much of its state lives in static Core fields (moveisList,
 * orientacao, upp, playedOnce, the time range), so the steps follow the scene's order:
 * orientation, insertion, Play, stop, result. Reset and LimpaTela destroy the moveis and points
 * and call Core.Reset.
 */
using System.Collections;
using System.Collections.Generic;

public class Simulacao : UnityEngine.MonoBehaviour {

    public float movelMaxDistance = 100f;

    [UnityEngine.HideInInspector]
    public UnityEngine.Transform dicas;
    public UnityEngine.Transform trajetoria;
    public UnityEngine.Transform linha;
    public UnityEngine.Transform origem;
    public UnityEngine.Transform relogio;
    public UnityEngine.Transform resultado;
    public UnityEngine.Transform graphicsButton;

    public UnityEngine.Transform D, P, M;
    public UnityEngine.Transform movelPrefab;
    public UnityEngine.Transform arrowPrefab;
    public UnityEngine.Transform graficosPrefab;
    public UnityEngine.Sprite[] moveis;
    public UnityEngine.Sprite[] pontos;
    [UnityEngine.HideInInspector]
    public List<UnityEngine.Transform> arrows = new List<UnityEngine.Transform>();

    void Awake() {
        // CalculaProporcao divides by this rate, which makes its result a per-frame step at 60
        // frames per second.
        UnityEngine.Application.targetFrameRate = 60;
    }

    // Use this for initialization
    void Start () {
        // Fresh dictionaries on each scene start; Core.simulacao is set before the Dicas prefab is
        // created and updated.
        Core.posicoes = new Dictionary<float,float>();
        Core.velocidades = new Dictionary<float,float>();
        Core.simulacao = transform;

        // start dica
        dicas = Core.manager.GetComponent<Manager>().CreatePrefab("Dicas");

        dicas.GetComponent<Dicas>().UpdateDicas();

        // Moving the origin slider refreshes the slider of every movel in Core.moveisList.
        origem.GetComponent<UnityEngine.UI.Slider> ().onValueChanged.AddListener ((float val) => {
            UpdateMoveis ();
        });

        // start graphics button
        graphicsButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Entries without a Movel component are skipped.
    /// </summary>
    void UpdateMoveis() {
        foreach (UnityEngine.Transform item in Core.moveisList) {
            if (item.GetComponent<Movel>()) {
                item.GetComponent<Movel>().UpdateSlider (false);
            }
        }


    }

	public void UpdateDistancias() {

        // Sorting first makes index i - 1 the entry just before each one by position.
        Core.OrdenaPorPosicao();

        for (int i = 0; i < Core.moveisList.Count; i++) {
            float prev = 0;
            float val = 0;

            try {
                // For i = 0 the index -1 throws, the catch swallows it and prev and val stay 0.
                // Otherwise val is the previous slider value over 100, e.g. 40 gives 0.4.
                prev = Core.moveisList [i - 1].GetComponent<UnityEngine.UI.Slider> ().value;
                val = (prev / 100);
            } catch { }

            if (Core.moveisList[i].GetComponent<Movel>()) {
                Core.moveisList[i].GetComponent<Movel>().PosicionaDistancia(i, val, prev);
            }
        }
    }

    public void CreateGraphics (string type = "pos") {

        UnityEngine.GameObject bTmp = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
        // The movel index is read from the pressed button's parent name after its first five
        // characters; if those remaining characters are "2", child 2 of M is used.
        int idx = int.Parse(bTmp.transform.parent.name.Substring(5));

        UnityEngine.Transform tmp = M.GetChild(idx);
        Propriedades p = tmp.GetComponent<Movel>().propriedades;

        if (type == "pos") {
	        // Only the position graph needs both series to be non-empty; any other type skips the
	        // check.
	        if (p.posicoes.Count == 0) {
	            return;
	        }

	        if (p.velocidades.Count == 0) {
	            return;
	        }    
		}

        UnityEngine.Transform g = UnityEngine.Object.Instantiate(graficosPrefab);
        g.name = "Graficos";

		// Any type other than "pos" opens the velocity graph.
		g.GetComponent<Graphics>().Inicializa(type == "pos" ? Graphics.POSICOES : Graphics.VELOCIDADE, p, tmp.name);
    }

	public void CreateGeneralGraphics(string type = "pos") {

		// Builds one compound graph from the properties of every movel in M, in child order.
		UnityEngine.Transform g = UnityEngine.Object.Instantiate(graficosPrefab);
		g.name = "Graficos";

		List<Propriedades> p = new List<Propriedades> ();

		for (int i = 0; i < M.childCount; i++) {
            p.Add(M.GetChild(i).GetComponent<Movel>().propriedades);
		}

		g.GetComponent<CompoundGraphics>().Inicializa(type == "pos" ? CompoundGraphics.POSICOES : CompoundGraphics.VELOCIDADE, p);
    }

    public void CloseDetails() {
        resultado.gameObject.SetActive(false);
    }

	public void PlayHandler () {
		// The checks run in this order, and the first failure emits its alert and stops: no
		// moveis, incomplete properties, already played, then positions that do not match the
		// signs of the initial positions.
		if (M.childCount == 0) {
			Core.EmiteAlerta ("moveis");
			return;
		}

		// verifica se está completo
		if (!MoveisCompletos ()) {
			Core.EmiteAlerta ("propriedades");
			return;
		}

		if (Core.playedOnce) {
			Core.EmiteAlerta("play");
			return;
		}

		if (!ValoresCondizem ()) {
			Core.EmiteAlerta ("ajustes");
			return;
		}

		// The time range is computed before playedOnce is set; GetMaiorTempo may fill in missing
		// final times here.
		CalculaTempoGeral ();

		Manager.PlaySound ("button");
		Core.playedOnce = true;

        // Resets the shared clock once for each movel inside the loop, then starts that movel, its
        // duplicate and its series from its own initial time.
        UpdateDistancias();

		// inicia execuções
		foreach (UnityEngine.Transform movel in M) {
			// liga relogio
			relogio.GetComponent<Relogio>().Active(true);
			// start relogio
			relogio.GetComponent<Relogio>().Init();
			// inicializa animação
			movel.GetComponent<Movel>().Executa();
			// coloca o duplicado em play
			movel.GetComponent<Movel>().DuplicateMovel();

			movel.GetComponent<Movel>().FillDictionaries(movel.GetComponent<Movel>().propriedades.TempoInicial);
		}

		// CalculaUPP runs before moveisList is rebuilt, so it reads the list as sorted by
		// UpdateDistancias. The rebuilt list holds the M children followed by the P children.
		CalculaUPP ();

		Core.moveisList = Core.GetChildrenList (M);
		Core.moveisList.AddRange (Core.GetChildrenList (P));

		dicas.GetComponent<Dicas>().Hide();
	}

	private bool ValoresCondizem() {
		int erros = 0;

		// verifica orientacao de movel
		foreach (UnityEngine.Transform movel in M) {
			// Every movel is checked, and a single error is enough to reject Play.
			if (VerificaValores(movel) == false)
				erros++;
		}

		return (erros == 0);
	}

    // verificando se os valores são coerentes
	private bool VerificaValores(UnityEngine.Transform movel) {
		//verifica orientacao de movel
		float pos = movel.GetComponent<Movel>().GetSliderValue();
		float origem = movel.GetComponent<Movel>().GetOrigemValue();
		float si = movel.GetComponent<Movel>().propriedades.PosicaoInicial;

		// A movel is valid when the side of the origin its slider is on matches the sign of its
		// initial position. With "direita", si = 5, origin 10 and slider 20 is valid; si = -3
		// needs the slider at or left of 10. Any orientation other than "direita" reverses both
		// cases.
		bool isValid = false;

		if (Core.orientacao == "direita")
			isValid = (si >= 0 ? origem < pos : !(origem < pos));
		else
			isValid = (si >= 0 ? !(origem < pos) : origem < pos);

		return isValid;
	}

    // descobre qual seria a distancia 
	private void CalculaUPP() {

		// The reference movel is the last movel in the list for "direita" and the first one
		// otherwise.
		UnityEngine.Transform tmp = (Core.orientacao == "direita" ? GetLastMovel() : GetFirstMovel());

		Core.movelToUPP = tmp;

		UnityEngine.UI.Slider origemSlider = origem.GetComponent<UnityEngine.UI.Slider>();
		Movel separatorMovel = tmp.GetComponent<Movel>();

		// Core.upp is distance units per slider unit: PosicaoInicial 10 with the movel's slider at
		// 30 and the origin at 10 gives 10 / 20 = 0.5. A zero or negative initial position falls
		// back to 0.2.
		if (separatorMovel.propriedades.PosicaoInicial > 0) {
			// caso positivo, calcula a distancia do convencionado na origem
			if (origemSlider.value < separatorMovel.GetSliderValue()) {
				Core.upp = separatorMovel.propriedades.PosicaoInicial / (separatorMovel.GetSliderValue() - origemSlider.value);
			} else {
				Core.upp = separatorMovel.propriedades.PosicaoInicial / (origemSlider.value - separatorMovel.GetSliderValue());
			}
		} else {
			Core.upp = 0.2f;
		}
	}

	private void CalculaProporcao(Movel m) {

        // Example: PosicaoInicial 10, PosicaoFinal 40 and upp 0.5 give dIni 20 and proporcao (80 -
        // 20) / 60 = 1 slider unit per frame; with PosicaoFinal 0 it is 20 / 60.
        float dIni = m.propriedades.PosicaoInicial != 0 ? m.propriedades.PosicaoInicial / Core.upp : m.propriedades.PosicaoInicial;

        if (m.propriedades.PosicaoFinal == 0) {
			Core.proporcao = dIni / UnityEngine.Application.targetFrameRate;
		} else {
            Core.proporcao = ((m.propriedades.PosicaoFinal / Core.upp) - dIni) / UnityEngine.Application.targetFrameRate;
		}
	}

	/// <summary>
	/// Returns the first list entry that has a Movel, or null when none has one.
	/// </summary>
	private UnityEngine.Transform GetFirstMovel () {
		foreach (UnityEngine.Transform child in Core.moveisList) {
	        if (child.GetComponent<Movel>()) {
	            return child;
	        }
	    }

	    return null;
	}

	private UnityEngine.Transform GetLastMovel () {
		for (int i = Core.moveisList.Count - 1; i >= 0; i--) {
			if (Core.moveisList[i].GetComponent<Movel>()) {
				return Core.moveisList[i];
			}
		}

		return null;
	}

	/// <summary>
	/// An empty M returns true; PlayHandler rejects that case before calling this.
	/// </summary>
	private bool MoveisCompletos() {
		foreach (UnityEngine.Transform movel in M) {
			if (!(movel.GetComponent<Movel>().propriedades.CheckFill()))
				return false;			
		}
		return true;
	}

	public void InserirHandler() {

		// Inserting is blocked while the clock runs, with an error sound, and after Play, with an
		// alert.
		if (Core.timeIsRunning) {
			Manager.PlaySound("error");
			return;
		}

		if (Core.playedOnce) {
			Core.EmiteAlerta("play");
			return;
		}      

		UnityEngine.Transform newScreen = Core.manager.GetComponent<Manager>().CreatePrefab("Inserir");
		dicas.GetComponent<Dicas>().Hide();
		newScreen.GetComponent<Inserir>().HabilitaButtons();

		LimpaArrows();

		// On button step 1 the Inserir button is disabled after the insert screen opens.
		if (Core.currentButton == 1) 
			HabilitaInserir(false);
	}

	public void HabilitaInserir(bool b) {
		transform.Find("Inserir").GetComponent<UnityEngine.UI.Button> ().enabled = b;
	}

	private UnityEngine.Transform InstanciaArrow() {
		UnityEngine.Transform arrow = UnityEngine.Object.Instantiate (arrowPrefab);
		arrows.Add (arrow);

		return arrow;
	}

	public void PosicionaArrow() {
		UnityEngine.GameObject g = new UnityEngine.GameObject ();
		g.transform.name = "Container";
		g.transform.SetParent (transform, false);

		// The container itself is tracked so LimpaArrows also destroys it.
		arrows.Add (g.transform);

		UnityEngine.Transform arrow1 = InstanciaArrow();
		arrow1.SetParent (g.transform, false);

		// Hint 1 or 3 puts one arrow on the Inserir button. Hint 2 puts arrows at both ends of the
		// line. Any other hint puts one arrow at the left end, with the container shifted 125
		// right and 20 up from the line.
		if (Core.currentDica == 1 || Core.currentDica == 3) {
			UnityEngine.Transform o = transform.Find ("Inserir");
			arrow1.localPosition = new UnityEngine.Vector3 (o.localPosition.x, o.localPosition.y);
		} else if (Core.currentDica == 2) {
			UnityEngine.Transform arrow2 = InstanciaArrow();
			arrow2.SetParent (g.transform, false);

			UnityEngine.Transform tl = linha.Find("Left");
			arrow1.localPosition = new UnityEngine.Vector3 (tl.localPosition.x, tl.localPosition.y);

			tl = linha.Find("Right");
			arrow2.localPosition = new UnityEngine.Vector3 (tl.localPosition.x, tl.localPosition.y);

			g.transform.localPosition = linha.localPosition;
		} else {
			UnityEngine.Transform origem = linha.Find ("Left");

			arrow1.localPosition = new UnityEngine.Vector3 (origem.localPosition.x, origem.localPosition.y);

			g.transform.localPosition = new UnityEngine.Vector3 (linha.localPosition.x + 125, linha.localPosition.y + 20);
		}
			
	}

	public void LimpaArrows() {
		foreach (UnityEngine.Transform a in arrows) {
			Destroy (a.gameObject);
		}

		// A new list drops the destroyed entries.
		arrows = new List<UnityEngine.Transform> ();
	}

	public void CreateObject(string s, int index = 0) {

        if (s == "Trajetoria") {
			trajetoria.gameObject.SetActive (true);
		} else if (s == "Movel") {
            // Counted before GetMovelIndex so that the search for a free number includes the new
            // movel.
            Core.moveisCount++;

			// insere movel na cena
			UnityEngine.Transform move = UnityEngine.Object.Instantiate (movelPrefab);
            
            // The new movel is not parented yet, so GetMovelIndex only sees the existing children
            // of M.
            move.name = "Movel" + GetMovelIndex();
			move.SetParent (linha.Find("M"), false);

			move.GetComponent<Movel>().HabilitaDistancia (Core.showDistancias);

			move.GetComponent<Movel>().DefineImage(index);

            // The start value scales with the name's last digit: if Core.slidersValue is 100,
            // Movel3 starts at 30.
            move.GetComponent<UnityEngine.UI.Slider>().value = Core.slidersValue / 10 * int.Parse(move.name.Substring(move.name.Length - 1));

            // The list is rebuilt from M and sorted, so the new movel takes its place by position.
            Core.moveisList = Core.GetChildrenList(M);
            Core.OrdenaPorPosicao();

            if (!transform.Find("Play").gameObject.activeSelf) {
                        transform.Find("Play").gameObject.SetActive(true);
                    }
        } else if (s == "Distancia") {
            UnityEngine.MonoBehaviour.print ("Cria distâncias");
        }
	}

    private int GetMovelIndex() {
        // Returns the lowest number from 1 to moveisCount that no child of M ends with. With
        // Movel1 and Movel3 present and a count of 3, it returns 2. Only the last character of
        // each name is read.
        if (Core.moveisCount <= 1)
            return Core.moveisCount;

        for (int j = 1; j <= Core.moveisCount; j++) {
            int c = 0;

            foreach (UnityEngine.Transform child in M) {
                string n = child.name.Substring(child.name.Length - 1);

                if (int.Parse(n) == j)
                    c++;
            }

            if (c == 0)
                return j;
        }

        // Reached when every number is taken.
        return Core.moveisCount;
    }

	public void HabilitaDistancias (bool b) {
		foreach (UnityEngine.Transform m in M) {
			m.GetComponent<Movel>().HabilitaDistancia (b);
		}

		// Children of P are also switched through a Movel component.
		foreach (UnityEngine.Transform p in P) {
			p.GetComponent<Movel>().HabilitaDistancia (b);
		}
	}

	public void RemoveMovel (UnityEngine.Transform movel) {
		int index = -1;
		List<UnityEngine.Transform> childs = Core.moveisList;

		// If the transform appears more than once, the last match is the one removed.
		for (int i = 0; i < childs.Count; i++) {
			if (childs [i].Equals (movel))
				index = i;
		}

		// A transform not in the list is not destroyed, and the count stays the same.
		if (index < 0)
			return;

		Destroy (movel.gameObject);

		Core.moveisCount--;

		Core.moveisList.RemoveAt(index);
	}

    // handlers
    public void ResultadoHandler() {
        // The coroutine is started by name with no delay; StopAnimation starts it with a
        // one-second delay.
        StartCoroutine ("ApresentaResultado", 0.0f);
    }

    // mostrar resultado
    IEnumerator ApresentaResultado(float time = 1.0f) {
        yield return new UnityEngine.WaitForSeconds (time);

        // ativa gráficos
        graphicsButton.gameObject.SetActive(true);

        resultado.GetComponent<Resultado>().Init();

        Manager.PlaySound("sucess");
    }

	public void StopAnimation() {
        relogio.GetComponent<Relogio>().Active(false);

        foreach (UnityEngine.Transform item in Core.moveisList) {
            // Copies are skipped; only the original moveis stop their animation here.
            if (item.GetComponent<Movel>() && !(item.GetComponent<Movel>().isCopy))
                item.GetComponent<Movel>().StopAnimation();
        }

        StartCoroutine ("ApresentaResultado", 1.0f);
	}

	public void Reset () {
		// Unlike LimpaTela, Reset also hides the trajectory and reloads it, which clears
		// Core.orientacao.
		trajetoria.gameObject.SetActive (false);
		trajetoria.GetComponent<Trajetoria> ().Reload ();

		LimpaTela ();
	}

	public void LimpaTela () {
		foreach (UnityEngine.Transform move in M) {
			Destroy (move.gameObject);
		}

		foreach (UnityEngine.Transform mPonto in P) {
			Destroy (mPonto.gameObject);
		}

		relogio.GetComponent<Relogio> ().Active (false);

		transform.Find ("Play").gameObject.SetActive (false);

		resultado.GetComponent<Resultado> ().Reset ();

		Core.Reset ();
	}

	private void CalculaTempoGeral () {
		// generalTime runs from the earliest initial time to the latest final time: starts of 0
		// and 2 with ends of 10 and 8 give 10 - 0 = 10.
		Core.minorTime = GetMenorTempo ();
		Core.greaterTime = GetMaiorTempo ();

		Core.generalTime = Core.greaterTime - Core.minorTime;
	}

	private float GetMenorTempo () {

		// Seeded from the first child, so M must not be empty; PlayHandler makes sure of that.
		float menor = M.GetChild (0).GetComponent<Movel>().propriedades.TempoInicial;

		foreach (UnityEngine.Transform movel in M) {

			float ti = movel.GetComponent<Movel>().propriedades.TempoInicial;

			menor = (ti < menor ? ti : menor);
		}

		return menor;
	}

	public float GetMaiorTempo () {

		// Starts at 0, so the result is never below zero. A final time of 0 is first computed by
		// CalculaTempoFinal and then compared.
		float maior = 0;

		foreach (UnityEngine.Transform movel in M) {

			float tf = movel.GetComponent<Movel>().propriedades.TempoFinal;

			if (tf == 0) {
				movel.GetComponent<Movel>().CalculaTempoFinal();
				tf = movel.GetComponent<Movel>().propriedades.TempoFinal;
			}

			maior = (tf > maior ? tf : maior);
		}

		return maior;
	}

}
