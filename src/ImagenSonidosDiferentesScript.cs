/*
 * Loads the picture and the spoken name for one item of the different-sounds game from the level's
 * nombresSonidos folder under GameState.Instance.ResourcesPath. loadData is a coroutine: it first
 * rewrites letra for some levels and starts the texture load as a separate coroutine. It then
 * waits on the audio request and stores the clip in sonido.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class ImagenSonidosDiferentesScript : MonoBehaviour
{
    
    public AudioSource sonido;

    public Image letraImg;
    public Image parteAcambiar;

    /// <summary>
    /// Base file name without extension, shared by the .jpg and the .ogg; loadData may rewrite it
    /// before building paths.
    /// </summary>
    public string letra;

    public string letraControl;

    // Start is called before the first frame update
    void Start()
    {
    }

   public IEnumerator loadData()
   {
        if(GameState.Instance.ActiveUserLevel == 3 && letra.Contains("- r -")) {
            Debug.Log("Esto es una R");
        }
        // On level 4 a name containing "- r -" becomes plain "r"; on level 5, ñ becomes ny and ü
        // becomes u, so the file names avoid those characters. Level 3 only logs.
        if(GameState.Instance.ActiveUserLevel == 4 && letra.Contains("- r -")) {
            letra = letra.Replace("- r -", "r");
            Debug.Log("Esto es una R");
        }
         if(GameState.Instance.ActiveUserLevel == 5 && letra.Contains("ñ")) {
            letra = letra.Replace("ñ","ny");
            Debug.Log("Esto es una Ñ");
        }
        if(GameState.Instance.ActiveUserLevel == 5 && letra.Contains("ü")) {
            letra = letra.Replace("ü","u");
            Debug.Log("Esto es una U");
        }


        // C A R G A R    I M A G E N    D E    L A     L E T R A    U T I L I Z A D A
        string path = GameState.Instance.ResourcesPath +  "/" + GameState.Instance.ActiveUserLevel + "/nombresSonidos/" + letra + ".jpg";
        // Not awaited, so the image may arrive before or after the audio. A missing file leaves
        // letraImg unchanged and only logs the path.
        StartCoroutine(UtilitisScript.LoadTexture(path, _SpriteTexture =>
        {
            // CREAR EL SPRITE CON LA TEXTURA CARGADA
            if (_SpriteTexture != null)
            {
                letraImg.sprite = Sprite.Create(_SpriteTexture, new Rect(0, 0, _SpriteTexture.width, _SpriteTexture.height), new Vector2(0f, 0f));
                // The sprite pivot is its bottom-left corner, and the image is forced to 270 by
                // 270 whatever the texture size.
                letraImg.rectTransform.sizeDelta=new Vector2(270,270);
            }
            else
            {
                Debug.Log("*** ATENCION!!! Error cargando la textura: " + path);
            }
        }));


        //PROGRAMAR SONIDO

        AudioType at = AudioType.MPEG;
        string preString="";
        string extension =".mp3";
        preString="file:///"; 
        at = AudioType.OGGVORBIS;
        extension = ".ogg";

        string fileLetter = GameState.Instance.ResourcesPath +  "/" + GameState.Instance.ActiveUserLevel +  "/nombresSonidos/" + letra + extension;
        Debug.Log("Tiene audio: "+fileLetter);

        using (UnityWebRequest www = UnityWebRequestMultimedia.GetAudioClip((preString+fileLetter).Replace(" ", "%20"), at))
        {
            yield return www.SendWebRequest();

            if (www.isNetworkError)
            {
                Debug.Log(www.error);
            }
            else
            {
                sonido.clip = DownloadHandlerAudioClip.GetContent(www);
            }
        }

    }
}
