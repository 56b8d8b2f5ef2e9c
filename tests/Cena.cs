using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Core's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as the program does: no objects, Core's static fields as at start, then the
/// opening scene loaded by the host.
/// </summary>
public abstract class Cena {

	protected Cena () {
		Host.Reset();
		typeof(Core).TypeInitializer.Invoke(null, null);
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
}
