/*
 * Tests drive the opening scene through Cena's helpers, where each click is followed by one frame.
 * They check that a single root named Audio remains after moving to the simulation scene. They
 * also check which menu buttons each scene offers, that Home asks for confirmation only in the
 * simulation, and how the music volume and the interface sounds depend on the media switch.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The opening scene, the menu and the sound.
/// </summary>
public class AberturaTeste : Cena {

	/// <summary>
	/// The object is looked up again on each call, so a test reads whatever Audio object exists
	/// after a scene change; Acha fails the test if none is found.
	/// </summary>
	static AudioManager Audio () {
		return Acha("Audio").GetComponent<AudioManager>();
	}

	[Fact]
	public void AbreComAMusicaTocandoEODesligadoNoMenu () {
		Assert.Equal("abertura", SceneManager.GetActiveScene().name);
		Assert.Single(Host.Roots, r => r.name == "Audio");
		Assert.True(Audio().musicSource.isPlaying);
		Assert.Equal("musica", Audio().musicSource.clip.name);

		Clica("Menu");

		Assert.False(Existe("Opcoes/Media"));
		Assert.True(Existe("Opcoes/MediaOff"));
		Assert.True(Audio().musicSource.paused);
	}

	[Fact]
	public void IniciarAbreASimulacaoComADicaZero () {
		Clica("Abertura/Iniciar");

		Assert.Equal("simulacao", SceneManager.GetActiveScene().name);
		// Entering the simulation leaves the music at 0.3; confirming Home from there leaves it at
		// 0.5, as the test below checks.
		Assert.Equal(0.3f, Audio().musicSource.volume);
		Assert.Single(Host.Roots, r => r.name == "Audio");
		Assert.True(Existe("Dicas/Dica0"));
		Assert.Equal(1, Acha("Simulacao/Container").transform.childCount);
	}

	[Fact]
	public void InformacoesLevaAosCreditosETudoFecha () {
		Clica("Abertura/Informacoes");
		Clica("Informacoes/Creditos");

		Assert.False(Existe("Informacoes"));
		Clica("Creditos/Fechar");
		Assert.False(Existe("Creditos"));

		Clica("Menu");
		Clica("Opcoes/Informacoes");
		Assert.False(Existe("Opcoes"));
		Clica("Informacoes/Fechar");
		Assert.False(Existe("Informacoes"));
	}

	[Fact]
	public void MenuMostraSeusBotoesPorCenaEHomeConfirmaSoNaSimulacao () {
		Clica("Menu");
		Assert.True(Existe("Opcoes/Informacoes"));
		Assert.False(Existe("Opcoes/Reiniciar"));
		Clica("Opcoes/Home");
		Assert.False(Existe("Opcoes"));
		// On the opening scene Home just closes the options, with no confirmation dialog.
		Assert.False(Existe("Confirmacao"));

		Clica("Abertura/Iniciar");
		Clica("Menu");
		Assert.False(Existe("Opcoes/Informacoes"));
		Assert.True(Existe("Opcoes/Reiniciar"));
		Clica("Opcoes/Home");
		Clica("Confirmacao/Cancelar");
		Assert.Equal("simulacao", SceneManager.GetActiveScene().name);

		Clica("Menu");
		Clica("Opcoes/Home");
		Clica("Confirmacao/Confirmar");
		Assert.Equal("abertura", SceneManager.GetActiveScene().name);
		Assert.Equal(0.5f, Audio().musicSource.volume);
		Assert.True(Existe("Abertura/Iniciar"));
	}

	[Fact]
	public void OsSonsDaInterfaceSoTocamComAMusicaLigada () {
		AudioSource efeitos = Audio().effectsSource;
		Clica("Menu");
		Clica("Opcoes/Fechar");
		Assert.Null(efeitos.lastOneShot);

		Clica("Menu");
		// MediaOff turns the music on: the button swaps to Media and the music plays again, and
		// the interface sounds are then allowed.
		Clica("Opcoes/MediaOff");
		Assert.True(Existe("Opcoes/Media"));
		Assert.False(Existe("Opcoes/MediaOff"));
		Assert.True(Audio().musicSource.isPlaying);
		Clica("Opcoes/Fechar");
		Assert.Equal("close", efeitos.lastOneShot.name);

		// With the music on, each named sound ends up as the effects source's last one-shot clip.
		foreach (string nome in new string[] { "click", "error", "sucess", "button", "switcher", "close", "create", "keyboard" }) {
			Manager.PlaySound(nome);
			Assert.Equal(nome, efeitos.lastOneShot.name);
		}

		Clica("Menu");
		Clica("Opcoes/Media");
		Assert.True(Audio().musicSource.paused);
		// The field is cleared by hand so the next check can tell a new one-shot from the one the
		// loop left.
		efeitos.lastOneShot = null;
		Clica("Opcoes/Fechar");
		Assert.Null(efeitos.lastOneShot);
	}

	[Fact]
	public void OVolumeAndaDeUmCentesimoDentroDeZeroAUm () {
		AudioSource musica = Audio().musicSource;

		// The AudioSource setter clamps to 0..1, so Aumentar cannot pass 1. The 0.99 check uses
		// three decimals because a hundredth is not exact in float.
		Clica("Audio/Aumentar");
		Assert.Equal(1f, musica.volume);
		Clica("Audio/Diminuir");
		Assert.Equal(0.99f, musica.volume, 3);

		// The volume is set directly to test the bottom: Diminuir from 0 stays at 0, and Aumentar
		// then gives 0.01.
		musica.volume = 0f;
		Clica("Audio/Diminuir");
		Assert.Equal(0f, musica.volume);
		Clica("Audio/Aumentar");
		Assert.Equal(0.01f, musica.volume, 3);
	}
}
