/*
 * Each run is set up through Cena's helpers and advanced with Host.Wait, which moves the engine
 * frame by frame. The tests check the clock and the moving figures during the run, and results
 * that appear a second after the clock ends. They also check charts with one point per second, the
 * alert that closes itself, and how Limpar and Reiniciar reset what was built.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The run, its results and charts, the alerts, restart and clear.
/// </summary>
public class ExecucaoTeste : Cena {

	/// <summary>
	/// Returns the vertex count of a chart line, which is zero for a line that exists but has no
	/// figure to draw.
	/// </summary>
	static int Vertices (string caminho) {
		return Acha(caminho).GetComponent<LineRenderer>().positionCount;
	}

	/// <summary>
	/// Reads the text of each mark on the horizontal axis, one per child of Horizontal, from the
	/// first Text found on that child or below it.
	/// </summary>
	static string[] Marcas () {
		return Acha("Graficos/Container/Horizontal").transform.Cast<Transform>().Select(p => p.GetComponentInChildren<Text>().text).ToArray();
	}

	[Fact]
	public void PlayRodaORelogioEOsMoveis () {
		MontaTrajetoria();
		InsereMovel();
		InsereMovel();
		DaValores("Movel1", "PosicaoFinal", so: "10", v: "5", t: "4");
		DaValores("Movel2", "TempoFinal", so: "20", v: "-5", s: "10");
		// Movel2's unknown works out to t = (10 - 20) / -5 = 2 s, while Movel1 runs for 4 s.
		Clica("Simulacao/Play");

		Assert.Equal("0:03", Texto("Relogio/Tempo"));
		Assert.Equal("20m", Texto(M + "Movel2/Distancia/Label1"));
		Assert.Equal("DogRun", Acha(M + "Movel1/Dog").GetComponent<Animator>().state);
		// Movel1Copy is a faded copy (alpha 0.7) that stays at the start. Double-clicking it
		// during the run opens no Valores form.
		Slider copia = Acha("Trajetoria/Linha/P/Movel1Copy").GetComponent<Slider>();
		Assert.Equal(0.7f, copia.GetComponent<CanvasGroup>().alpha);
		Clica("Trajetoria/Linha/P/Movel1Copy");
		Clica("Trajetoria/Linha/P/Movel1Copy");
		Assert.False(Existe("Valores"));

		// After 2 s Movel1 is at 10 + 5 × 2 = 20, while its copy stays at So = 10. Positions are
		// recorded once per second, so the keys are 0, 1 and 2.
		Host.Wait(2);
		Assert.Equal(20f, Acha(M + "Movel1").GetComponent<Slider>().value, 0);
		Assert.Equal(10f, copia.value);
		Assert.Equal(new float[] { 0, 1, 2 }, Acha(M + "Movel1").GetComponent<Movel>().propriedades.posicoes.Keys);
	}

	[Fact]
	public void OResultadoApareceUmSegundoDepoisDoRelogioZerar () {
		MontaTrajetoria();
		InsereMovel();
		DaValores("Movel1", "PosicaoFinal", so: "10", v: "5", t: "4");
		Clica("Simulacao/Play");
		// At 4.5 s the 4 s run is over and the clock is gone, but the result waits one more
		// second.
		Host.Wait(4.5f);
		Assert.False(Existe("Relogio"));
		Assert.False(Existe("Resultado"));

		Host.Wait(1);
		Assert.Equal("Movel1", Texto("Resultado/Item_0/Nome"));
		// The result is S = So + v·t = 10 + 5 × 4 = 30. With a single figure there is no Geral
		// row.
		Assert.Equal("S = 30m", Texto("Resultado/Item_0/Propriedade"));
		Assert.False(Existe("Resultado/Geral"));

		Clica("Resultado/Fechar");
		Assert.False(Existe("Resultado"));
		// BotaoGraficos brings the same result list back, and it is present after one more frame.
		Clica("BotaoGraficos");
		Host.Frame();
		Assert.True(Existe("Resultado/Item_0"));
	}

	[Fact]
	public void OGraficoDeUmMovelTemUmPontoPorSegundo () {
		ExecutaUmMovel();
		Clica("Resultado/Item_0/Posicao");
		Assert.Equal("Movel1", Texto("Graficos/Titulo"));
		LineRenderer linha = Acha("Graficos/Container/Linhas/Linha").GetComponent<LineRenderer>();
		// Times 0 to 4 give five points, each at the matching child of Intersections. The position
		// climbs from 10 to 30, giving the marks 10 to 30 in steps of 5.
		Assert.Equal(5, linha.positionCount);
		Assert.Equal(Acha("Graficos/Container/Intersections").transform.GetChild(4).localPosition, linha.points[4]);
		Assert.True(linha.points[4].y > linha.points[0].y);
		Assert.Subset(Marcas().ToHashSet(), new[] { "10", "15", "20", "25", "30" }.ToHashSet());
		Clica("Graficos/Fechar");
		Assert.False(Existe("Graficos"));

		Clica("Resultado/Item_0/Velocidade");
		Assert.Equal("v", Texto("Graficos/LabelVertical"));
		Assert.Equal(5, Vertices("Graficos/Container/Linhas/Linha"));
		// Velocity is constant, so all five points carry the mark 5.
		Assert.Equal(5, Marcas().Count(m => m == "5"));
	}

	[Fact]
	public void OGraficoGeralTemUmaLinhaPorMovel () {
		ExecutaDoisMoveis();

		// With So left at 0, Movel2 gets v = (30 - 0) / 4 = 7.5.
		Assert.Equal("v = 7.5m/s", Texto("Resultado/Item_1/Propriedade"));
		Clica("Resultado/Geral/Posicao");
		Assert.Equal(5, Vertices("Graficos/Container/Linhas/Linha1"));
		Assert.Equal(5, Vertices("Graficos/Container/Linhas/Linha2"));
		// Linha3 exists but has no points, and Movel3 has no legend entry, because lines are drawn
		// for the two figures present.
		Assert.Equal(0, Vertices("Graficos/Container/Linhas/Linha3"));
		Assert.True(Existe("Graficos/Legenda/Movel2"));
		Assert.False(Existe("Graficos/Legenda/Movel3"));
	}

	/// <summary>
	/// In the first row both figures stand still, with v = 0. In the second both go back: (10 - 30)
	/// / 4 = -5 and (10 - 40) / 4 = -7.5.
	/// </summary>
	[Theory]
	[InlineData("10", "10", "20", "20")]
	[InlineData("30", "10", "40", "10")]
	public void OsGraficosDeVelocidadeCabemComMoveisParadosOuVoltando (string so1, string s1, string so2, string s2) {
		MontaTrajetoria();
		InsereMovel();
		InsereMovel();
		DaValores("Movel1", "Velocidade", so: so1, s: s1, t: "4");
		DaValores("Movel2", "Velocidade", so: so2, s: s2, t: "4");
		Clica("Simulacao/Play");
		Host.Wait(6);

		foreach (string botao in new[] { "Resultado/Item_0/Velocidade", "Resultado/Geral/Velocidade" }) {
			Clica(botao);
			Transform intersecoes = Acha("Graficos/Container/Intersections").transform;
			foreach (Transform ponto in intersecoes) {
				// A point's height in the chart is its own y plus the container's y, and it must
				// stay within ±150 for stopped or negative velocities alike.
				Assert.InRange(intersecoes.localPosition.y + ponto.localPosition.y, -150f, 150f);
			}
			Clica("Graficos/Fechar");
		}
	}

	[Fact]
	public void OAlertaFechaSozinhoEmSessentaSegundosOuNoBotao () {
		MontaTrajetoria();
		InsereMovel();
		Clica("Simulacao/Play");
		Assert.Contains("propriedades necessárias", Texto("Alerta/Mensagem"));
		// The alert is still open at 59 s and gone by 60.1 s.
		Host.Wait(59);
		Assert.True(Existe("Alerta"));
		Host.Wait(1.1f);
		Assert.False(Existe("Alerta"));

		// Playing again with the values still missing brings the same alert back, this time for
		// the close button.
		Clica("Simulacao/Play");
		Clica("Alerta/Fechar");
		Assert.False(Existe("Alerta"));
	}

	[Fact]
	public void LimparGuardaATrajetoriaEReiniciarVoltaAoComeco () {
		ExecutaDoisMoveis();
		Assert.True(Existe("Resultado/Geral"));
		Clica("Menu");
		Clica("Opcoes/Limpar");
		// Limpar removes the figures, the results and the chart button but keeps the trajectory
		// and its Right arrow, and the hints go back to step 2; all of this is checked one frame
		// later.
		Host.Frame();
		Assert.Equal(0, Acha("Trajetoria/Linha/M").transform.childCount);
		Assert.True(Existe("Trajetoria/Linha/Right"));
		Assert.False(Existe("Resultado"));
		Assert.False(Existe("BotaoGraficos"));
		Assert.True(Existe("Dicas/Dica2"));

		InsereMovel();
		DaValores("Movel1", "PosicaoFinal", so: "10", v: "5", t: "4");
		Clica("Simulacao/Play");
		Host.Wait(6);
		Assert.Equal("S = 30m", Texto("Resultado/Item_0/Propriedade"));
		Assert.False(Existe("Resultado/Geral"));
		Clica("Menu");
		Clica("Opcoes/Reiniciar");
		Assert.False(Existe("Trajetoria"));
		// Reiniciar empties Core.orientacao, removes the trajectory and brings back hint 0, and
		// one frame later the simulation's M holds no figures.
		Assert.Equal(string.Empty, Core.orientacao);
		Assert.True(Existe("Dicas/Dica0"));
		Host.Frame();
		Assert.Equal(0, Acha("Simulacao").GetComponent<Simulacao>().M.childCount);
	}
}
