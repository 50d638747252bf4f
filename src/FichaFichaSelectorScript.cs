/*
 * Builds the sheet picker for the active level, with one thumbnail per sheet, and filters the
 * thumbnails with category toggles. Start launches selectedOptionAsync, which creates and loads
 * the thumbnails one after another and collects them in listaFichasPintadas. Every frame, Update
 * restyles the toggle labels, turns the "all" toggle back on when nothing is selected, and shows
 * or hides each collected thumbnail by its type. tocadoOption keeps the "all" toggle and the six
 * category toggles from being on together.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class FichaFichaSelectorScript : MonoBehaviour {

    public GameObject prefabMini;
    public GameObject parentFicha;

    public Toggle todas;
    public Toggle letra;
    public Toggle visual;
    public Toggle auditivo;
    public Toggle grafo;
    public Toggle lectura;
    public Toggle escritura;

    public Text title;

	public Text filtroTxt;
	public Text todasTxt;
	public Text letraTxt;
	public Text discVisualTxt;
	public Text discAuditTxt;
	public Text grafoTxt;
	public Text lectoyTxt;
	public Text escTxt;

	/// <summary>
	/// One entry per level, read at level minus one; listaFichasCat is used instead when the
	/// language is "CAT".
	/// </summary>
	public List<FichaFichaSciptableObject> listaFichas;
	public List<FichaFichaSciptableObject> listaFichasCat;
    public List<GameObject> listaFichasPintadas;
    public Font desSelected;
    public Font fontSelected;
    /// <summary>
    /// Set while tocadoOption is changing toggle states, so that a nested call returns at once.
    /// </summary>
    bool optionTocado;

    // Use this for initialization
    void Start () {

        title.text = GameState.Instance.ActiveUserLevel.ToString();
        // The coroutine runs synchronously up to its first yield, so listaFichasPintadas is
        // already a new list before the first Update walks it. Thumbnails then join the list one
        // by one as each finishes loading.
        StartCoroutine(selectedOptionAsync());

		if (GameState.Instance.Languaje.Equals ("CAT")) {
			GameObject.Find ("PLACE").GetComponent<Text> ().text = "Fitxa a fitxa".ToUpper();
		
			filtroTxt.text = "FILTRES";
			todasTxt.text = "Totes les fitxes";
			letraTxt.text = "Presentació de lletra";
			discVisualTxt.text = "Discriminació visual";
			discAuditTxt.text = "Discriminació auditiva";
			grafoTxt.text = "Grafomotricitat";
			lectoyTxt.text = "Comprensió";
			escTxt.text = "Escriptura";
		}
	}
	

	//crear tantas fichas como tenga el user en level
	public IEnumerator selectedOptionAsync()
    {
        listaFichasPintadas = new List<GameObject>();
        GameObject prefabAux;

		if (GameState.Instance.Languaje.Equals ("CAT")) {
			
			// Level 1 reads element 0. Each thumbnail's updateData is awaited before the next
			// thumbnail is created, so thumbnails load in order and appear one at a time.
			foreach (Ficha ficha in listaFichasCat [GameState.Instance.ActiveUserLevel - 1].fichas) {
				prefabAux = Instantiate (prefabMini);
				// With worldPositionStays true, the child is rescaled to keep its world size.
				// localScale is then reset to one so the thumbnail takes the parent's scale.
				prefabAux.transform.SetParent (parentFicha.transform, true);
				prefabAux.transform.localScale = Vector3.one;
				prefabAux.GetComponent<PlaceholderMiniFichaFichaScript> ().fichaNum = ficha.index;
				prefabAux.GetComponent<PlaceholderMiniFichaFichaScript> ().myTypeFicha = ficha.myTypeFicha;
				// Gives the thumbnail access to listaFichasPintadas when it is clicked.
				prefabAux.GetComponent<PlaceholderMiniFichaFichaScript> ().parent = this;
				prefabAux.SetActive (true);
				yield return StartCoroutine (prefabAux.GetComponent<PlaceholderMiniFichaFichaScript> ().updateData ());

				listaFichasPintadas.Add (prefabAux);
			} 
		} else {
			
			foreach (Ficha ficha in listaFichas[GameState.Instance.ActiveUserLevel - 1].fichas) {
				prefabAux = Instantiate(prefabMini);
				prefabAux.transform.SetParent(parentFicha.transform, true);
				prefabAux.transform.localScale = Vector3.one;
				prefabAux.GetComponent<PlaceholderMiniFichaFichaScript> ().fichaNum = ficha.index;
				prefabAux.GetComponent<PlaceholderMiniFichaFichaScript> ().myTypeFicha = ficha.myTypeFicha;
				prefabAux.GetComponent<PlaceholderMiniFichaFichaScript> ().parent = this;
				prefabAux.SetActive (true);
				yield return StartCoroutine (prefabAux.GetComponent<PlaceholderMiniFichaFichaScript> ().updateData ());

				listaFichasPintadas.Add (prefabAux);
			} 
		}
    }

	// Update is called once per frame
	void Update () {
        
        // Set when any toggle, including "all", is on. If it stays false, the "all" toggle is
        // switched on below.
        bool algunoActivo = false;

        if (letra.isOn)
        {
            algunoActivo = true;
            letra.GetComponentInChildren<Text>().font = fontSelected;
        }
        else
        {
            letra.GetComponentInChildren<Text>().font = desSelected;
        }

        if (visual.isOn)
        {
            algunoActivo = true;
            visual.GetComponentInChildren<Text>().font = fontSelected;
        }
        else
        {
            visual.GetComponentInChildren<Text>().font = desSelected;
        }

        if (auditivo.isOn)
        {
            algunoActivo = true; 
            auditivo.GetComponentInChildren<Text>().font = fontSelected;
        }
        else
        {
            auditivo.GetComponentInChildren<Text>().font = desSelected;
        }

        if (grafo.isOn)
        {
            algunoActivo = true; 
            grafo.GetComponentInChildren<Text>().font = fontSelected;
        }
        else
        {
            grafo.GetComponentInChildren<Text>().font = desSelected;
        }

        if (lectura.isOn)
        {
            algunoActivo = true; 
            lectura.GetComponentInChildren<Text>().font = fontSelected;
        }
        else
        {
            lectura.GetComponentInChildren<Text>().font = desSelected;
        }

        if (escritura.isOn)
        {
            algunoActivo = true; 
            escritura.GetComponentInChildren<Text>().font = fontSelected;
        }
        else
        {
            escritura.GetComponentInChildren<Text>().font = desSelected;
        }

        if (todas.isOn)
        {
            algunoActivo = true; 
            todas.GetComponentInChildren<Text>().font = fontSelected;
        }
        else
        {
            todas.GetComponentInChildren<Text>().font = desSelected;
        }

        // With every toggle off, tocadoOption(1) turns "all" on, so an all-off state lasts at most
        // one frame; the fonts catch up on the next frame.
        if (algunoActivo == false)
        {
            tocadoOption(1);
        }

        // A thumbnail is shown when the toggle for its type is on, and "all" overrides this by
        // showing every thumbnail. A type that matches none of the six checks keeps its current
        // active state unless "all" is on.
        foreach( GameObject gm in listaFichasPintadas)
        {
            
            if (gm.GetComponent<PlaceholderMiniFichaFichaScript>().myTypeFicha.Equals(TypeFicha.presentacion))
            {
                if (letra.isOn)
                    gm.SetActive(true);
                else
                    gm.SetActive(false);
            }
            if (gm.GetComponent<PlaceholderMiniFichaFichaScript>().myTypeFicha.Equals(TypeFicha.discriminacion))
            {
                if (visual.isOn)
                    gm.SetActive(true);
                else
                    gm.SetActive(false);
            }
            if (gm.GetComponent<PlaceholderMiniFichaFichaScript>().myTypeFicha.Equals(TypeFicha.auditiva))
            {
                if (auditivo.isOn)
                    gm.SetActive(true);
                else
                    gm.SetActive(false);
            }
            if (gm.GetComponent<PlaceholderMiniFichaFichaScript>().myTypeFicha.Equals(TypeFicha.grafo))
            {
                if (grafo.isOn)
                    gm.SetActive(true);
                else
                    gm.SetActive(false);
            }
            if (gm.GetComponent<PlaceholderMiniFichaFichaScript>().myTypeFicha.Equals(TypeFicha.lectore))
            {
                if (lectura.isOn)
                    gm.SetActive(true);
                else
                    gm.SetActive(false);
            }
            if (gm.GetComponent<PlaceholderMiniFichaFichaScript>().myTypeFicha.Equals(TypeFicha.escritura))
            {
                if (escritura.isOn)
                    gm.SetActive(true);
                else
                    gm.SetActive(false);
            }
            if (todas.isOn)
            {
                gm.SetActive(true);
            }
        }
    }


    public void goBack()
    {
        // Returns to the main menu at once, with no transition.
        SceneManager.LoadScene("MainMenuScene");
    }

    /// <summary>
    /// Example: with "all" on, pressing a category (option other than 1) turns "all" off. Option 1
    /// turns "all" on and clears the six categories. When all six categories end up on, they are
    /// cleared and "all" is turned on instead.
    /// </summary>
    public void tocadoOption(int option)
    {
        // Setting Toggle.isOn raises the toggle's onValueChanged event. This flag makes any call
        // that arrives while one is running return at once, so the toggles are not reprocessed in
        // the middle of a change.
        if (optionTocado) return;
        optionTocado = true;
        if (letra.isOn && visual.isOn && auditivo.isOn && grafo.isOn && lectura.isOn && escritura.isOn)
        {
            letra.isOn = visual.isOn = auditivo.isOn = grafo.isOn = lectura.isOn = escritura.isOn = false;
            todas.isOn = true;
        }
        else if (option == 1)
        {
            todas.isOn = true;
        }
        else
        {
            if (todas.isOn)
            {
                todas.isOn = false;
            }
        }
        // Runs only for option 1 and clears every category so that "all" stands alone. If the
        // first branch ran, the categories are already clear.
        if ((todas.isOn && option == 1))
        {
            todas.isOn = true;
            letra.isOn = visual.isOn = auditivo.isOn = grafo.isOn = lectura.isOn = escritura.isOn = false;
        }
        optionTocado = false;
    }

}
