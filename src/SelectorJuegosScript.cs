/*
 * Runs the game-selection menu. On start it translates the labels into Catalan when that language
 * is active, resets the bingo and first-time flags in GameState, and shows the level number. Each
 * button method loads one game scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SelectorJuegosScript : MonoBehaviour
{
    public Text title;
    public Image imagen;
    public Image img3Cat;
    public Sprite imagenNivel1;
    public Sprite img3CatSprite;

    // TEXTS DONDE SE MODIFICA EL TEXTO PARA CATALAN
    public Text cartelesTxt;
    public Text letrasTxt;
    public Text sonidosTxt;
    public Text depegueTxt;
    public Text bingoTxt;
    public Text mayminTxt;
    
    private void Start()
    {
        if (GameState.Instance.Languaje.Equals("CAT"))
        {
            // An object named PLACE must exist in the scene for this lookup.
            GameObject.Find("PLACE").GetComponent<Text>().text = "Jocs".ToUpper();
            cartelesTxt.text = "Cartells";
            letrasTxt.text = "Pluja de lletres";
            sonidosTxt.text = "Sons diferents";
            depegueTxt.text = "3, 2, 1... enlairament!";
            bingoTxt.text = "Bingo espacial";
            mayminTxt.text = "Majúscules i minúscules";

            img3Cat.sprite = img3CatSprite;
        }

        // These flags are reset on every visit to the menu, so the next game started from here
        // sees IsBingo false and both first-time flags true.
        GameState.Instance.IsBingo = false;
        title.text = GameState.Instance.ActiveUserLevel.ToString();
        GameState.Instance.IsFirstTime = true;
        GameState.Instance.IsFirstTimeSpec = true;

        // Level 1 gets its own picture, and other levels keep the one set in the scene.
        if (GameState.Instance.ActiveUserLevel == 1)
        {
            imagen.sprite = imagenNivel1;
        }
    }

    public void goBack()
    {
        SceneManager.LoadScene("MainMenuScene");
    }
    public void goToBingo()
    {
        SceneManager.LoadScene("bingoEspacial");
    }
    public void goToCarteles()
    {
        SceneManager.LoadScene("CreateCartelesScene");
    }
    
    public void goToMayus()
    {
        SceneManager.LoadScene("MayusculasMinusculas");
    }

    public void goToLluvia()
    {
        SceneManager.LoadScene("LluviaLetrasScene");
    }

    public void goToDespegue()
    {
        SceneManager.LoadScene("DespegueScene");
    }

    /// <summary>
    /// Level 2 has its own different-sounds scene, and every other level uses the shared one.
    /// </summary>
    public void goToSonidos()
    {
        if (GameState.Instance.ActiveUserLevel == 2)
        {
            SceneManager.LoadScene("SonidosDiferentesNivel2Scene");
        }
        else
        {
            SceneManager.LoadScene("SonidosDiferentesScene");
        }
    }
}
