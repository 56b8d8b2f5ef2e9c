using UnityEngine;

/// <summary>
/// Detects a double click: two calls within half a second of Time.time.
/// </summary>
public class ClickManager {

	private float ultimoClique = float.NegativeInfinity;

	public bool DoubleClick () {
		bool duplo = Time.time - ultimoClique <= 0.5f;
		ultimoClique = Time.time;
		return duplo;
	}
}
