/*
 * Top bar behaviour. On start it tints the bar's Image by the active user level, and for the CAT
 * language setting it relabels the object named NIVEL. Its other methods quit the application or
 * load the main menu or the age selector scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UpperBarScript : MonoBehaviour
{
    void Start()
    {
        // Levels 1 to 6 each get their own tint. The values -1 and 0, and any value not listed,
        // keep the colour already set on the Image.
        switch (GameState.Instance.ActiveUserLevel)
        {
            case -1:
                break;

            case 0:
                break;

            case 1:
                gameObject.GetComponent<Image>().color = new Color(113.0f / 255.0f, 201.0f / 255.0f, 208.0f / 255.0f);
                break;

            case 2:
                gameObject.GetComponent<Image>().color = new Color(10.0f / 255.0f, 107.0f / 255.0f, 145.0f / 255.0f);
                break;

            case 3:
                gameObject.GetComponent<Image>().color = new Color(60.0f / 255.0f, 176.0f / 255.0f, 161.0f / 255.0f);
                break;

            case 4:
                gameObject.GetComponent<Image>().color = new Color(5.0f / 255.0f, 119.0f / 255.0f, 145.0f / 255.0f);
                break;

            case 5:
                gameObject.GetComponent<Image>().color = new Color(113.0f / 255.0f, 111.0f / 255.0f, 186.0f / 255.0f);
                break;

            case 6:
                gameObject.GetComponent<Image>().color = new Color(58.0f / 255.0f, 69.0f / 255.0f, 155.0f / 255.0f);
                break;
        }

        if (GameState.Instance.Languaje.Equals("CAT"))
        {
            // The null check skips scenes that have no object named NIVEL.
            if(GameObject.Find("NIVEL") != null)
                GameObject.Find("NIVEL").GetComponent<Text>().text = "NIVELL";
        }
    }

    public void close()
    {
        // Application.Quit has no effect while running in the editor.
        Application.Quit();
    }

    public void goToHome()
    {
        SceneManager.LoadScene("MainMenuScene");
    }
    public void goToAgeSelector()
    {
        SceneManager.LoadScene("AgeSelectorScene");
    }
}
