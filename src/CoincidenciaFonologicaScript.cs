/*
 * Shows a paged series of practice images for the active user level. On start it switches the
 * labels to Catalan when the language is "CAT" and pops in that level's info card. It then loads
 * image 1. goNext and goPrev move a shared one-based index, switch the prev/next buttons on or off
 * at the ends, and reload the image. loadImages builds a file path from the resources path, level
 * and index, and loads the texture asynchronously in a coroutine. goBack returns to the main menu
 * scene.
 */
using Pixelplacement;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CoincidenciaFonologicaScript : MonoBehaviour
{
    public Text title;
    public Text indexLbl;
    public Text practicaTxt;
    public Text practicaTxt2;
    public Text practicaTxt3;
    public Image img1;
    public Image img2;
    public Image panel3;
    public Image panel2;
    public Image panel1;
    public GameObject prev;
    public GameObject next;
    public GameObject info1;
    public GameObject info2;
    public GameObject info3;
    public GameObject cartela1;
    public GameObject cartela2;
    public GameObject cartela3;
    public Sprite sprite3;
    public Sprite sprite2;
    public Sprite sprite1;
    /// <summary>
    /// One-based position in 1..numImagenes, kept in range only by the prev/next button states.
    /// </summary>
    int index = 1;
    int numImagenes = 8;
    // Start is called before the first frame update

    void Start()
    {
        if (GameState.Instance.Languaje.Equals("CAT"))
        {
            GameObject.Find("PLACE").GetComponent<Text>().text = "Consciència fonològica".ToUpper();
            practicaTxt.text = "Practica les seqüències.".ToUpper();
            practicaTxt2.text = "Practica les seqüències.".ToUpper();
            practicaTxt3.text = "Practica les seqüències.".ToUpper();
        }
        openInfo();
        title.text = GameState.Instance.ActiveUserLevel.ToString();
        // Prev starts disabled because index begins at 1.
        prev.GetComponent<Button>().interactable = false;
        loadImages();
    }

    public void openInfo()
    {
        // Only levels 1 to 3 show an info card; any other level shows none.
        switch (GameState.Instance.ActiveUserLevel)
        {
            case 1:
                if (GameState.Instance.Languaje.Equals("CAT"))
                {
                    panel1.sprite = sprite1;
                }
                info1.SetActive(true);
                // Scale is set to zero first, so the tween grows the card to full size over 0.25
                // seconds with no delay.
                cartela1.transform.localScale = Vector3.zero;
                Tween.LocalScale(cartela1.transform, Vector3.one, 0.25f, 0);

                break;
            case 2:
                if (GameState.Instance.Languaje.Equals("CAT"))
                {
                    panel2.sprite = sprite2;
                }
                info2.SetActive(true);
                cartela2.transform.localScale = Vector3.zero;
                Tween.LocalScale(cartela2.transform, Vector3.one, 0.25f, 0);
                break;
            case 3:
                if (GameState.Instance.Languaje.Equals("CAT"))
                {
                    panel3.sprite = sprite3;
                }
                info3.SetActive(true);
                cartela3.transform.localScale = Vector3.zero;
                Tween.LocalScale(cartela3.transform, Vector3.one, 0.25f, 0);
                break;
        }
    }

    public void goNext()
    {
        prev.GetComponent<Button>().interactable = true;
        index++;
        loadImages();
        // With numImagenes at 8, stepping from 7 to 8 disables next.
        if (index >= numImagenes)
        {
            next.GetComponent<Button>().interactable = false;
        }
    }

    public void goPrev()
    {
        index--;
        next.GetComponent<Button>().interactable = true;
        if (index <= 1)
        {
            prev.GetComponent<Button>().interactable = false;
        }
        loadImages();
    }

    public void goBack()
    {
        SceneManager.LoadScene("MainMenuScene");
    }

    private void loadImages()
    {
        indexLbl.text = index + "/" + numImagenes;
        // For example, level 2 and index 3 give ResourcesPath + "/2/Coincidencia/3.png".
        string spriteTexturePath = GameState.Instance.ResourcesPath + "/" + GameState.Instance.ActiveUserLevel + "/Coincidencia/" + index + ".png";
        StartCoroutine(UtilitisScript.LoadTexture(spriteTexturePath, (_SpriteTexture) =>
        {
            if (_SpriteTexture != null)
            {
                // The sprite covers the whole texture, with its pivot at the bottom-left corner
                // (0,0).
                img1.sprite = Sprite.Create(_SpriteTexture, new Rect(0, 0, _SpriteTexture.width, _SpriteTexture.height), new Vector2(0, 0));
                img1.gameObject.SetActive(true);
                img1.SetNativeSize();
                // img2 is sized 12 units larger than img1's native size in each dimension; a
                // 400x300 texture gives 412x312.
                img2.GetComponent<RectTransform>().sizeDelta = new Vector2(img1.GetComponent<RectTransform>().sizeDelta.x + 12, img1.GetComponent<RectTransform>().sizeDelta.y + 12);
            }
            else
            {
                // On failure only a log line is written, and the image already shown stays in
                // place.
                Debug.Log("*** ATENCION!!! Error cargando la textura: " + spriteTexturePath);
            }
        }));
    }
}
