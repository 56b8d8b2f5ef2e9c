/*
 * The tests lay out a simulation step by step, as a user does. They check how the hints advance
 * and which Inserir buttons are enabled at each stage, and where new figures start on the line.
 * They also cover the distance markers and the MKS/CGS choice. Finally they cover how the Valores
 * form opens, validates and stores input, and how removing or dragging figures changes numbers and
 * markers.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Laying out the simulation.
/// </summary>
public class SimulacaoTeste : Cena {

	/// <summary>
	/// Counts the children of Simulacao/Container: two once a trajectory is inserted, one after its
	/// direction is picked.
	/// </summary>
	static int Setas () {
		return Acha("Simulacao/Container").transform.childCount;
	}

	/// <summary>
	/// Reads Button.enabled, not interactable.
	/// </summary>
	static bool Habilitado (string caminho) {
		return Acha(caminho).GetComponent<Button>().enabled;
	}

	[Fact]
	public void AsDicasAvancamComCadaPassoESomemNoInserirENoPlay () {
		Clica("Abertura/Iniciar");
		Assert.True(Existe("Dicas/Dica0"));
		Clica("Simulacao/Inserir");
		// Opening Inserir hides the hints and the Container at once.
		Assert.False(Existe("Dicas"));
		Assert.False(Existe("Simulacao/Container"));

		Clica("Inserir/Trajetoria");
		Assert.True(Existe("Dicas/Dica1"));
		Assert.False(Existe("Dicas/Dica0"));
		Assert.Equal(2, Setas());

		Clica("Trajetoria/Linha/Right");
		Assert.True(Existe("Dicas/Dica2"));
		Assert.Equal(1, Setas());

		InsereMovel();
		Assert.True(Existe("Dicas/Dica3"));
		Assert.Equal(new Vector3(125, 20), Acha("Simulacao/Container").transform.localPosition);

		DaValores("Movel1", "PosicaoFinal", so: "10", v: "5", t: "4");
		Clica("Simulacao/Play");
		Assert.False(Existe("Dicas"));
	}

	[Fact]
	public void ATrajetoriaEASuaDirecaoHabilitamOInserir () {
		Clica("Abertura/Iniciar");
		Clica("Simulacao/Inserir");
		// Before any trajectory exists, only Trajetoria can be inserted, and Inserir itself stays
		// disabled while its panel is open.
		Assert.True(Habilitado("Inserir/Trajetoria"));
		Assert.False(Habilitado("Inserir/Movel"));
		Assert.False(Habilitado("Simulacao/Inserir"));
		Clica("Inserir/Cancelar");
		Assert.False(Existe("Inserir"));
		Assert.True(Habilitado("Simulacao/Inserir"));

		Clica("Simulacao/Inserir");
		Clica("Inserir/Trajetoria");
		// The Inserir panel is checked as gone only after one more frame.
		Host.Frame();
		Assert.False(Existe("Inserir"));
		Assert.True(Existe("Trajetoria/Linha/Left"));

		Clica("Trajetoria/Linha/Left");
		// Picking Left stores esquerda in Core.orientacao, removes the other arrow and enables
		// Inserir again.
		Assert.Equal("esquerda", Core.orientacao);
		Assert.False(Existe("Trajetoria/Linha/Right"));
		Assert.True(Habilitado("Simulacao/Inserir"));
	}

	[Fact]
	public void OsMoveisEntramNaLinhaComAFiguraEscolhida () {
		MontaTrajetoria();
		Clica("Simulacao/Inserir");
		// Once a trajectory is placed, Trajetoria can no longer be inserted.
		Assert.False(Habilitado("Inserir/Trajetoria"));
		Clica("Inserir/Movel");
		Image figura = Acha("SelecaoMovel/Imagem").GetComponent<Image>();
		Assert.Equal("Dog", figura.sprite.name);
		// The figure list wraps around: Prev from Dog gives Turtle, and Next from there gives Dog,
		// then Girl.
		Clica("SelecaoMovel/Prev");
		Assert.Equal("Turtle", figura.sprite.name);
		Clica("SelecaoMovel/Next");
		Assert.Equal("Dog", figura.sprite.name);
		Clica("SelecaoMovel/Next");
		Assert.Equal("Girl", figura.sprite.name);
		Clica("SelecaoMovel/Insere");

		Assert.Equal(10f, Acha(M + "Movel1").GetComponent<Slider>().value);
		Assert.True(Existe(M + "Movel1/Girl"));
		Assert.False(Existe(M + "Movel1/Dog"));
		Assert.True(Existe("Simulacao/Play"));

		// Four Nexts from Dog reach Turtle, the figure Prev reached in one step. The second figure
		// starts at 20, where the first started at 10.
		InsereMovel(4);
		Assert.Equal(20f, Acha(M + "Movel2").GetComponent<Slider>().value);
		Assert.True(Existe(M + "Movel2/Turtle"));
	}

	[Fact]
	public void ADistanciaLigaEDesligaOsMarcadores () {
		MontaTrajetoria();
		InsereMovel();
		Assert.True(Existe(M + "Movel1/Distancia"));

		// Distancias switches every figure's marker off and on, and its On and Off images swap
		// between ligado and desligado.
		Clica("Distancias");
		Assert.False(Existe(M + "Movel1/Distancia"));
		Assert.Equal("desligado", Acha("Distancias/On").GetComponent<Image>().sprite.name);
		Assert.Equal("ligado", Acha("Distancias/Off").GetComponent<Image>().sprite.name);

		Clica("Distancias");
		Assert.True(Existe(M + "Movel1/Distancia"));
		Assert.Equal("ligado", Acha("Distancias/On").GetComponent<Image>().sprite.name);

		Clica("Simulacao/Inserir");
		// Inserir/Distancia also switches the markers off, and the Inserir panel is gone after 0.2
		// s.
		Clica("Inserir/Distancia");
		Assert.False(Existe(M + "Movel1/Distancia"));
		Host.Wait(0.2f);
		Assert.False(Existe("Inserir"));
	}

	[Fact]
	public void CgsPoeOsMarcadoresEmCentimetros () {
		MontaTrajetoria();
		// MKS is the selected unit before any change.
		Assert.Equal("selecionado", Acha("Unidades/MKS").GetComponent<Image>().sprite.name);
		Clica("Unidades/CGS");
		Assert.Equal("selecionado", Acha("Unidades/CGS").GetComponent<Image>().sprite.name);
		Assert.Equal("normal", Acha("Unidades/MKS").GetComponent<Image>().sprite.name);

		InsereMovel();
		DaValores("Movel1", "PosicaoFinal", so: "10", v: "5", t: "4");
		// In CGS the marker label shows 10cm for So 10.
		Assert.Equal("10cm", Texto(M + "Movel1/Distancia/Label2"));
	}

	[Fact]
	public void OsValoresDeUmMovelSeAbremComDoisCliquesESeGuardam () {
		MontaTrajetoria();
		InsereMovel();
		// One click alone does not open Valores. A second click within half a second does, with
		// PosicaoFinal preselected as the unknown.
		Clica(M + "Movel1");
		Assert.False(Existe("Valores"));
		Clica(M + "Movel1");
		Assert.Equal("selected", Acha("Valores/Selecionaveis/PosicaoFinal/Button").GetComponent<Image>().sprite.name);

		Clica("Valores/Selecionaveis/Velocidade/Button");
		Assert.Equal("selected", Acha("Valores/Selecionaveis/Velocidade/Button").GetComponent<Image>().sprite.name);
		Assert.Equal("normal", Acha("Valores/Selecionaveis/PosicaoFinal/Button").GetComponent<Image>().sprite.name);
		Clica("Valores/Confirmar");
		// After Confirmar the chosen unknown has no input field, and the others show their stored
		// values, 0 when unset.
		Assert.False(Existe("Valores/Valores/Velocidade"));
		Assert.Equal("0", Acha("Valores/Valores/PosicaoFinal/InputField").GetComponent<InputField>().text);

		Propriedades p = Acha(M + "Movel1").GetComponent<Movel>().propriedades;
		Host.Type(Acha("Valores/Valores/PosicaoInicial/InputField"), "10");
		// The text quatro is not a number, so Confirmar keeps the form open and stores no values,
		// leaving So at 0.
		Host.Type(Acha("Valores/Valores/TempoFinal/InputField"), "quatro");
		Clica("Valores/Confirmar");
		Assert.True(Existe("Valores"));
		Assert.Equal(0f, p.PosicaoInicial);

		Host.Type(Acha("Valores/Valores/PosicaoInicial/InputField"), "10");
		// An empty S no longer blocks Confirmar. The negative time is stored and then reported in
		// an alert once the form has closed.
		Host.Type(Acha("Valores/Valores/PosicaoFinal/InputField"), "");
		Host.Type(Acha("Valores/Valores/TempoFinal/InputField"), "-4");
		Clica("Valores/Confirmar");
		Assert.False(Existe("Valores"));
		Assert.Contains("tempo não podem ser negativos", Texto("Alerta/Mensagem"));
		Assert.Equal(-4f, p.TempoFinal);
		Assert.Equal(0f, p.PosicaoFinal);
		Assert.Equal("VELOCIDADE", p.selecionado.ToUpper());
		Assert.Equal("10m", Texto(M + "Movel1/Distancia/Label2"));

		// AbreValores opens the form again even though the alert has not been closed.
		AbreValores("Movel1");
		Assert.True(Existe("Valores"));
	}

	[Fact]
	public void RemoverPedeConfirmacaoELiberaONumero () {
		MontaTrajetoria();
		InsereMovel();
		InsereMovel();
		AbreValores("Movel1");
		Clica("Valores/Remover");
		// Cancelling the removal keeps Movel1 on the line.
		Clica("ConfirmaRemocao/Cancelar");
		Assert.True(Existe(M + "Movel1"));

		AbreValores("Movel1");
		Clica("Valores/Remover");
		Clica("ConfirmaRemocao/Confirmar");
		Assert.False(Existe(M + "Movel1"));

		// Removing Movel1 frees its number and its starting place: the next figure becomes Movel1
		// at 10, and the one after skips the taken Movel2 and becomes Movel3.
		InsereMovel();
		Assert.Equal(10f, Acha(M + "Movel1").GetComponent<Slider>().value);
		InsereMovel();
		Assert.True(Existe(M + "Movel3"));
	}

	[Fact]
	public void ArrastarUmMovelOuAOrigemReposicionaOsMarcadores () {
		MontaTrajetoria();
		InsereMovel();
		RectTransform marcador = Acha(M + "Movel1/Distancia").GetComponent<RectTransform>();
		float largura = marcador.sizeDelta.x, x = marcador.localPosition.x;

		// Dragging Movel1 to 40 changes the marker's width, and dragging the origin to 60 changes
		// its x; each is read one frame after the drag.
		Host.Drag(Acha(M + "Movel1"), 40);
		Host.Frame();
		Assert.NotEqual(largura, marcador.sizeDelta.x);

		Host.Drag(Acha("Trajetoria/Linha/Origem"), 60);
		Host.Frame();
		Assert.NotEqual(x, marcador.localPosition.x);
	}
}
