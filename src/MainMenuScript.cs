/*
 * Runs the main menu for the active level and user. Start localizes the labels for "CAT", resets
 * two GameState flags, picks the level image and title, and shows or hides menu entries per level
 * and for students. It then schedules recurring meteor spawns and plays the ship's entry
 * animation. Each go* handler sets the ship's "SeleccionarPlaneta" parameter and starts a matching
 * ir* coroutine, which loads the target scene after 1.3 seconds so the animation runs first. The
 * dog and the cat each have a pair of methods that call each other to fire random animation
 * triggers at random intervals.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using System.Collections;
using System.Collections.Generic;

// Script del menú principal.
public class MainMenuScript : MonoBehaviour
{
    // list, image that we display.
    public List<Sprite> nivelesImages;
    /// <summary>
    /// Shows the nivelesImages entry for the active level, read at level minus one.
    /// </summary>
    public Image imgMostrar;
    public GameObject planetasAlumno;

    //Imegnes que representan el fondo de cada nivel.
    public GameObject coincidenciaFono;
    /// <summary>
    /// Prefab that spawnMeteorito clones.
    /// </summary>
    public GameObject asteroide;

    //Planeta perro
    public GameObject perro;
    public GameObject gato;
    public GameObject nave;
    public GameObject objLibroMovil;

    public GameObject trazoDeLetrasObj;

    /// <summary>
    /// Level 1 hides this entry and shows lectonautasInteractivo; every other level does the
    /// reverse. irLectonautas makes the same level 1 split when choosing the scene.
    /// </summary>
    public GameObject lectoNautas;
    public GameObject lectonautasInteractivo;

    public GameObject ecrituraCreativa;


    public Animator animPerro;
    public Animator animGato;
    /// <summary>
    /// Overwritten in Start with the Animator found on nave, whatever the inspector holds.
    /// </summary>
    public Animator animNave;

    public Text titulo;

    Vector3 posIni;

    public GameObject targetasImagenes;
    public GameObject diccionarioClase;
    public GameObject fotocopiables;
    public GameObject generadorTextos;

    public Text nivel1Txt;
    public Text nivelLetersTxt;
    public Text fichasTxt;
    public Text JuegosTxt;
    public Text tarImgTxt;
    public Text lectoTxt;
    public Text diccTxt;
    public Text gestosTxt;
    public Text concienTxt;
    public Text trazosTxt;
    public Text fotoTxt;
    public Text generadorTxt;   

    // Use this for initialization
    void Start()
    {

        if (GameState.Instance.Languaje.Equals("CAT"))
        {
            nivel1Txt.text = "NIVELL";
            fichasTxt.text = "Fitxa a fitxa";
            JuegosTxt.text = "Jocs";
            tarImgTxt.text = "Targetes d’imatges";
            lectoTxt.text = "Lectonautes";
            diccTxt.text = "Diccionari de classe";
            gestosTxt.text = "Gestos animats";
            concienTxt.text = "Consciència fonològica";
            trazosTxt.text = "Traços de lletres"; 
            fotoTxt.text = "Fotocopiables";
            generadorTxt.text = "Generador de textos";

        }


        // Both flags are reset each time the menu scene starts.
        GameState.Instance.BackGame = false;

        GameState.Instance.IsFirstTime = true;

        // Level 1 reads element 0, so nivelesImages needs one entry per reachable level.
        imgMostrar.sprite = nivelesImages[GameState.Instance.ActiveUserLevel - 1];

        // Only levels 1 to 6 have a case; any other level leaves the objects at their scene
        // defaults and the title unchanged. coincidenciaFono is shown on levels 1 to 3 and
        // objLibroMovil on levels 4 and 5. Only level 6 hides trazoDeLetrasObj and shows
        // ecrituraCreativa.
        switch (GameState.Instance.ActiveUserLevel)
        {
            case 1:
                coincidenciaFono.SetActive(true);
                lectonautasInteractivo.SetActive(true);
                lectoNautas.SetActive(false);
                objLibroMovil.SetActive(false);

                if (GameState.Instance.Languaje.Equals("CAT"))
                {
                    titulo.text = "A, E, I, O, U";
                }
                else
                {
                    titulo.text = "A, E, I, O, U, Y \n(sonido vocálico)";
                }



                break;
            case 2:
                lectonautasInteractivo.SetActive(false);
                lectoNautas.SetActive(true);
                coincidenciaFono.SetActive(true);
                objLibroMovil.SetActive(false);
                if (GameState.Instance.Languaje.Equals("CAT"))
                {
                    titulo.text = "P, M, L, LL, S/SS";
                }
                else
                {
                    titulo.text = "P, M, L, S";
                }

                break;
            case 3:
                lectonautasInteractivo.SetActive(false);
                lectoNautas.SetActive(true);
                coincidenciaFono.SetActive(true);
                objLibroMovil.SetActive(false);
                if (GameState.Instance.Languaje.Equals("CAT"))
                {
                    titulo.text = "t, d, n, f, r/rr \n (so fort i fluix), h";
                }
                else
                {
                    titulo.text = "t, d, n, f, r/rr, h";
                }
                break;
            case 4:
                lectonautasInteractivo.SetActive(false);
                lectoNautas.SetActive(true);
                coincidenciaFono.SetActive(false);
                objLibroMovil.SetActive(true);
                if (GameState.Instance.Languaje.Equals("CAT"))
                {
                    titulo.text = "c, qu, k, g, gu, b, v,\n j/g, z/-s-";
                }
                else
                {
                    titulo.text = "c, qu, g, gu, r (suave),\nb, v, z, ce - ci";
                }
                break;
            case 5:
                lectonautasInteractivo.SetActive(false);
                lectoNautas.SetActive(true);
                coincidenciaFono.SetActive(false);
                objLibroMovil.SetActive(true);
                if (GameState.Instance.Languaje.Equals("CAT"))
                {
                    titulo.text = "c/ç, l·l, ny, x/ix, x (ics),\n tx/ig, tj/tg, w";
                }
                else
                {
                    titulo.text = "j, ge - gi, ll, ñ, y, ch, \nx, k, w, güe - güi";
                }
                break;
            case 6:
                lectonautasInteractivo.SetActive(false);
                lectoNautas.SetActive(true);
                coincidenciaFono.SetActive(false);
                objLibroMovil.SetActive(false);
                trazoDeLetrasObj.SetActive(false);
                ecrituraCreativa.SetActive(true);
                if (GameState.Instance.Languaje.Equals("CAT"))
                {
                    titulo.text = "Grups \n consonàntics";
                }
                else
                {
                    titulo.text = "Grupos \n consonánticos";
                }
                break;
        }

        // Students lose the four teacher entries and get planetasAlumno instead.
        if (GameState.Instance.IsAlumno)
        {
            targetasImagenes.SetActive(false);
            diccionarioClase.SetActive(false);
            fotocopiables.SetActive(false);
            generadorTextos.SetActive(false);
            planetasAlumno.SetActive(true);

        }

        // Integer Random.Range excludes its upper bound, so the repeat interval is a whole 5 to 9
        // seconds. It is drawn once here and kept for every later spawn; the first spawn comes
        // after 1 second.
        InvokeRepeating("spawnMeteorito", 1f, Random.Range(5, 10));

        // Assigned before entrarNave starts, because that coroutine uses it after its half-second
        // wait.
        animNave = nave.GetComponent<Animator>();
        StartCoroutine(entrarNave());
    }

    public void spawnMeteorito()
    {
        // x is a whole number from -20 to 4 because the integer range excludes 5. y is fixed at
        // -5, and the rotation is copied from this object.
        GameObject meteorito = Instantiate(
            asteroide,
            new Vector2(Random.Range(-20, 5), -5),
            transform.rotation);

        // The "meteoritos" parent is looked up by name on every spawn. World position is kept,
        // then scale is reset to one.
        meteorito.transform.SetParent(GameObject.Find("meteoritos").transform, true);
        meteorito.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Waits a whole 1 to 4 seconds, then calls ElegirAnimacionPerro, which restarts this
    /// coroutine. Once started, the pair loops for as long as this object lives.
    /// </summary>
    public IEnumerator ejecutarAnimacionPerro()
    {
        yield return new WaitForSeconds(Random.Range(1, 5));

        ElegirAnimacionPerro();
    }

    public void ElegirAnimacionPerro()
    {
        // Integer Range(2, 4) yields 2 or 3, so each round fires either moverOjos or cerrarOjos.
        int randomAnim = Random.Range(2, 4);

        if (randomAnim == 1)
        {
            animPerro.SetTrigger("saltar");
        }
        else if (randomAnim == 2)
        {
            animPerro.SetTrigger("moverOjos");
        }
        else if (randomAnim == 3)
        {
            animPerro.SetTrigger("cerrarOjos");
        }

        // The coroutine is started by name, so StopCoroutine("ejecutarAnimacionPerro") can end the
        // loop.
        StartCoroutine("ejecutarAnimacionPerro");

    }

    /// <summary>
    /// Same self-restarting loop as the dog's pair, driving animGato instead.
    /// </summary>
    public IEnumerator ejecutarAnimacionGato()
    {
        yield return new WaitForSeconds(Random.Range(1, 5));

        ElegirAnimacionGato();
    }

    public void ElegirAnimacionGato()
    {
        int randomAnim = Random.Range(2, 4);

        if (randomAnim == 1)
        {
            animGato.SetTrigger("saltar");
        }
        else if (randomAnim == 2)
        {
            animGato.SetTrigger("moverOjos");
        }
        else if (randomAnim == 3)
        {
            animGato.SetTrigger("cerrarOjos");
        }

        StartCoroutine("ejecutarAnimacionGato");

    }

    public IEnumerator entrarNave()
    {
        yield return new WaitForSeconds(0.5f);
        animNave.SetBool("entrar", true);

    }

    public IEnumerator irFichas()
    {
        yield return new WaitForSeconds(1.3f);
        SceneManager.LoadScene("FichaFichaSelectorScene");

    }

    /// <summary>
    /// The animation parameter and the delayed load both start in the same frame. The other go*
    /// handlers do these two steps in either order with the same effect.
    /// </summary>
    public void goFichas()
    {
        animNave.SetBool("SeleccionarPlaneta", true);
        StartCoroutine(irFichas());
    }

    public IEnumerator irFotocopiables()
    {
        yield return new WaitForSeconds(1.3f);
        SceneManager.LoadScene("FotocopiablesScene");

    }

    public void goFotocopiables()
    {
        StartCoroutine(irFotocopiables());
        animNave.SetBool("SeleccionarPlaneta", true);

    }

    public IEnumerator irCrearTexto()
    {
        yield return new WaitForSeconds(1.3f);
        SceneManager.LoadScene("CreateTextScene");

    }

    public void goCrearTexto()
    {
        StartCoroutine(irCrearTexto());
        animNave.SetBool("SeleccionarPlaneta", true);
    }

    public IEnumerator irGestosAnimados()
    {
        yield return new WaitForSeconds(1.3f);
        SceneManager.LoadScene("GestosAnimadosScene");

    }

    public void goGestosAnimados()
    {
        animNave.SetBool("SeleccionarPlaneta", true);

        StartCoroutine(irGestosAnimados());
    }

    public IEnumerator irJuegos()
    {
        yield return new WaitForSeconds(1.3f);
        SceneManager.LoadScene("SelectorJuegosScene");
    }

    public void goJuegos()
    {
        StartCoroutine(irJuegos());

        animNave.SetBool("SeleccionarPlaneta", true);
    }

    public IEnumerator irTrazos()
    {
        yield return new WaitForSeconds(1.3f);
        SceneManager.LoadScene("SelectorTrazoScene");

    }

    public void goTrazos()
    {
        animNave.SetBool("SeleccionarPlaneta", true);

        StartCoroutine(irTrazos());
    }

    public IEnumerator irFonologica()
    {
        yield return new WaitForSeconds(1.3f);


        SceneManager.LoadScene("CoincidenciaFonologicaScene");


    }

    public void goFonologica()
    {
        animNave.SetBool("SeleccionarPlaneta", true);
        StartCoroutine(irFonologica());
    }

    public IEnumerator irLectonautas()
    {
        yield return new WaitForSeconds(1.3f);

        // Level 1 goes to the interactive scene, matching the lectonautasInteractivo entry that
        // Start shows on that level.
        if (GameState.Instance.ActiveUserLevel != 1)
        {
            SceneManager.LoadScene("LectonautasScene");
        }

        else
        {
            SceneManager.LoadScene("LectonautasInteractivasScene");
        }


    }

    public void goLectonautas()
    {
        animNave.SetBool("SeleccionarPlaneta", true);
        StartCoroutine(irLectonautas());
    }

    /// <summary>
    /// Loads at once, without the ship animation or the delay that the go* handlers use.
    /// </summary>
    public void goBack()
    {
        SceneManager.LoadScene("AgeSelectorScene");
    }

    public IEnumerator irLibroMobil()
    {
        yield return new WaitForSeconds(1.3f);
        SceneManager.LoadScene("LibroMovilScene");
    }

    public void goLibroMobil()
    {
        StartCoroutine(irLibroMobil());
        animNave.SetBool("SeleccionarPlaneta", true);
    }

    public IEnumerator irDiccionarioClase()
    {
        yield return new WaitForSeconds(1.3f);
        SceneManager.LoadScene("DiccionarioClaseScene");
    }

    public void goDiccionarioClase()
    {
        StartCoroutine(irDiccionarioClase());
        animNave.SetBool("SeleccionarPlaneta", true);
    }

    public IEnumerator irTargetasImagenes()
    {
        yield return new WaitForSeconds(1.3f);
        SceneManager.LoadScene("TarjetasImagenesScene");
    }

    public void goTargetasImagenes()
    {
        StartCoroutine(irTargetasImagenes());
        animNave.SetBool("SeleccionarPlaneta", true);
    }

    public IEnumerator irEscrituraCreativa()
    {
        yield return new WaitForSeconds(1.3f);
        SceneManager.LoadScene("EscrituraCreativaScene");
    }

    public void goEscrituraCreativa()
    {
        StartCoroutine(irEscrituraCreativa());
        animNave.SetBool("SeleccionarPlaneta", true);
    }
}
