/*
 * Drives a page slider for a reading screen whose slides are shown by a controllerIUA: dragging
 * previews a thumbnail, and releasing hands the chosen slide to the controller and blocks the
 * slider until the controller's unblock coroutine clears its flag.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ControllerLecturaUnoScript : MonoBehaviour {
    private int lastpage = -1;
    public Text curso;
    public Image imgMini;
    public GameObject muestra;
    public Slider slider;

    public controllerIUA paretn;

    // Start is called before the first frame update
    void Start()
    {
        curso.text = GameState.Instance.ActiveUserLevel.ToString();
    }

    public void openVideo(){

        Debug.Log("openVideo ()");
	    Application.OpenURL (("file:///" + GameState.Instance.ResourcesPath + "/" + GameState.Instance.ActiveUserLevel + "/Lectonautas/cuento.mp4").Replace(" ", "%20"));
    }

    public void onDown(){
        
        // No preview while the controller is blocked.
        if(paretn.block)
            return;

        muestra.SetActive(true);
    }

    /// <summary>
    /// The slider counts pages and the controller slides: odd values are kept, even ones raised by
    /// one, zero or less becomes 1, then integer-halved, so 4 and 5 both give slide 2 and 1 gives
    /// 0.
    /// </summary>
    public void onUp(){
        
        muestra.SetActive(false);
        if((int)slider.value % 2 != 0){

         paretn.diapositiva = (int)slider.value ;
        }else{

            paretn.diapositiva = (int)slider.value + 1;
        }
        
        if(slider.value <= 0)
            paretn.diapositiva = 1;

        paretn.diapositiva = paretn.diapositiva / 2;

        paretn.block = true;

        StartCoroutine(paretn.unblock());
        paretn.elegirDiapositiva();
        Debug.Log((int)slider.value);
      
    }

    /// <summary>
    /// Keeps the slider locked for as long as the controller is blocked.
    /// </summary>
    void Update(){
        if(paretn.block)
            slider.interactable = false;
        else
            slider.interactable = true;
    }

    public void onDrag(){
        // Loads a thumbnail only when the integer page changes, not on every drag event.
        if(lastpage == (int)slider.value)
			return;

		lastpage = (int)slider.value;
		loadMini((int)slider.value);
    }

    public void goBack(){
        SceneManager.LoadScene("MainMenuScene");
    }

    private void loadMini(int page){

		// The file name is the slider value padded to two digits, so page 7 reads
		// Lectonautas/mini/07.jpg.
		string path = GameState.Instance.ResourcesPath + "/" + GameState.Instance.ActiveUserLevel + "/" + "Lectonautas/mini/" + string.Format("{00:00}", (int)slider.value ) + ".jpg";

        Debug.Log(path);
		StartCoroutine (UtilitisScript.LoadTexture (path, (Texture2D _SpriteTexture) =>
		{

			if (_SpriteTexture != null)
			{
				imgMini.sprite = Sprite.Create(_SpriteTexture, new Rect(0, 0, _SpriteTexture.width, _SpriteTexture.height), new Vector2(0.0f, 0.0f));
				imgMini.gameObject.SetActive(true);
				imgMini.SetNativeSize();
			}
			else 
			{	
				Debug.Log("*** ATENCION!!! Error cargando la textura: " + path);
			}
		}));

	}
}
