/*
 * Runs a letter bingo with two modes, the full alphabet from letras or the vowels from vocales.
 * pintarBolas draws one ball per entry of the unshuffled copies, and iniciarJuego shuffles the
 * working lists and sets index back to 0. spawnLetra handles a press: it locks input for 2 s,
 * fires the ball animation and starts cambiarLetra. cambiarLetra shows the next letter, turns its
 * ball red and plays the clip with the same name. The mode buttons reset the board and the
 * shuffle, and an entry "NY" is shown as "Ñ".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class bingoController : MonoBehaviour
{
    /// <summary>
    /// iniciarJuego shuffles letras in place; letrasOriginales keeps the original order for the
    /// board.
    /// </summary>
    public List<string> letras;
    public List<string> letrasOriginales;
    public List<string> vocales;
    public List<string> vocalesOriginales;

    /// <summary>
    /// Looked up by name: the clip name must equal the uppercase letter, or "NY" for Ñ.
    /// </summary>
    public List<AudioClip> sonidos;


    public List<GameObject> bolasMostrar;

    public Sprite bolaRoja;

    public Text letraMay;
    public Text letraBongo;
    public Text letraMin;

    public GameObject bola;

    public GameObject prefab;
    public GameObject parentPrefab;
    public GameObject tarjetasImagenes;

    public Animator animBola;

    public Image botonVocales;
    public Image botonAbc;


    /// <summary>
    /// Next position to call in the shuffled list of the current mode.
    /// </summary>
    private int index;

    /// <summary>
    /// Stays 0 until the first call after a reset; it picks the appear or disappear trigger and
    /// cambiarLetra's shorter delay.
    /// </summary>
    private int boton;
    private bool abcCompleto = true;
    /// <summary>
    /// Input lock, false for 2 s after each accepted press.
    /// </summary>
    private bool pulsar = true;

    private int mode;

    public Text title;

    public Sprite vocalesActivado;
    public Sprite vocalesDesactivado;

    public Sprite ABCactivado;
    public Sprite ABCdesactivado;

    public CartelaInfoScript cartela;

    public AudioSource sonidoMostrar;

    // Start is called before the first frame update
    void Start()
    {
        GameState.Instance.IsBingo = true;


        bolasMostrar = new List<GameObject>();
        // The copies are made before iniciarJuego shuffles the lists, so the board keeps the
        // original order.
        letrasOriginales = new List<string>(letras);
        vocalesOriginales = new List<string>(vocales);

        if (GameState.Instance.IsFirstTime)
        {
            cartela.showCartelaCartela();
        }

        GameState.Instance.IsFirstTime = false;

        title.text = GameState.Instance.ActiveUserLevel.ToString();

        botonVocales.sprite = vocalesDesactivado;
        botonAbc.sprite = ABCactivado;

        pintarBolas();

        iniciarJuego();




    }//Start


    public void pintarBolas()
    {
        Debug.Log("pintarBolas ()");

        // Find returns one match per call, so this loop destroys old balls until none are left;
        // DestroyImmediate is needed because Destroy waits until the frame ends, and Find would
        // keep returning the same object.
        do
        {
            DestroyImmediate(GameObject.Find("Image(Clone)"));
        }
        while (GameObject.Find("Image(Clone)"));

        bolasMostrar = new List<GameObject>();

        if (abcCompleto)
        {
            for (int i = 0; i < letrasOriginales.Count; i++)
            {
                GameObject bolaTest = Instantiate(prefab);
                bolaTest.transform.SetParent(parentPrefab.transform);
                // SetParent keeps the world transform and so can change the scale; setting
                // localScale to one puts it back.
                bolaTest.transform.localScale = Vector3.one;
                bolaTest.GetComponentInChildren<Text>().text = letrasOriginales[i];

                // Shown as "Ñ" so the uppercase compare in cambiarLetra finds this ball.
                if (letrasOriginales[i].Equals("NY"))
                {
                    bolaTest.GetComponentInChildren<Text>().text = "Ñ";
                }

                bolaTest.SetActive(true);
                bolasMostrar.Add(bolaTest);
            }
        }
        else
        {
            for (int i = 0; i < vocalesOriginales.Count; i++)
            {
                GameObject bolaTest = Instantiate(prefab);
                bolaTest.transform.SetParent(parentPrefab.transform);
                bolaTest.transform.localScale = Vector3.one;
                bolaTest.GetComponentInChildren<Text>().text = vocalesOriginales[i];
                bolaTest.SetActive(true);
                bolasMostrar.Add(bolaTest);

            }
        }
    }//pintarbolas


    /// <summary>
    /// Shuffles both lists whatever the mode and clears letraMay and letraMin, but not letraBongo.
    /// </summary>
    private void iniciarJuego()
    {
        index = 0;

        for (int i = 0; i < letras.Count; i++)
        {
            string tmp = letras[i];
            int r = Random.Range(i, letras.Count);
            letras[i] = letras[r];
            letras[r] = tmp;

        }

        for (int i = 0; i < vocales.Count; i++)
        {
            string tmp = vocales[i];
            int r = Random.Range(i, vocales.Count);
            vocales[i] = vocales[r];
            vocales[r] = tmp;

        }


        letraMay.text = letraMin.text = "";

    }//fin metodo IniciarJuego

    /// <summary>
    /// Ignores presses while pulsar is false. cambiarLetra runs up to its first wait here, before
    /// boton is changed below, so the first call after a reset still sees boton 0.
    /// </summary>
    public void spawnLetra()
    {
        if (pulsar)
        {
            animBola.SetBool("cambiarBoton", false);
            bola.SetActive(true);
            pulsar = false;
            StartCoroutine(volveraPulsar());

            sonidoMostrar.Stop();

            StartCoroutine(cambiarLetra());

            if (abcCompleto)
            {
                if (index > letras.Count)
                {
                    Debug.Log("parar");
                    return;
                }
                else if (boton == 0)
                {
                    // The first press after a reset fires "aparecerLetra" and sets boton to 1;
                    // each later press fires "desaparecerLetra".
                    animBola.SetTrigger("aparecerLetra");
                    boton++;
                }
                else
                {
                    animBola.SetTrigger("desaparecerLetra");
                }
            }
            else
            {
                if (index > vocales.Count)
                {
                    Debug.Log("parar");
                    return;
                }
                else if (boton == 0)
                {
                    animBola.SetTrigger("aparecerLetra");
                    boton++;
                }
                else
                {
                    animBola.SetTrigger("desaparecerLetra");
                }
            }
        }

    }

    /// <summary>
    /// Switches to the full alphabet: swaps the button sprites, sets boton back to 0, clears the
    /// three texts, then redraws the board and reshuffles.
    /// </summary>
    public void botonABCcompleto()
    {
        abcCompleto = true;
        botonVocales.sprite = vocalesDesactivado;
        botonAbc.sprite = ABCactivado;
        boton = 0;
        animBola.SetBool("cambiarBoton", true);

        letraBongo.text = null;
        letraMay.text = null;
        letraMin.text = null;

        pintarBolas();

        iniciarJuego();
    }//Boton abc completo

    /// <summary>
    /// Switches to vowels with the same reset steps as botonABCcompleto.
    /// </summary>
    public void Vocales()
    {
        abcCompleto = false;
        botonVocales.sprite = vocalesActivado;
        botonAbc.sprite = ABCdesactivado;
        boton = 0;
        animBola.SetBool("cambiarBoton", true);

        letraBongo.text = null;
        letraMay.text = null;
        letraMin.text = null;

        pintarBolas();

        iniciarJuego();
    }


    public IEnumerator volveraPulsar()
    {
        yield return new WaitForSeconds(2.0f);
        Debug.Log("desbloque0");
        pulsar = true;
    }
    /// <summary>
    /// Waits 0.3 s on the first call after a reset and 1 s otherwise, then shows the next letter.
    /// </summary>
    public IEnumerator cambiarLetra()
    {
        if (boton == 0)
        {
            yield return new WaitForSeconds(.3f);

            sonidoMostrar.Play();
        }
            
        else
        {
            yield return new WaitForSeconds(1f);

            sonidoMostrar.Play();
        }
            

        if (abcCompleto)
        {
            // Once every letter has been called, it reshuffles, sets index to 0 and redraws the
            // board, which clears the red balls; then it calls the new first letter. With 27
            // letters, the press after the 27th starts a fresh round.
            if (index >= letras.Count)
            {
                iniciarJuego();

                pintarBolas();


                string letTmp = letras[index];



                if (letTmp.Equals("NY"))
                {
                    letTmp = "Ñ";
                }

                letraBongo.text = letTmp;
                letraMay.text = letTmp.ToUpper();
                letraMin.text = letTmp.ToLower();

                foreach (GameObject g in bolasMostrar)
                {
                    // A ball turns red only if its label equals the uppercased letter.
                    if (g.GetComponentInChildren<Text>().text.Equals(letTmp.ToUpper()))
                    {
                        g.GetComponent<Image>().sprite = bolaRoja;
                    }
                }
                index++;
            }
            else
            {
                string letTmp = letras[index];

                if (letTmp.Equals("NY"))
                {
                    letTmp = "Ñ";
                }

                letraBongo.text = letTmp;

                foreach (GameObject g in bolasMostrar)
                {
                    if (g.GetComponentInChildren<Text>().text.Equals(letTmp.ToUpper()))
                    {
                        g.GetComponent<Image>().sprite = bolaRoja;
                    }
                }

                letraMay.text = letTmp.ToUpper();
                letraMin.text = letTmp.ToLower();

                index++;
            }
        }//Abc completo
        else
        {
            if (index >= vocales.Count)
            {
                iniciarJuego();

                pintarBolas();


                string letTmp = vocales[index];

                if (letTmp.Equals("NY"))
                {
                    letTmp = "Ñ";
                }

                letraBongo.text = letTmp;
                letraMay.text = letTmp.ToUpper();
                letraMin.text = letTmp.ToLower();

                foreach (GameObject g in bolasMostrar)
                {
                    if (g.GetComponentInChildren<Text>().text.Equals(letTmp.ToUpper()))
                    {
                        g.GetComponent<Image>().sprite = bolaRoja;
                    }
                }
                index++;
            }
            else
            {
                string letTmp = vocales[index];

                if (letTmp.Equals("NY"))
                {
                    letTmp = "Ñ";
                }

                letraBongo.text = letTmp;

                foreach (GameObject g in bolasMostrar)
                {
                    if (g.GetComponentInChildren<Text>().text.Equals(letTmp.ToUpper()))
                    {
                        g.GetComponent<Image>().sprite = bolaRoja;
                    }
                }

                letraMay.text = letTmp.ToUpper();
                letraMin.text = letTmp.ToLower();
                index++;
            }
        }//Vocales
        // Picks the clip by the uppercase text, mapped back from "Ñ" to "NY"; it plays on this
        // object's own AudioSource, apart from sonidoMostrar, and if several clips share the name
        // the last one stays playing.
        string nombreClip = letraMay.text;
        if (nombreClip.Equals("Ñ"))
        {
            nombreClip = "NY";
        }
        foreach (AudioClip ac in sonidos)
        {
            if (ac.name.Equals(nombreClip))
            {
                GetComponent<AudioSource>().clip = ac;
                GetComponent<AudioSource>().Play();
            }
        }

    }//Cambiar letra


    public void goBack()
    {

        SceneManager.LoadScene("SelectorJuegosScene");
    }

    public void goImagenes()
    {
        // Sets BackGame before loading the image cards scene.
        GameState.Instance.BackGame = true;
        SceneManager.LoadScene("TarjetasImagenesScene");
    }


}
