/*
 * Each rule is reached through the interface. FechaAlerta checks an alert's text and closes it, so
 * the next step starts with no alert, and each run waits long enough for its results to appear.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules under the simulation: Play's checks in their order, each unknown's formula and result text,
/// the double-click interval.
/// </summary>
public class RegrasTeste : Cena {

	static void FechaAlerta (string trecho) {
		Assert.Contains(trecho, Texto("Alerta/Mensagem"));
		Clica("Alerta/Fechar");
	}

	[Fact]
	public void PlayVerificaMoveisPropriedadesExecucaoEAjustesNessaOrdem () {
		MontaTrajetoria();
		InsereMovel();
		AbreValores("Movel1");
		Clica("Valores/Remover");
		Clica("ConfirmaRemocao/Confirmar");
		Clica("Simulacao/Play");
		FechaAlerta("ainda não inseriu móveis");

		InsereMovel();
		Clica("Simulacao/Play");
		FechaAlerta("propriedades necessárias");

		DaValores("Movel1", "PosicaoFinal", so: "10", v: "5", t: "4");
		// With the origin dragged to 50, the given values no longer fit the trajectory and Play
		// reports that they do not match. Dragging it back to 0 lets the run go ahead.
		Host.Drag(Acha("Trajetoria/Linha/Origem"), 50);
		Clica("Simulacao/Play");
		FechaAlerta("não condizem");

		Host.Drag(Acha("Trajetoria/Linha/Origem"), 0);
		Clica("Simulacao/Play");
		Host.Wait(6);
		// Once a run has finished, both Play and a change of unit report that the simulation has
		// already run.
		Host.Drag(Acha("Trajetoria/Linha/Origem"), 50);
		Clica("Simulacao/Play");
		FechaAlerta("já foi executada");
		Clica("Unidades/CGS");
		FechaAlerta("já foi executada");
	}

	/// <summary>
	/// Units change only the suffixes: cm and cm/s in CGS, while time stays in s. For example, t =
	/// (30 - 0) / 5 = 6 and So = 30 - 5 × 4 = 10.
	/// </summary>
	[Theory]
	[InlineData("CGS", "PosicaoFinal", "10", "5", null, "4", "S = 30cm")]
	[InlineData("MKS", "Velocidade", null, null, "30", "4", "v = 7.5m/s")]
	[InlineData("CGS", "Velocidade", null, null, "30", "4", "v = 7.5cm/s")]
	[InlineData("MKS", "TempoFinal", null, "5", "30", null, "t = 6s")]
	[InlineData("CGS", "TempoFinal", null, "5", "30", null, "t = 6s")]
	[InlineData("MKS", "PosicaoInicial", null, "5", "30", "4", "So = 10m")]
	[InlineData("CGS", "PosicaoInicial", null, "5", "30", "4", "So = 10cm")]
	public void CadaIncognitaTemSuaFormulaESuaUnidade (string unidade, string incognita, string so, string v, string s, string t, string esperado) {
		MontaTrajetoria();
		Clica("Unidades/" + unidade);
		InsereMovel();
		DaValores("Movel1", incognita, so, v, s, t);
		Clica("Simulacao/Play");
		// Eight seconds covers the longest run here, 6 s, plus the one-second wait before results
		// appear.
		Host.Wait(8);

		Assert.Equal(esperado, Texto("Resultado/Item_0/Propriedade"));
	}

	[Fact]
	public void ODuploCliqueValeSoDentroDeMeioSegundo () {
		MontaTrajetoria();
		InsereMovel();
		Clica(M + "Movel1");
		// A gap of 0.6 s is longer than the half-second limit, so the second click starts a new
		// pair and the third completes it.
		Host.Wait(0.6f);
		Clica(M + "Movel1");
		Assert.False(Existe("Valores"));
		Clica(M + "Movel1");
		Assert.True(Existe("Valores"));
	}
}
