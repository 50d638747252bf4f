/*
 * Shows five picture slots, each stepping through numbered PNG pages from the active level's
 * LibroMovil folder. Start sets the page count from the level, puts every slot on page 1 and loads
 * it. upBtn and downBtn move one slot's index with wraparound and call loadImage. loadImage builds
 * the file path and loads the texture asynchronously through UtilitisScript.LoadTexture. Its
 * callback drops loads that are no longer current, sets the slot's sprite and destroys the slot's
 * previous texture and sprite.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LibroMovilScript : MonoBehaviour
{
    /// <summary>
    /// Current 1-based page of slots 1 to 5; loadImage's callback compares against these to discard
    /// outdated loads.
    /// </summary>
    int index1;
    int index2;
    int index3;
    int index4;
    int index5;


    public Text titulo;
    public Image img1;
    public Image img2;
    public Image img3;
    public Image img4;
    public Image img5;
    /// <summary>
    /// Pages per slot. Start sets 10 for level 3, 19 for level 4 and 15 for level 5, and every
    /// other level keeps 10.
    /// </summary>
    int numImagenes = 10;
    public CartelaInfoScript cartela;
    /// <summary>
    /// Last sprite shown in each slot, indexed by slot minus one, so it can be destroyed when it is
    /// replaced.
    /// </summary>
    Sprite[] cargadas = new Sprite[5];

    // Start is called before the first frame update
    void Start()
    {
        cartela.showCartelaCartela();
        switch (GameState.Instance.ActiveUserLevel)
        {
            case 3:
                numImagenes = 10;
                break;
            case 4:
                numImagenes = 19;
                break;
            case 5:
                numImagenes = 15;
                break;
        }
        titulo.text = GameState.Instance.ActiveUserLevel.ToString();
        // The indices are set before the loads start so that every callback finds its page
        // current.
        index5 = index4 = index3 = index2 = index1 = 1;
        loadImage(1,1);
        loadImage(2, 1);
        loadImage(3, 1);
        loadImage(4, 1);
        loadImage(5, 1);
    }

    /// <summary>
    /// Only slot numbers 1 to 5 do anything; any other number falls through the switch unchanged.
    /// </summary>
    public void upBtn(int num)
    {
        switch (num)
        {
            case 1:
                index1++;
                // Wraps past the last picture back to 1; with numImagenes = 19, index 20 becomes 1.
                if(index1 >= numImagenes + 1)
                {
                    index1 = 1;
                }
                loadImage(num,index1);
                break;
            case 2:
                index2++;
                if (index2 >= numImagenes + 1)
                {
                    index2 = 1;
                }
                loadImage(num, index2);
                break;
            case 3:
                index3++;
                if (index3 >= numImagenes + 1)
                {
                    index3 = 1;
                }
                loadImage(num, index3);
                break;
            case 4:
                index4++;
                if (index4 >= numImagenes + 1)
                {
                    index4 = 1;
                }
                loadImage(num, index4);
                break;
            case 5:
                index5++;
                if (index5 >= numImagenes + 1)
                {
                    index5 = 1;
                }
                loadImage(num, index5);
                break;
        }
    }

    public void loadImage(int image, int indice)
    {
        // "{00:00}" pads each number to two digits, so slot 2 at page 7 of level 3 reads
        // ResourcesPath + "/3/LibroMovil/02_07.png".
        string path = GameState.Instance.ResourcesPath + "/" + GameState.Instance.ActiveUserLevel + "/LibroMovil/" + string.Format("{00:00}", image) + "_" + string.Format("{00:00}", indice) + ".png";
        Debug.Log("*** : " + path);
        // The texture loads asynchronously, so quick taps can start several loads for one slot;
        // only the load of the slot's current picture sets the sprite.
        StartCoroutine(UtilitisScript.LoadTexture(path, (Texture2D _SpriteTexture) =>
        {
            if (_SpriteTexture != null && indice != new int[] { index1, index2, index3, index4, index5 }[image - 1])
            {
                Destroy(_SpriteTexture);
                return;
            }
            if (_SpriteTexture != null)
            {
                switch (image)
                {
                    case 1:
                        img1.sprite = Sprite.Create(_SpriteTexture, new Rect(0, 0, _SpriteTexture.width, _SpriteTexture.height), new Vector2(0, 0));
                        img1.SetNativeSize();
                        break;
                    case 2:
                        img2.sprite = Sprite.Create(_SpriteTexture, new Rect(0, 0, _SpriteTexture.width, _SpriteTexture.height), new Vector2(0, 0));
                        img2.SetNativeSize();
                        break;
                    case 3:
                        img3.sprite = Sprite.Create(_SpriteTexture, new Rect(0, 0, _SpriteTexture.width, _SpriteTexture.height), new Vector2(0, 0));
                        img3.SetNativeSize();
                        break;
                    case 4:
                        img4.sprite = Sprite.Create(_SpriteTexture, new Rect(0, 0, _SpriteTexture.width, _SpriteTexture.height), new Vector2(0, 0));
                        img4.SetNativeSize();
                        break;
                    case 5:
                        img5.sprite = Sprite.Create(_SpriteTexture, new Rect(0, 0, _SpriteTexture.width, _SpriteTexture.height), new Vector2(0, 0));
                        img5.SetNativeSize();
                        break;
                }
                // The slot's previous picture is destroyed: Unity keeps a texture and its sprite
                // until they are.
                if (cargadas[image - 1] != null) { Destroy(cargadas[image - 1].texture); Destroy(cargadas[image - 1]); }
                // Records this slot's new sprite so it can be destroyed when the next page
                // arrives.
                cargadas[image - 1] = new Image[] { img1, img2, img3, img4, img5 }[image - 1].sprite;

            }
            else
            {
                // A failed load leaves the slot showing its previous picture.
                Debug.Log("*** ATENCION!!! Error cargando la textura: " + path);
            }
        }));
    }

    public void downBtn(int num)
    {
        switch (num)
        {
            case 1:
                index1--;
                // Going down from page 1 wraps to the last page; with numImagenes = 15, index 0
                // becomes 15.
                if (index1 <= 0)
                {
                    index1 = numImagenes;
                }
                loadImage(num, index1);
                break;
            case 2:
                index2--;
                if (index2 <= 0)
                {
                    index2 = numImagenes;
                }
                loadImage(num, index2);
                break;
            case 3:
                index3--;
                if (index3 <= 0)
                {
                    index3 = numImagenes;
                }
                loadImage(num, index3);
                break;
            case 4:
                index4--;
                if (index4 <= 0)
                {
                    index4 = numImagenes;
                }
                loadImage(num, index4);
                break;
            case 5:
                index5--;
                if (index5 <= 0)
                {
                    index5 = numImagenes;
                }
                loadImage(num, index5);
                break;
        }
    }

    public void goBack()
    {
        SceneManager.LoadScene("MainMenuScene");
    }
}
