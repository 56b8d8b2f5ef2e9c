/*
 * Registra hands each scene's builder to the SceneManager. A builder creates the scene's live
 * objects and makes templates of others with Host.Prefab, which takes them out of the scene's
 * roots. Both builders begin with CriaManager, so each scene has its own Manager holding the same
 * modal, hint and audio prefabs. Every object comes from Obj or a helper built on it, which sets
 * its parent and active state and, for buttons, binds persistent listeners that Instantiate copies
 * into clones.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the two scenes, "abertura" (build index 0) and "simulacao" (build index 1), and their
/// prefabs in their plainest working form: the objects, components and field values that the
/// scripts look up, and the buttons a user clicks. Art is a blank named Sprite.
/// </summary>
public static class Cenas {

	public static void Registra () {
		SceneManager.RegisterScene("abertura", ConstroiAbertura);
		SceneManager.RegisterScene("simulacao", ConstroiSimulacao);
	}

	static void ConstroiAbertura () {
		CriaManager();
		// The scene's buttons are children of the Abertura object, so they are reached by paths
		// such as "Abertura/Iniciar".
		Abertura abertura = Obj("Abertura").AddComponent<Abertura>();
		Botao("Iniciar", abertura.transform, abertura.GoSim);
		Botao("Informacoes", abertura.transform, abertura.InfoHandler);
	}

	static void ConstroiSimulacao () {
		CriaManager();

		Simulacao sim = Obj("Simulacao").AddComponent<Simulacao>();
		Botao("Inserir", sim.transform, sim.InserirHandler);
		// Play starts inactive, so Host.Find and the show listing skip it until a script activates
		// it.
		Botao("Play", sim.transform, sim.PlayHandler).gameObject.SetActive(false);

		// Trajetoria, Relogio and Resultado are inactive roots: components added to them are not
		// woken, and nothing under them can be found or shown, until they are activated.
		Trajetoria trajetoria = Obj("Trajetoria", null, false).AddComponent<Trajetoria>();
		sim.trajetoria = trajetoria.transform;
		sim.linha = Obj("Linha", sim.trajetoria).transform;
		// Linha, 800 by 10, carries the orientation buttons, the Origem slider and the M and P
		// markers, all hidden while Trajetoria is inactive.
		Tamanho(sim.linha, 800, 10);
		// Left and Right share DefineOrientacao and are told apart only by the string bound to
		// each, "esquerda" or "direita".
		trajetoria.leftButton = Botao("Left", sim.linha, trajetoria.DefineOrientacao, "esquerda").transform;
		trajetoria.rightButton = Botao("Right", sim.linha, trajetoria.DefineOrientacao, "direita").transform;
		// One slider serves as both trajetoria.slider and sim.origem, with the maxValue of 100
		// that Controle sets.
		trajetoria.slider = Controle("Origem", sim.linha);
		sim.origem = trajetoria.slider.transform;
		sim.M = Obj("M", sim.linha).transform;
		sim.P = Obj("P", sim.linha).transform;

		Relogio relogio = Obj("Relogio", null, false).AddComponent<Relogio>();
		relogio.label = Texto("Tempo", relogio.transform);
		relogio.unidades = Texto("Unidade", relogio.transform);
		sim.relogio = relogio.transform;

		Resultado resultado = Obj("Resultado", null, false).AddComponent<Resultado>();
		// Three fixed result rows, Item_0 to Item_2, each inactive, with a name, a property and
		// two buttons that pass "pos" or "vel" to CreateGraphics; Geral's pair passes the same
		// strings to CreateGeneralGraphics.
		resultado.items = new Transform[3];
		for (int i = 0; i < 3; i++) {
			ResultadoItem item = Obj("Item_" + i, resultado.transform, false).AddComponent<ResultadoItem>();
			item.nome = Texto("Nome", item.transform);
			item.propriedade = Texto("Propriedade", item.transform);
			Botao("Posicao", item.transform, sim.CreateGraphics, "pos");
			Botao("Velocidade", item.transform, sim.CreateGraphics, "vel");
			resultado.items[i] = item.transform;
		}
		resultado.general = Obj("Geral", resultado.transform, false).transform;
		Botao("Posicao", resultado.general, sim.CreateGeneralGraphics, "pos");
		Botao("Velocidade", resultado.general, sim.CreateGeneralGraphics, "vel");
		Botao("Fechar", resultado.transform, sim.CloseDetails);
		sim.resultado = resultado.transform;
		sim.graphicsButton = Botao("BotaoGraficos", null, sim.ResultadoHandler).transform;

		// These are prefabs, out of the roots, so neither show nor Host.Find reaches them; only
		// copies made by Instantiate can appear in the scene.
		sim.movelPrefab = CriaMovel();
		sim.arrowPrefab = Host.Prefab(Imagem("Arrow", null, Arte("arrow")).gameObject);
		sim.graficosPrefab = CriaGraficos();
		// Listed in the same order as the images CriaMovel gives each móvel: Dog, Girl, Boy, Bike,
		// Turtle.
		sim.moveis = new Sprite[] { Arte("Dog"), Arte("Girl"), Arte("Boy"), Arte("Bike"), Arte("Turtle") };
		sim.pontos = new Sprite[] { Arte("Ponto") };

		Distancias distancias = Obj("Distancias").AddComponent<Distancias>();
		// On and Off start with the "desligado" sprite; the Distancias object is itself the
		// button, so clicking "Distancias" runs UpdateDistancias.
		distancias.on = Chave("On", distancias.transform);
		distancias.off = Chave("Off", distancias.transform);
		Texto("Text", distancias.transform, "Distâncias");
		Adiciona(distancias.gameObject, distancias.UpdateDistancias);

		// Each UnidadeManager is made before Unidades, so its Start finds Unidades first.
		GameObject unidades = Obj("Unidades");
		foreach (string nome in new string[] { "mks", "cgs" }) {
			// Names are upper-cased for the objects but not for the bound argument: the path
			// "Unidades/MKS" calls SelecionaUnidade("mks").
			Image opcao = Imagem(nome.ToUpper(), unidades.transform, Arte("normal"));
			UnidadeManager unidade = opcao.gameObject.AddComponent<UnidadeManager>();
			unidade.normal = opcao.sprite;
			unidade.selecionado = Arte("selecionado");
			Adiciona(opcao.gameObject, unidade.SelecionaUnidade, nome);
		}
		unidades.AddComponent<Unidades>().container = unidades.transform;
	}

	/// <summary>
	/// The Manager with every prefab it creates, and the menu button.
	/// </summary>
	static void CriaManager () {
		Manager manager = Obj("Manager").AddComponent<Manager>();
		MenuManager menu = Obj("Menu").AddComponent<MenuManager>();
		Adiciona(menu.gameObject, menu.MenuHandler);

		manager.audioManager = CriaAudio();

		ModalManager alerta = Modal("Alerta");
		// Alerta's message goes into its child Text "Mensagem"; like every Modal, it also has a
		// Fechar button calling Close.
		alerta.gameObject.AddComponent<Alerta>().alertaText = Texto("Mensagem", alerta.transform);
		manager.alerta = Prefab(alerta);

		manager.creditos = Prefab(Modal("Creditos"));

		ModalManager informacoes = Modal("Informacoes");
		// Informacoes gets Fechar from Modal plus a Creditos button calling its own
		// CreditosHandler.
		Botao("Creditos", informacoes.transform, informacoes.gameObject.AddComponent<Informacoes>().CreditosHandler);
		manager.informacoes = Prefab(informacoes);

		GameObject dicas = Obj("Dicas");
		Dicas d = dicas.AddComponent<Dicas>();
		// Four hint images, Dica0 to Dica3, each with the matching sprite and each inactive.
		d.sprites = new Transform[4];
		for (int i = 0; i < 4; i++) {
			d.sprites[i] = Imagem("Dica" + i, dicas.transform, Arte("dica" + i)).transform;
			d.sprites[i].gameObject.SetActive(false);
		}
		manager.dicas = Host.Prefab(dicas);

		// Built without Modal, so Inserir has only Cancelar and no Fechar.
		ModalManager inserir = Obj("Inserir").AddComponent<ModalManager>();
		Botao("Cancelar", inserir.transform, inserir.Cancel);
		Inserir ins = inserir.gameObject.AddComponent<Inserir>();
		// Opcao adds a CanvasGroup to each of the four buttons; the array keeps the order
		// Trajetoria, Movel, Distancia, PontoFixo.
		ins.buttons = new Transform[] {
			Opcao("Trajetoria", ins.transform, ins.Trajetoria),
			Opcao("Movel", ins.transform, ins.Movel),
			Opcao("Distancia", ins.transform, ins.Distancia),
			Opcao("PontoFixo", ins.transform, ins.PontoFixo)
		};
		manager.inserir = Prefab(inserir);

		ModalManager opcoes = Modal("Opcoes");
		Opcoes op = opcoes.gameObject.AddComponent<Opcoes>();
		// Opcoes and SoundManager share one object and the same two buttons: som holds them as
		// Buttons and op as Transforms; Media pauses the music and MediaOff resumes it.
		SoundManager som = opcoes.gameObject.AddComponent<SoundManager>();
		op.home = Botao("Home", op.transform, op.HomeHandler).transform;
		op.informacoes = Botao("Informacoes", op.transform, op.InfoHandler).transform;
		op.reiniciar = Botao("Reiniciar", op.transform, op.ReiniciarHandler).transform;
		Botao("Limpar", op.transform, op.LimparHandler);
		som.mediaOn = Botao("Media", op.transform, som.PauseMusic);
		som.mediaOff = Botao("MediaOff", op.transform, som.ResumeMusic);
		op.media = som.mediaOn.transform;
		op.mediaOff = som.mediaOff.transform;
		manager.opcoes = Prefab(opcoes);

		manager.confirmacao = Prefab(Modal("Confirmacao", true));
		manager.confirmaRemocao = Prefab(Modal("ConfirmaRemocao", true));
		manager.selecaoMovel = CriaSelecao("SelecaoMovel");
		manager.selecaoPonto = CriaSelecao("SelecaoPonto");
		manager.valores = CriaValores();
	}

	/// <summary>
	/// Two AudioSources on one object, music first and effects second, and show lists them in that
	/// order. Each clip is a new named AudioClip.
	/// </summary>
	static Transform CriaAudio () {
		AudioManager audio = Obj("Audio").AddComponent<AudioManager>();
		audio.musicSource = audio.gameObject.AddComponent<AudioSource>();
		audio.effectsSource = audio.gameObject.AddComponent<AudioSource>();
		audio.musica = Som("musica");
		audio.button = Som("button");
		audio.click = Som("click");
		audio.close = Som("close");
		audio.create = Som("create");
		audio.error = Som("error");
		audio.sucess = Som("sucess");
		audio.keyboard = Som("keyboard");
		audio.switcher = Som("switcher");
		Botao("Aumentar", audio.transform, audio.IncreaseVolume);
		Botao("Diminuir", audio.transform, audio.DecreaseVolume);
		return Host.Prefab(audio.gameObject);
	}

	static Transform CriaSelecao (string nome) {
		ModalManager modal = Modal(nome);
		Selecao selecao = modal.gameObject.AddComponent<Selecao>();
		selecao.image = Imagem("Imagem", selecao.transform, null).transform;
		Botao("Prev", selecao.transform, selecao.Prev);
		Botao("Next", selecao.transform, selecao.Next);
		Botao("Insere", selecao.transform, selecao.Insere);
		return Prefab(modal);
	}

	/// <summary>
	/// Four property buttons, each an Image named Button under an object named for the property,
	/// such as "Selecionaveis/Velocidade/Button" inside the modal, plus five input fields in the
	/// inactive Valores group; TempoInicial has a field but no button.
	/// </summary>
	static Transform CriaValores () {
		ModalManager modal = Modal("Valores");
		Valores valores = modal.gameObject.AddComponent<Valores>();
		valores.instrucao = Texto("Instrucao", valores.transform);
		valores.selecionaveis = Obj("Selecionaveis", valores.transform).transform;
		valores.selecionaveis.gameObject.AddComponent<SelecionaValores>();
		foreach (string nome in new string[] { "Velocidade", "PosicaoInicial", "PosicaoFinal", "TempoFinal" }) {
			Image botao = Imagem("Button", Obj(nome, valores.selecionaveis).transform, Arte("normal"));
			// ButtonsManager keeps the Image's own sprite as normal and a new "selected" Sprite
			// for each button.
			ButtonsManager bm = botao.gameObject.AddComponent<ButtonsManager>();
			bm.normal = botao.sprite;
			bm.selected = Arte("selected");
			Adiciona(botao.gameObject, bm.SelectProperty);
		}
		valores.valores = Obj("Valores", valores.transform, false).transform;
		// Each field's InputField sits on a child named "InputField", so Type needs a path ending
		// in, for example, "Valores/Velocidade/InputField".
		valores.velocidade = Campo("Velocidade", valores.valores);
		valores.posicaoInicial = Campo("PosicaoInicial", valores.valores);
		valores.posicaoFinal = Campo("PosicaoFinal", valores.valores);
		valores.tempoInicial = Campo("TempoInicial", valores.valores);
		valores.tempoFinal = Campo("TempoFinal", valores.valores);
		Botao("Confirmar", valores.transform, valores.ConfirmaValores);
		Botao("Remover", valores.transform, valores.RemoveMovel);
		return Prefab(modal);
	}

	/// <summary>
	/// The móvel root is itself a slider (maxValue 100) carrying a CanvasGroup, Movel and Explore,
	/// whose movel field points back at that same object.
	/// </summary>
	static Transform CriaMovel () {
		Slider slider = Controle("Movel", null);
		slider.gameObject.AddComponent<CanvasGroup>();
		Movel movel = slider.gameObject.AddComponent<Movel>();
		slider.gameObject.AddComponent<Explore>().movel = movel.transform;
		string[] nomes = { "Dog", "Girl", "Boy", "Bike", "Turtle" };
		movel.moveisAnim = new Image[nomes.Length];
		for (int i = 0; i < nomes.Length; i++) {
			movel.moveisAnim[i] = Imagem(nomes[i], movel.transform, Arte(nomes[i]));
			movel.moveisAnim[i].gameObject.AddComponent<Animator>();
		}
		movel.image = movel.moveisAnim[0];
		movel.distancia = Obj("Distancia", movel.transform).transform;
		Obj("Arrow1", movel.distancia);
		Obj("Arrow2", movel.distancia);
		Texto("Label1", movel.distancia);
		Texto("Label2", movel.distancia);
		return Host.Prefab(movel.gameObject);
	}

	static Transform CriaGraficos () {
		ModalManager modal = Modal("Graficos");
		modal.gameObject.AddComponent<Canvas>();
		// Graphics and CompoundGraphics sit on one object and get the same labels, axes,
		// containers and horizontal line, so both draw into one set of children; only
		// CompoundGraphics gets the three lines Linha1 to Linha3.
		Graphics g = modal.gameObject.AddComponent<Graphics>();
		CompoundGraphics cg = modal.gameObject.AddComponent<CompoundGraphics>();
		g.titulo = Texto("Titulo", g.transform);
		g.horizontalLabel = cg.horizontalLabel = Texto("LabelHorizontal", g.transform);
		g.verticalLabel = cg.verticalLabel = Texto("LabelVertical", g.transform);
		g.container = cg.container = Obj("Container", g.transform).transform;
		Tamanho(g.container, 400, 300);
		g.vertical = cg.vertical = Obj("Vertical", g.container).transform;
		Tamanho(g.vertical, 2, 300);
		g.horizontal = cg.horizontal = Obj("Horizontal", g.container).transform;
		g.origem = cg.origem = Obj("Origem", g.container).transform;
		g.intersections = cg.intersections = Obj("Intersections", g.container).transform;
		g.lineContainer = cg.lineContainer = Obj("Linhas", g.container).transform;
		g.horizontalLine = cg.horizontalLine = Obj("Linha", g.lineContainer).transform;
		g.horizontalLine.gameObject.AddComponent<LineRenderer>();
		cg.lines = new LineRenderer[3];
		for (int i = 0; i < 3; i++) {
			cg.lines[i] = Obj("Linha" + (i + 1), g.lineContainer).AddComponent<LineRenderer>();
		}
		g.legenda = cg.legenda = Obj("Legenda", g.transform).transform;
		for (int i = 1; i <= 3; i++) {
			Texto("Movel" + i, g.legenda, "Móvel " + i);
		}
		GameObject ponto = Obj("Ponto"), intersecao = Obj("Intersection");
		Texto("Text", ponto.transform);
		Texto("Text", intersecao.transform);
		g.pontoPrefab = cg.pontoPrefab = Host.Prefab(ponto);
		g.intersectionPrefab = cg.intersectionPrefab = Host.Prefab(intersecao);
		return Prefab(modal);
	}

	// Auxiliares

	static GameObject Obj (string nome, Transform pai = null, bool ativo = true) {
		// new GameObject registers a root; SetParent with false then moves it under pai.
		GameObject g = new GameObject(nome);
		if (pai) {
			g.transform.SetParent(pai, false);
		}
		// The active state is set before the caller adds components, so a component added to an
		// inactive object is not woken until that object is activated.
		g.SetActive(ativo);
		return g;
	}

	static void Tamanho (Transform t, float largura, float altura) {
		t.GetComponent<RectTransform>().sizeDelta = new Vector2(largura, altura);
	}

	static Sprite Arte (string nome) {
		return new Sprite { name = nome };
	}

	static AudioClip Som (string nome) {
		return new AudioClip { name = nome };
	}

	static Transform Prefab (ModalManager modal) {
		return Host.Prefab(modal.gameObject);
	}

	/// <summary>
	/// A modal root with its closing button: Close, or Cancel where confirm and cancel differ.
	/// </summary>
	static ModalManager Modal (string nome, bool confirma = false) {
		ModalManager modal = Obj(nome).AddComponent<ModalManager>();
		if (confirma) {
			Botao("Confirmar", modal.transform, modal.Close);
			Botao("Cancelar", modal.transform, modal.Cancel);
		} else {
			Botao("Fechar", modal.transform, modal.Close);
		}
		return modal;
	}

	static Text Texto (string nome, Transform pai, string texto = "") {
		Text t = Obj(nome, pai).AddComponent<Text>();
		t.text = texto;
		return t;
	}

	static Image Imagem (string nome, Transform pai, Sprite arte) {
		Image i = Obj(nome, pai).AddComponent<Image>();
		i.sprite = arte;
		return i;
	}

	static Transform Campo (string nome, Transform pai) {
		Transform campo = Obj(nome, pai).transform;
		Obj("InputField", campo).AddComponent<InputField>();
		return campo;
	}

	static Slider Controle (string nome, Transform pai) {
		Slider s = Obj(nome, pai).AddComponent<Slider>();
		s.maxValue = 100;
		return s;
	}

	static Transform Chave (string nome, Transform pai) {
		// A switch that starts showing "desligado"; desligado holds that same Sprite instance,
		// ligado a new one.
		Image i = Imagem(nome, pai, Arte("desligado"));
		DistanciasManager chave = i.gameObject.AddComponent<DistanciasManager>();
		chave.ligado = Arte("ligado");
		chave.desligado = i.sprite;
		return i.transform;
	}

	static Transform Opcao (string nome, Transform pai, UnityAction acao) {
		Button b = Botao(nome, pai, acao);
		b.gameObject.AddComponent<CanvasGroup>();
		return b.transform;
	}

	static Button Adiciona (GameObject g, UnityAction acao) {
		Button b = g.AddComponent<Button>();
		b.onClick.AddPersistentListener(acao);
		return b;
	}

	static Button Adiciona (GameObject g, UnityAction<string> acao, string valor) {
		Button b = g.AddComponent<Button>();
		b.onClick.AddPersistentListener(acao, valor);
		return b;
	}

	static Button Botao (string nome, Transform pai, UnityAction acao) {
		return Adiciona(Obj(nome, pai), acao);
	}

	static Button Botao (string nome, Transform pai, UnityAction<string> acao, string valor) {
		return Adiciona(Obj(nome, pai), acao, valor);
	}
}
