using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Pages through GameState.Instance.Indexes, the worksheets that were visible when the viewer was
/// opened, starting at the one that was tapped.
/// </summary>
public class VisorFichaFicha : MonoBehaviour {

	public Text title;
	public Image ficha;
    public GameObject prev;
    public GameObject next;
    int localIndex;
    int numItems;
    Sprite cargada;
	// Use this for initialization
	void Start ()
    {
		if (GameState.Instance.Languaje.Equals ("CAT")) {
			GameObject.Find ("PLACE").GetComponent<Text> ().text = "Fitxa a fitxa".ToUpper();
		}

		title.text = GameState.Instance.ActiveUserLevel.ToString();

        numItems = GameState.Instance.Indexes.Count;
        Debug.Log("numItems: " + numItems);
        // If ActiveUserIndex is not in Indexes, localIndex stays 0 and the viewer opens on the
        // first worksheet.
        for (int i =0; i < GameState.Instance.Indexes.Count; i++)
        {
            if(GameState.Instance.ActiveUserIndex==GameState.Instance.Indexes[i])
            {
                localIndex = i; 
            }
        }
        loadImage();
        // On the first item, Back is disabled; on the last, Next is. With a single item, both are
        // disabled.
        if(localIndex<=0)
        {
            prev.GetComponent<Button>().interactable = false;
        }
        Debug.Log("localindex: " + localIndex + ", nunmItems: "+ numItems);
        if (localIndex>=numItems-1)
        {
            next.GetComponent<Button>().interactable = false;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {

    }

    public void goNext()
    {
        // Guard kept even though the button is disabled at the ends, because the method can still
        // be called directly.
        if (localIndex >= numItems - 1)
        {
            return;
        }
        localIndex++;
        prev.GetComponent<Button>().interactable = true;
        loadImage();
        Debug.Log("localindex: " + localIndex + ", nunmItems: " + numItems);
        if (localIndex >= numItems - 1)
        {
            next.GetComponent<Button>().interactable = false;
        }
        // A new texture is created on every page change; the previous one is destroyed when it is
        // replaced, and a collection is forced for the rest.
        System.GC.Collect();
    }

    public void goPrev()
    {
        if (localIndex <= 0)
        {
            return;
        }
        localIndex--;
        next.GetComponent<Button>().interactable = true;
        loadImage();
        if (localIndex <= 0)
        {
            prev.GetComponent<Button>().interactable = false;
        }
        System.GC.Collect();
    }

    public void loadImage()
    {
        //pasar la posicion de la ficha en index
        string path = GameState.Instance.ResourcesPath + '/' +
                        GameState.Instance.ActiveUserLevel + "/Fichas/" + string.Format("{00:00}", (GameState.Instance.Indexes[localIndex]+1)) + ".jpg";

        // A load still running for an earlier page is stopped, so the page shown is always the
        // current one.
        StopAllCoroutines();
        StartCoroutine(UtilitisScript.LoadTexture(path, (Texture2D _SpriteTexture) => {
            if (_SpriteTexture != null)
            {
                // The previous page's picture is destroyed: Unity keeps a texture and its sprite
                // until they are.
                if (cargada != null) { Destroy(cargada.texture); Destroy(cargada); }
                ficha.sprite = cargada = Sprite.Create(_SpriteTexture, new Rect(0, 0, _SpriteTexture.width, _SpriteTexture.height), new Vector2(0, 0));
            }
            else
            {

                Debug.Log("*** ATENCION!!! Error cargando la textura: " + path);

            }
        }));
            
    }

	public void goBack()
	{
		SceneManager.LoadScene("FichaFichaSelectorScene");
	}
}
