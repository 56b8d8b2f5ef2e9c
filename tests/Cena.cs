using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Core's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as the program does: no objects, Core's static fields as at start, then the
/// opening scene loaded by the host.
/// </summary>
public abstract class Cena {

	// Core's static fields as at program start, taken before any test runs; lists start empty again.
	static readonly Dictionary<FieldInfo, object> inicio = typeof(Core).GetFields(BindingFlags.Static | BindingFlags.Public)
		.ToDictionary(f => f, f => f.GetValue(null));

	protected Cena () {
		Host.Reset();
		foreach (KeyValuePair<FieldInfo, object> campo in inicio) {
			campo.Key.SetValue(null, campo.Value is ICollection ? Activator.CreateInstance(campo.Key.FieldType) : campo.Value);
		}
		Cenas.Registra();
		SceneManager.LoadScene(0);
		Host.Wait(2 / 60f);
	}

	protected static GameObject Acha (string caminho) {
		GameObject g = Host.Find(caminho);
		Assert.True(g != null, "Não existe: " + caminho);
		return g;
	}

	protected static bool Existe (string caminho) {
		return Host.Find(caminho) != null;
	}

	protected static void Clica (string caminho) {
		Host.Click(Acha(caminho));
		Host.Frame();
	}

	protected static string Texto (string caminho) {
		return Acha(caminho).GetComponent<Text>().text;
	}

	protected const string M = "Trajetoria/Linha/M/";

	/// <summary>
	/// From the opening screen to a trajectory to the right, the hints at step 2.
	/// </summary>
	protected static void MontaTrajetoria () {
		Clica("Abertura/Iniciar");
		Clica("Simulacao/Inserir");
		Clica("Inserir/Trajetoria");
		Clica("Trajetoria/Linha/Right");
	}

	protected static void InsereMovel (int proximos = 0) {
		Clica("Simulacao/Inserir");
		Clica("Inserir/Movel");
		for (int i = 0; i < proximos; i++) {
			Clica("SelecaoMovel/Next");
		}
		Clica("SelecaoMovel/Insere");
	}

	protected static void AbreValores (string movel) {
		Clica(M + movel);
		Clica(M + movel);
	}

	/// <summary>
	/// Picks the unknown and types the given fields, as a user fills the Valores form.
	/// </summary>
	protected static void DaValores (string movel, string incognita, string so = null, string v = null, string s = null, string t = null) {
		AbreValores(movel);
		Clica("Valores/Selecionaveis/" + incognita + "/Button");
		Clica("Valores/Confirmar");
		string[] campos = { "PosicaoInicial", "Velocidade", "PosicaoFinal", "TempoFinal" }, valores = { so, v, s, t };
		for (int i = 0; i < campos.Length; i++) {
			if (valores[i] != null) {
				Host.Type(Acha("Valores/Valores/" + campos[i] + "/InputField"), valores[i]);
			}
		}
		Clica("Valores/Confirmar");
	}

	/// <summary>
	/// One figure with So 10, v 5, t 4 and the unknown S, run to its result.
	/// </summary>
	protected static void ExecutaUmMovel () {
		MontaTrajetoria();
		InsereMovel();
		DaValores("Movel1", "PosicaoFinal", so: "10", v: "5", t: "4");
		Clica("Simulacao/Play");
		Host.Wait(6);
	}

	/// <summary>
	/// The figure above and a second one with S 30, t 4 and the unknown v, run to their results.
	/// </summary>
	protected static void ExecutaDoisMoveis () {
		MontaTrajetoria();
		InsereMovel();
		InsereMovel();
		DaValores("Movel1", "PosicaoFinal", so: "10", v: "5", t: "4");
		DaValores("Movel2", "Velocidade", s: "30", t: "4");
		Clica("Simulacao/Play");
		Host.Wait(6);
	}
}
