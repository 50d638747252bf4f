/*
 * Button handlers: one loads AgeSelectorScene and the other quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InfoControllerScript : MonoBehaviour
{
    public void goBack()
    {
        SceneManager.LoadScene("AgeSelectorScene");
    }

    public void close()
    {
        Application.Quit();
    }
}
