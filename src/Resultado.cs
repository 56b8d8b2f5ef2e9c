/// <summary>
/// Result panel. Init shows one ResultadoItem per movel under Simulacao.M, up to three, each with
/// the movel's name and a formatted line for its unknown quantity, and turns on the general section
/// when there is more than one movel. Reset hides everything again.
/// </summary>
public class Resultado : UnityEngine.MonoBehaviour {

    public UnityEngine.Transform[] items;
    public UnityEngine.Transform container;
    public UnityEngine.Transform general;

    private void Start() {}

    public void Init() {
        gameObject.SetActive (true);

        int i = 0;
        foreach (UnityEngine.Transform movel in Core.simulacao.GetComponent<Simulacao> ().M) {
            // Only the first three moveis get a row, because items is indexed by i; later moveis
            // are skipped and i stops growing.
            if (i < 3) {
                items [i].gameObject.SetActive (true);

                string valor = GetPropriedade (movel);
                items [i++].GetComponent<ResultadoItem> ().UpdateValues (movel.name, valor);
            }
        }

        if (UnityEngine.GameObject.Find ("Simulacao").GetComponent<Simulacao> ().M.childCount > 1) {
            general.gameObject.SetActive (true);
        }
    }

    /// <summary>
    /// Returns an empty string when indefinida matches none of the constants.
    /// </summary>
    private string GetPropriedade(UnityEngine.Transform movel) {
        string propriedade = string.Empty;

        Movel m = movel.GetComponent<Movel> ();

        if (m.indefinida == Propriedades.POSICAOINICIAL) {
            propriedade = "So = " + m.resultado + Core.GetDUnit();
        } else
        if (m.indefinida == Propriedades.POSICAOFINAL) {
            propriedade = "S = " + m.resultado + Core.GetDUnit();
        } else
        if (m.indefinida == Propriedades.TEMPOINICIAL) {
            // Times are rounded to two decimals: 3.14159 becomes Round(314.159) / 100 = 3.14.
            // Positions are printed unrounded.
            propriedade = "to = " + UnityEngine.Mathf.Round (m.resultado * 100) / 100 + Core.GetTUnit();
        } else
        if (m.indefinida == Propriedades.TEMPOFINAL) {
            propriedade = "t = " + UnityEngine.Mathf.Round (m.resultado * 100) / 100 + Core.GetTUnit();
        } else
        if (m.indefinida == Propriedades.VELOCIDADE) {
            // Velocity reads propriedades.Velocidade, not resultado, and its unit is the distance
            // unit, "/", then the time unit.
            propriedade = "v = " + m.propriedades.Velocidade + Core.GetDUnit() + "/" + Core.GetTUnit();
        }

        return propriedade;
    }

    public void Reset () {
        foreach (UnityEngine.Transform item in items) {
            item.gameObject.SetActive (false);
        }	

        general.gameObject.SetActive (false);

        gameObject.SetActive (false);
    }

}
