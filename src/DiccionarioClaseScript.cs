/*
 * Browses a picture dictionary letter by letter: a keypad press picks one of 27 alphabet rows, and
 * next/prev step through that row's words, loading each picture as a numbered JPG from persistent
 * storage. A second mode jumps to a random letter and word on every step instead. The current row,
 * the 1-based word position and the word count are shared by all handlers. loadImage also records
 * the file stem that the enlarged view's audio reuses, so the sound belongs to the last picture
 * requested.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using System;
using System.IO;

public class DiccionarioClaseScript : MonoBehaviour
{
    /// <summary>
    /// Alphabet in keypad order, Ñ included; the position here is the row into palabros and, plus
    /// one, the two-digit letter prefix of the media files.
    /// </summary>
    private string[] letras = {"A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "Ñ", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z"};
    
    /// <summary>
    /// One row per entry of letras, eight slots each; empty strings pad short rows and are skipped
    /// when counting, and since word n is read from column n-1 the words must fill each row from
    /// the left.
    /// </summary>
    private string[,] palabros ={
        {"ÁGUILA","AGUJA","AJO","AMAPOLA","ANILLO","AVIÓN","",""},
        {"BAÑERA","BELLOTA","BERENJENA","BICICLETA","BOTÓN","BUFANDA","",""},
        {"CABALLO","CAMIÓN","CEBRA","CHOCOLATE","CISNE","COCHE","CONEJO","CUCHARA"},
        {"DADO","DEDAL","DELFÍN","DIANA","DOMINÓ","DUCHA","",""},
        {"EDREDÓN","ENCHUFE","ENCINA","ENSALADA","ESCALERA","ESCOBA","",""},
        {"FÁBRICA","FARO","FELPUDO","FICHA","FLAN","FLEXO","FLOTADOR","FUENTE"},
        {"GAITA","GERANIO","GIRASOL","GORILA","GUIÑOL","GUSANO","",""},
        {"HACHA","HELADO","HERRADURA","HIENA","HUERTO","HURÓN","",""},
        {"IGLÚ","IGUANA","IMÁN","IMPERDIBLE","IMPERMEABLE","INVERNADERO","",""},
        {"JABALÍ","JABÓN","JARRÓN","JERINGUILLA","JILGUERO","JUDÍAS","",""},
        {"KÁRATE","KATIUSKAS","KÉTCHUP","KIKOS","KIWI","KOALA","",""},
        {"LADRILLO","LECHUZA","LEOPARDO","LIBÉLULA","LINTERNA","LLAMA","LOTO","LUCIÉRNAGA"},
        {"MAGO","MECEDORA","MICRÓFONO","MONEDERO","MORAS","MULETAS","",""},
        {"NATILLAS","NEUMÁTICO","NEVERA","NIEVE","NOGAL","NORIA","NUDO","NUTRIA"},
        {"ÑAME","ÑANDÚ","ÑORA","ÑU","","","",""},
        {"OLLA","OLMO","ORCA","ORQUÍDEA","OVEJA","OVILLO","",""},
        {"PALMERA","PANDA","PELÍCANO","PERCHA","PEREZOSO","PINGÜINO","PONI","PUERCOESPÍN"},
        {"QUESERA","QUESITO","QUINQUÉ","QUIOSCO","","","",""},
        {"RADIADOR","RASCACIELOS","REBAÑO","REMOLQUE","RENO","RINOCERONTE","RUISEÑOR","RULOS"},
        {"SACACORCHOS","SALAMANDRA","SELLO","SILBATO","SOMBRILLA","SUBMARINO","",""},
        {"TAPIR","TARTA","TELESCOPIO","","","","",""},
        {"UNIVERSO","URNA","UROGALLO","URRACA","","","",""},
        {"VALLA","VELERO","VELETA","VÍBORA","VIOLETA","VOLCÁN","",""},
        {"WALKIE-TALKIE","WAPITÍ","WATERPOLO","WINDSURF","","","",""},
        {"XILÓFONO","","","","","","",""},
        {"YATE","YUCA","YUGO","YUNQUE","","","",""},
        {"ZAMBOMBA","ZANCOS","ZARZAMORA","ZORRO","ZUECOS","ZURRÓN","",""}
        };

    public Text title;
    public Text letraSeleccionada;
    public Text textopalabra;
    public Text infoTxt;
    public Text mostramosTxt;
    public Button prevButton;
    public Button nextButton;

    public Image imagen;
    public Image imgTocha;
    
    public Image mostrarTOdasImg;

    public GameObject panelTocho;
    public GameObject nyObj;
    public GameObject yObj;
    public Sprite todasIn;
    public Sprite todasAc;

    public List<GameObject> teclado;
    public Sprite letrasSel;
    public Sprite letraUnsel;

    /// <summary>
    /// 1-based word position within the current row, and the second number in the file name.
    /// </summary>
    private int index = 1;
    private int letratocada;
    private string audioNameFile;
    /// <summary>
    /// While set, next and prev pick a random letter and word instead of stepping through one row.
    /// </summary>
    private bool mostrarTOdas;
    /// <summary>
    /// In letter mode this is the row's word count plus one, so index wraps before reaching it; in
    /// random mode it is the plain count.
    /// </summary>
    private int numeroPalabras;

    public CartelaInfoScript cartela;

    // Start is called before the first frame update
    void Start()
    {
        cartela.showCartelaCartela();

        title.text = GameState.Instance.ActiveUserLevel.ToString();
        letraSeleccionada.text = "";

        tocadaTecla(0);
    }

    public void mostrarTodasTocado(){

        // A second press leaves random mode by going back to letter A.
        if (mostrarTOdas){
             tocadaTecla(0);
            return;
        }

        mostrarTOdas = true;
        mostrarTOdasImg.sprite =todasAc;

        // No key stays highlighted in random mode, and the shown picture is kept until next or
        // prev draws a random one.
        foreach (GameObject tecla in teclado)
        {
            tecla.GetComponent<Image>().sprite = letraUnsel;  
        }
    }

    public void tocadaTecla(int num){

        foreach (GameObject tecla in teclado)
        {
            tecla.GetComponent<Image>().sprite = letraUnsel;

            // Every key is reset first, then only the one whose label matches the chosen letter
            // gets the selected sprite.
            if (tecla.GetComponentInChildren<Text>().text.Equals(letras[num])){
                 tecla.GetComponent<Image>().sprite = letrasSel;
            }      
        }

        mostrarTOdas = false;
        mostrarTOdasImg.sprite =todasIn;

        numeroPalabras = 0;

        for (int j = 0; j < 8; j++) {
            if (!palabros[num,j].Equals("")){
                numeroPalabras++;
            }
        } 

        // The extra one lets nextImage wrap on index >= numeroPalabras and prevImage land on
        // numeroPalabras - 1: A has six words, giving 7, so index cycles 1..6.
        numeroPalabras++;

        letraSeleccionada.text = letras[num];
        letratocada = num;
        index = 1;

        
        loadImage(); 
    }

   

    public void toogleImageTocha(){

        if (panelTocho.activeSelf){
            panelTocho.SetActive(false);
             return;
        }  

        imgTocha.sprite = imagen.sprite;
        imgTocha.SetNativeSize();
        panelTocho.SetActive(true);

        // index is 1-based, so the word under the enlarged picture comes from the column before
        // it.
        textopalabra.text = palabros[letratocada,index-1];

        StartCoroutine(reproduceSonido());
    }

    IEnumerator reproduceSonido()
    {
        AudioType audioType = AudioType.MPEG;
        string LINKPATH = "";
        string extension = ".mp3";

        // These overwrite the MP3 defaults above, so playback always requests an Ogg Vorbis file
        // through a file URL.
        LINKPATH = "file:///";
        audioType = AudioType.OGGVORBIS;
        extension = ".ogg";

        // audioNameFile comes from the last loadImage call, e.g. 01_03 for A's third word.
        string audioPath =  Application.persistentDataPath + "/DiccionarioClase/" + audioNameFile + extension;
        Debug.Log("Tiene audio: "+audioPath);
        
        using (UnityWebRequest www = UnityWebRequestMultimedia.GetAudioClip(LINKPATH + audioPath.Replace(" ", "%20"), audioType))
        {
            UnityWebRequestAsyncOperation request = www.SendWebRequest();
            
            yield return request;

            // Only network errors are logged; otherwise the decoded clip replaces the clip of the
            // AudioSource on this same GameObject and plays.
            if (www.isNetworkError)
            {
                Debug.Log(www.error);
            }
            else
            {
                gameObject.GetComponent<AudioSource>().clip = DownloadHandlerAudioClip.GetContent(www);
                gameObject.GetComponent<AudioSource>().Play();
            }
        }
    }

    public void nextImage(){
        if (mostrarTOdas){

            numeroPalabras = 0;

            // The int overload excludes 27, so any of rows 0..26 can come up.
            letratocada = UnityEngine.Random.Range(0, 27);
            letraSeleccionada.text = letras[letratocada];

            for (int j = 0; j < 8; j++) {
                if (!palabros[letratocada,j].Equals("")){
                    numeroPalabras++;
                }
            } 

            // Here numeroPalabras is the plain count, and the exclusive upper bound count+1 yields
            // 1..count.
            index = UnityEngine.Random.Range(1, numeroPalabras+1);
            loadImage();

        } else {

            index++;

            // Wraps from the last word back to the first: with numeroPalabras 7, index 7 becomes
            // 1.
            if (index >= numeroPalabras){
                index = 1;
            }

            loadImage();
        }
    }

     public void prevImage(){
        if (mostrarTOdas){

            numeroPalabras = 0;

            letratocada = UnityEngine.Random.Range(0, 27);
            letraSeleccionada.text = letras[letratocada];

            for (int j = 0; j < 8; j++) {
                if (!palabros[letratocada,j].Equals("")){
                    numeroPalabras++;
                }
            } 

            index = UnityEngine.Random.Range(1, numeroPalabras+1);
            loadImage();
        } else {
        index--;

        // Stepping back from the first word lands on the last one.
        if (index <= 0){
            index = numeroPalabras - 1;
        }

        loadImage();
        }
    }

    public void loadImage(){

        // The format {00:00} pads both numbers to two digits: row 0 with index 3 gives 01_03.jpg.
        string path = Application.persistentDataPath + "/DiccionarioClase/"+ String.Format("{00:00}", letratocada+1)+"_"+String.Format("{00:00}", index)+".jpg";
        
        audioNameFile = String.Format("{00:00}", letratocada+1)+"_"+String.Format("{00:00}", index);
    
        // The texture arrives asynchronously; on failure the previous sprite stays and only a log
        // line is written. The sprite pivot is the bottom-left corner.
        StartCoroutine(UtilitisScript.LoadTexture(path, (Texture2D _SpriteTexture) =>
        {
            if (_SpriteTexture != null) 
            {       
                imagen.sprite = Sprite.Create(_SpriteTexture, new Rect(0, 0, _SpriteTexture.width, _SpriteTexture.height), new Vector2(0, 0));
            }
            else
            {
                Debug.Log("*** ATENCION!!! Error cargando la textura: " + path);
            }   
        }));
    }

    public void goBack() {
        SceneManager.LoadScene("MainMenuScene",LoadSceneMode.Single);
    }
}
