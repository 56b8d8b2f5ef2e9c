/*
 * Writes a name and a value string into the two Text fields of one result row.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultadoItem : MonoBehaviour {

    public Text nome;
    public Text propriedade;

    private void Start() {}

    public void UpdateValues(string n, string p) {
        nome.text = n;
        propriedade.text = p;
    }

}
