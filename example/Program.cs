// The start: does the Unity player's part and no more. It loads the first scene, turns typed lines
// into clicks, typing, slider drags and waiting, and prints what is on screen.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builders are registered before the load that needs them.
/// </summary>
public static class Programa {

	public static void Main () {
		Cenas.Registra();
		SceneManager.LoadScene(0);
		// The load with the scripts' Start, then the Start of what they made.
		Host.Wait(2 / 60f);

		string linha;
		while ((linha = Console.ReadLine()) != null) {
			// Splitting at most in two keeps the rest whole: "type Valores/Velocidade/InputField
			// 12 m" gives "type" and "Valores/Velocidade/InputField 12 m", which Executa splits
			// again into the path and "12 m".
			string[] partes = linha.Trim().Split(' ', 2);
			// A blank or all-space line is skipped with no echo and no frame.
			if (partes[0] == string.Empty) {
				continue;
			}
			Console.WriteLine("> " + linha.Trim());
			Executa(partes[0], partes.Length > 1 ? partes[1] : string.Empty);
			// One frame after every command, so the Start, Update, coroutine steps and pending
			// Destroy calls it set off run before the next line is read; after "wait 1" that makes
			// 61 frames in all.
			Host.Frame();
		}
	}

	static void Executa (string comando, string resto) {
		string[] args = resto.Split(' ', 2);
		switch (comando) {
			case "show":
				foreach (GameObject raiz in Host.Roots.Where(r => r.activeSelf)) {
					Mostra(raiz.transform, 0);
				}
				return;
			case "wait":
				float segundos;
				if (float.TryParse(resto, out segundos)) {
					Host.Wait(segundos);
				} else {
					Console.WriteLine("Não é um número: " + resto);
				}
				return;
			case "click":
			case "type":
			case "drag":
				// click uses the whole rest as the path, so a name with spaces can be clicked;
				// type and drag take the first word as the path and the rest as the value.
				GameObject alvo = Host.Find(comando == "click" ? resto : args[0]);
				if (alvo == null) {
					Console.WriteLine("Não existe: " + (comando == "click" ? resto : args[0]));
				} else if (comando == "click") {
					Host.Click(alvo);
				} else if (comando == "type" && alvo.GetComponent<InputField>()) {
					Host.Type(alvo, args.Length > 1 ? args[1] : string.Empty);
				} else if (comando == "drag" && alvo.GetComponent<Slider>() && args.Length > 1 && float.TryParse(args[1], out float valor)) {
					Host.Drag(alvo, valor);
				} else {
					Console.WriteLine("Não é um campo para " + comando + ": " + args[0]);
				}
				return;
			default:
				Console.WriteLine("Comando desconhecido: " + comando + " (click, type, drag, wait, show)");
				return;
		}
	}

	/// <summary>
	/// Prints one line per active object, indented two spaces per level, followed by a line per
	/// AudioSource and then its active children; an inactive object hides its whole subtree.
	/// </summary>
	static void Mostra (Transform t, int nivel) {
		string linha = new string(' ', nivel * 2) + t.name;
		// Position is printed only when x or y is non-zero, and size only when the width is.
		if (t.localPosition.x != 0 || t.localPosition.y != 0) {
			linha += " @(" + t.localPosition.x + ", " + t.localPosition.y + ")";
		}
		Vector2 tamanho = t.GetComponent<RectTransform>().sizeDelta;
		if (tamanho.x != 0) {
			linha += " size" + tamanho;
		}
		Text texto = t.GetComponent<Text>();
		if (texto && texto.text != string.Empty) {
			linha += " \"" + texto.text + "\"";
		}
		InputField campo = t.GetComponent<InputField>();
		if (campo) {
			linha += " [" + campo.text + "]";
		}
		Slider slider = t.GetComponent<Slider>();
		if (slider) {
			linha += " = " + slider.value + (slider.interactable ? string.Empty : " (fixo)");
		}
		Image imagem = t.GetComponent<Image>();
		if (imagem && imagem.sprite) {
			linha += " <" + imagem.sprite.name + ">";
		}
		Button botao = t.GetComponent<Button>();
		// Marked when the Button is disabled or not interactable, the same test Host.Click makes
		// before invoking onClick.
		if (botao && !(botao.enabled && botao.interactable)) {
			linha += " (desabilitado)";
		}
		CanvasGroup grupo = t.GetComponent<CanvasGroup>();
		if (grupo && grupo.alpha != 1) {
			linha += " alpha " + grupo.alpha;
		}
		Animator animator = t.GetComponent<Animator>();
		if (animator && animator.state != string.Empty) {
			linha += " anim " + animator.state;
		}
		LineRenderer linhaGrafico = t.GetComponent<LineRenderer>();
		if (linhaGrafico && linhaGrafico.positionCount > 0) {
			linha += " pontos " + string.Join(" ", linhaGrafico.points.Select(p => "(" + Math.Round(p.x, 1) + ", " + Math.Round(p.y, 1) + ")"));
		}
		Console.WriteLine(linha);
		foreach (AudioSource fonte in t.GetComponents<AudioSource>()) {
			Console.WriteLine(new string(' ', nivel * 2 + 2) + "som " + (fonte.clip ? fonte.clip.name : "-")
				+ (fonte.isPlaying ? " tocando" : fonte.paused ? " pausado" : " parado") + ", volume " + fonte.volume
				+ (fonte.lastOneShot ? ", efeito " + fonte.lastOneShot.name : string.Empty));
		}
		foreach (Transform filho in t) {
			if (filho.gameObject.activeSelf) {
				Mostra(filho, nivel + 1);
			}
		}
	}
}
