/*
 * Keeps two child toggles, on and off, in step with Core.showDistancias. Start and
 * UpdateDistancias reset every child except the one named Text, then switch on the child that
 * matches the state. UpdateDistancias also flips the flag, plays a sound and tells the simulation
 * to show or hide distances.
 */
using UnityEngine;
using UnityEngine.UI;

public class Distancias : MonoBehaviour
{

    public Transform on;
    public Transform off;


    // Use this for initialization
    void Start()
    {

        DisableAll();

        if (Core.showDistancias)
        {
            on.GetComponent<DistanciasManager>().Liga();
        }
        else
        {
            off.GetComponent<DistanciasManager>().Liga();
        }



    }

    public void UpdateDistancias()
    {

        DisableAll();

        // The test reads the state before it is flipped below, so the child switched on here
        // matches the new state.
        if (Core.showDistancias)
        {
            off.GetComponent<DistanciasManager>().Liga();
        }
        else
        {
            on.GetComponent<DistanciasManager>().Liga();
        }

        Manager.PlaySound("switcher");

        Core.showDistancias = !Core.showDistancias;

        Core.simulacao.GetComponent<Simulacao>().HabilitaDistancias(Core.showDistancias);
    }

    public void DisableAll()
    {
        for (int i = 0; i < this.transform.childCount; i++)
        {
            Transform child = this.transform.GetChild(i);

            if (child.name != "Text")
            {

                child.GetComponent<DistanciasManager>().Reset();

            }
        }
    }

    public bool GetStatus()
    {
        return on.GetComponent<DistanciasManager>().status;
    }
}
