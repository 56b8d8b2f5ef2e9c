/*
 * Counts Core.tempo down each frame while Core.timeIsRunning is set, counts Core.tempoUP up, and
 * shows the time as minutes:seconds. At zero it stops the clock and calls StopAnimation on the
 * simulation. Init starts the countdown from Core.greaterTime.
 */
using UnityEngine;
using UnityEngine.UI;

public class Relogio : MonoBehaviour
{
    public Text label;
    public Text unidades; //unidade de tempo

    float tempoInicial;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Core.timeIsRunning)
        {
            Core.tempo -= Time.deltaTime;
            Core.tempoUP += Time.deltaTime;
            SetText(Core.tempo);

            if (Core.tempo <= 0)
            {
                // Clearing the flag first means DisparaResultado runs once until timeIsRunning is
                // set again.
                Core.timeIsRunning = false;
                DisparaResultado();
            }
        }
    }

    void DisparaResultado()
    {
        Core.simulacao.GetComponent<Simulacao>().StopAnimation();
    }

    public void Active(bool b = true)
    {
        this.gameObject.SetActive(b);
    }

    public void Init()
    {
        tempoInicial = Core.greaterTime;
        Core.tempo = tempoInicial;
        print(Core.tempo);
        Core.timeIsRunning = true;
    }

    void SetText(float value)
    {
        // Example: 125.7 becomes 125, shown as "2:05".
        label.text = string.Format("{0}:{1:00}", (int)value / 60, (int)value % 60);
        unidades.text = Core.GetTUnit();
    }
}
