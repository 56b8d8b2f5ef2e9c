/*
 * Closes its own modal and asks the shared manager to create the Creditos prefab.
 */
using UnityEngine;

public class Informacoes : MonoBehaviour
{

    // Use this for initialization
	void Start ()
    {
		
	}

    public void CreditosHandler()
    {

        transform.GetComponent<ModalManager>().Close();

        Core.manager.GetComponent<Manager>().CreatePrefab("Creditos");
    }
}
