/*
 * Deals four card prefabs, one per second, from the deck's position into padreCartas at unit
 * scale. Each pass of sacarCartas instantiates the prefab selected by numCartas and calls
 * instanciarprefabCarta to start the next pass, so one call deals all four; numCartas then returns
 * to 1 for the next deal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class instanciarCarta : MonoBehaviour
{
    public GameObject cartaInst1;
    public GameObject cartaInst2;
    public GameObject cartaInst3;
    public GameObject cartaInst4;
    public GameObject baraja;
    public GameObject padreCartas;

    /// <summary>
    /// Which of the four prefabs the next pass instantiates, cycling 1 to 4.
    /// </summary>
    private int numCartas = 1;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void instanciarprefabCarta() {
        StartCoroutine(sacarCartas());
    }

    public IEnumerator sacarCartas() {
        yield return new WaitForSeconds(1);
        if (numCartas == 1)
        {
            GameObject carta = Instantiate(cartaInst1, baraja.transform.position, baraja.transform.rotation);
            carta.transform.SetParent(padreCartas.transform);
            // Set back to one because SetParent keeps the world scale under the new parent.
            carta.transform.localScale = Vector3.one;
            numCartas = 2;
            instanciarprefabCarta();
        }
        else if (numCartas == 2)
        {
            GameObject carta = Instantiate(cartaInst2, baraja.transform.position, baraja.transform.rotation);
            carta.transform.SetParent(padreCartas.transform);
            carta.transform.localScale = Vector3.one;
            numCartas = 3;
            instanciarprefabCarta();
        }
        else if (numCartas == 3)
        {
            GameObject carta = Instantiate(cartaInst3, baraja.transform.position, baraja.transform.rotation);
            carta.transform.SetParent(padreCartas.transform);
            carta.transform.localScale = Vector3.one;
            numCartas = 4;
            instanciarprefabCarta();
        }
        else if (numCartas == 4)
        {
            GameObject carta = Instantiate(cartaInst4, baraja.transform.position, baraja.transform.rotation);
            carta.transform.SetParent(padreCartas.transform);
            carta.transform.localScale = Vector3.one;
            numCartas = 1;
        }
    }

}
