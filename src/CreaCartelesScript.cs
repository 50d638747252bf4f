/*
 * Runs the poster-making screen: a scrolling catalogue of picture entries, a painting surface, a
 * background colour menu and a screenshot export. Start sets Catalan labels when that language is
 * active, opens the info card and fills the catalogue with letters and numbers. selectedOption
 * later rebuilds the catalogue from the ticked toggles. The painting object and its collider are
 * turned off while a menu or the info card covers them. print saves a screen region as foto.png
 * and opens it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CreaCartelesScript : MonoBehaviour
{
    public Text title;

    public Text infoTxt;
    public Text letrasNumerosTxt;
    public Text elementosTxt;
    public Text etiqTxt;
    public Text colorFondoTxt;
    public Text imprimirTxt;

    public GameObject menuColoresFondo; 
    public GameObject pintura;
    public GameObject contentScrollParent;
    public GameObject prefabScroll;
    public GameObject listaStikers;
    public GameObject info;
	public GameObject imprimirBtn;

	public Image fondoColor;
    public Image indicadorFOndoCOlor;
    public Image btnImprimir;
    public Scrollbar scroll;

    public Toggle letrasToggle;
    public Toggle itemsToggle;
    public Toggle otrosToggle;

	public Image fondoGris;

	List<GameObject> arrastrables;

	public CartelaInfoScript cartela;

	void Start()
    {
        if(GameState.Instance.Languaje.Equals("CAT"))
        {
			GameObject.Find("PLACE").GetComponent<Text>().text = "CARTELLS".ToUpper();
			infoTxt.text = "COMBINA LLETRES, NOMBRES, DIBUIXOS I COLORS PER FER UN CARTELL.".ToUpper();
			letrasNumerosTxt.text = "LLETRES\nI NOMBRES";
            elementosTxt.text = "ELEMENTS";
            etiqTxt.text = "ETIQUETES";
            colorFondoTxt.text = "COLOR\nDE FONS";
            imprimirTxt.text = "IMPRIMIR";
        }   
		cartela.showCartelaCartela();

		showInfo(); 

        // The list has to exist before the fill coroutine runs, since that coroutine adds each
        // entry to it.
        arrastrables = new List<GameObject>(); 
        title.text = GameState.Instance.ActiveUserLevel.ToString();
        
		StartCoroutine(createLetrasNumeros());
    }

	void Update()
	{

	}

    public void ShowMenuColorFndo ()
    {
        // Toggles between the colour menu and the painting: the painting and its collider are
        // active only while the menu is hidden.
        if(menuColoresFondo.activeSelf)
        {
            menuColoresFondo.SetActive(false);
            pintura.SetActive(true);
            pintura.GetComponent<BoxCollider2D>().enabled = true;
        }
        else
        {
            menuColoresFondo.SetActive(true);
            pintura.GetComponent<BoxCollider2D>().enabled = false;
            pintura.SetActive(false);
        }        
    }

    public void showInfo()
    {
        Debug.Log("showInfo");
        pintura.GetComponent<BoxCollider2D>().enabled = false;
        pintura.SetActive(false);
    }

    public void closeInfo2()
    {
        Debug.Log("closeInfo");
        StartCoroutine(closeInfoRoutine());
    }
    /// <summary>
    /// Waits 0.25 s, the same time CartelaInfoScript's close tween takes, before giving touches
    /// back to the painting.
    /// </summary>
    IEnumerator closeInfoRoutine()
    {
        Debug.Log("closeInfoRoutine");
		yield return new WaitForSeconds(0.25f);
        pintura.SetActive(true);
		pintura.GetComponent<BoxCollider2D>().enabled = true;

	}

    public void goUp()
    {
        // Each press moves the scrollbar by 0.15, and a press at that end of its range does
        // nothing.
        if(scroll.value<1)
        {
            scroll.value = scroll.value + 0.15f;
        }
    }

    public void goDown()
    {
        if(scroll.value>0)
        {
            scroll.value = scroll.value - 0.15f;
        }
    }

    public void selectedOption()
    {
        foreach (GameObject g in arrastrables)
        {
            // Old entries go immediately rather than at the end of the frame, and the list is then
            // replaced by an empty one.
            DestroyImmediate(g);
        }
        arrastrables = new List<GameObject> ();

        // Each ticked toggle appends its own set of entries, so when several are ticked the
        // catalogue holds all of them.
        if(letrasToggle.isOn)
        {
            StartCoroutine(createLetrasNumeros());
        }
        if(itemsToggle.isOn)
        {
            StartCoroutine(createItemsCarteles());
        }
        if(otrosToggle.isOn)
        {
            StartCoroutine(createItemsEtiquetas());
        }
    }

    IEnumerator createLetrasNumeros()
    {
        yield return 0;

        // This fills the catalogue with 1.png to 38.png. fileName starts with a slash because
        // ArrastrableScript appends it directly to ResourcesPath.
        for (int i = 1; i <= 38; i++)
        {
            GameObject go = Instantiate(prefabScroll);
            go.transform.SetParent(contentScrollParent.transform, true);
            go.transform.localScale = Vector3.one;
            go.GetComponent<ArrastrableScript>().fileName = "/LETRASNUMEROS/" +i+ ".png";
            go.SetActive(true);

            arrastrables.Add(go);
        }
    }

    IEnumerator createItemsCarteles()
    {
        yield return 0;

        // Adds 28 entries, item_num_1.png to item_num_28.png.
        for (int i = 1; i<29 ;i++)
        {
            GameObject go = Instantiate(prefabScroll);
            go.transform.SetParent(contentScrollParent.transform, true);
            go.transform.localScale = Vector3.one;
            go.GetComponent<ArrastrableScript>().fileName = "/ITEMS_CARETELES/item_num_" + i + ".png";
            go.SetActive(true);

            arrastrables.Add(go);
        }
    }

    IEnumerator createItemsEtiquetas()
    {
        yield return 0;

        // Adds 30 entries, item_etiq_1.png to item_etiq_30.png.
        for (int i = 1; i < 31; i++)
        {
            GameObject go = Instantiate(prefabScroll);
            go.transform.SetParent(contentScrollParent.transform, true);
            go.transform.localScale = Vector3.one;
            go.GetComponent<ArrastrableScript>().fileName = "/Carteles_etiquetas/item_etiq_" + i+ ".png";
            go.SetActive(true);

            arrastrables.Add(go);
        }
    }

    public void print()
    {
        StartCoroutine(capturar());
    }

    IEnumerator capturar()
    {
        // The screen can only be read once the frame has been drawn.
        yield return new WaitForEndOfFrame();

        System.IO.File.Delete(Application.persistentDataPath + "/foto.png");

        // The region is given for a screen 1080 pixels high and scaled by the real height. On a
        // 1920×1080 screen it is 1048×967 at x = 960 − 416 = 544, y = 20. On a 3840×2160 screen
        // every figure doubles.
        float newScale = (Screen.height / 1080f);

        float width = 1048 * newScale;
        float height = 967 * newScale;

        float x = Screen.width * 0.5f - 416 * newScale;
        float y = 20 * newScale;

        // Create a new 2D texture
        Texture2D tempTex = new Texture2D((int)width, (int)height, TextureFormat.RGB24, false);

        Rect rect = new Rect(x, y, width, height);
        // ReadPixels reads the drawn frame from screen coordinates with the origin at the bottom
        // left.
        tempTex.ReadPixels(rect, 0, 0);
        tempTex.Apply();
        byte[] bytes = tempTex.EncodeToPNG();
        System.IO.File.WriteAllBytes(Application.persistentDataPath + "/foto.png", bytes);

        // The PNG is already written at this point, so openCapture finds the file at once and the
        // texture is no longer needed.
        StartCoroutine(openCapture());

        Destroy(tempTex);
    }

    public IEnumerator openCapture()
    {
        Debug.Log("openCapture()");
        while (!System.IO.File.Exists(Application.persistentDataPath + "/foto.png"))
        {
            yield return 0;
        }

        // Spaces in the data path are escaped as %20 so that the file URL can be opened.
        Application.OpenURL(("file:///" + Application.persistentDataPath + "/" + "foto.png").Replace(" ", "%20"));
    }

    public void setFOndoColor(Image color)
    {
        // The clicked swatch's colour goes to both the poster background and the indicator. The
        // menu then closes and the painting takes touches again.
        indicadorFOndoCOlor.color = fondoColor.color = color.color;
        menuColoresFondo.SetActive(false);
        pintura.SetActive(true);
        pintura.GetComponent<BoxCollider2D>().enabled = true;
    }

    public void deleteAll()
    {
        GameObject go;
        do
        {
            // Instantiate names copies of a prefab called StikerPrefab this way. DestroyImmediate
            // removes each one at once, so the next Find returns a different sticker, and the loop
            // ends when none is left.
            DestroyImmediate(GameObject.Find("StikerPrefab(Clone)"));
            go = GameObject.Find("StikerPrefab(Clone)");
        } while (go);  
    }

    public void goBack()
    {
        SceneManager.LoadScene("SelectorJuegosScene");
    }
}
