/*
 * Calls Propriedades.CheckFill directly, with no scene, for each unknown plus one that is not
 * among the four and one left empty.
 */
using Xunit;

public class PropriedadesTeste {

	[Theory]
	[InlineData("Velocidade", 10, 0, 0, 0, false)]
	[InlineData("Velocidade", 10, 0, 0, 4, true)]
	[InlineData("Velocidade", 0, 30, 0, 4, true)]
	[InlineData("Velocidade", 0, 30, 0, 0, false)]
	[InlineData("PosicaoInicial", 0, 30, 5, 4, true)]
	[InlineData("PosicaoInicial", 0, 30, 5, 0, false)]
	[InlineData("PosicaoFinal", 10, 0, 5, 4, true)]
	[InlineData("PosicaoFinal", 10, 0, 5, 0, false)]
	[InlineData("TempoFinal", 0, 30, 5, 0, true)]
	[InlineData("TempoFinal", 0, 0, 5, 0, false)]
	[InlineData("TempoInicial", 10, 30, 5, 4, false)]
	[InlineData("", 10, 30, 5, 4, false)]
	public void CheckFillPedeOQueCadaIncognitaUsa (string incognita, float so, float s, float v, float t, bool completo) {
		// Zero counts as not filled in these rows. Velocidade, PosicaoInicial and PosicaoFinal
		// fail when t is 0, and TempoFinal fails when So and S are both 0.
		Propriedades p = new Propriedades { selecionado = incognita, PosicaoInicial = so, PosicaoFinal = s, Velocidade = v, TempoFinal = t };

		Assert.Equal(completo, p.CheckFill());
	}
}
