/*
 * Runs a creative writing screen: an on-screen keyboard appends letters to a text field, while
 * either four random prompt words, one per category row, or one of eleven numbered pictures serve
 * as a stimulus. Case is handled by rewriting the key labels themselves, with a one-shot shift
 * held in mayusc and a caps lock whose state is read from its button sprite. A pending accent flag
 * turns the next vowel into its accented form. Printing grabs two screen rectangles after the
 * frame is drawn, saves them as PNGs and places them on a PDF page that is then opened.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.IO;

using System.Diagnostics;
using Debug = UnityEngine.Debug;


public class EscrituraCreativaScene : MonoBehaviour
{
    /// <summary>
    /// Four rows of ten prompt words; Start, next and prev draw one word per row with Range(0, 10),
    /// which covers columns 0..9.
    /// </summary>
    private string[,] palabros ={
        {"DRAGONA","DUENDE","HADA","OGRO","GRANJERA","BRUJO","MAGA","PRINCESA","REY","FANTASMA"},
        {"ISLA","CUEVA","BOSQUE","PUEBLO","GRANJA","MONTAÑA","PLAYA","CASTILLO","PISCINA","PARQUE"},
        {"FLAUTA","TESORO","BICICLETA","GLOBO","ESCOBA","REGALO","PELOTA","CHICLE","MONEDA","VARITA"},
        {"TORTUGA","GRILLO","RANA","CANGREJO","TIGRE","ROSA","GERANIO","MANZANO","ROBLE","GIRASOL"}
        };

    public List<GameObject> teclado;

    public Text title;
    public Text pal1;
    public Text pal2;
    public Text pal3;
    public Text pal4;
    public Text textoEscrito;

    public Sprite letrasSel;

    public Sprite letraUnsel;

    public Sprite imageSpr;

    public Sprite textSpr;

    private int indexImages = 1;

    public CartelaInfoScript cartela;

    public Image imageSel;

    public Image imgBtn;

    public Image tbnMayus;

    public Image lockmayusBtn;

    public Image acentoBtn;

    public GameObject palabras;

    private bool imagenes;
    /// <summary>
    /// One-shot shift: set by swichMayus and cleared after the next typed key or deletion.
    /// </summary>
    private bool mayusc = false;
    private bool acento = false;

    void Start()
    {

        cartela.showCartelaCartela();

        title.text = GameState.Instance.ActiveUserLevel.ToString();

        foreach (GameObject tecla in teclado)
        {
            // Keys start in lowercase; a key's displayed label is what gets typed, so case changes
            // work by rewriting these texts.
            tecla.GetComponentInChildren<Text>().text = tecla.GetComponentInChildren<Text>().text.ToLower();
        }

        imageSel.gameObject.SetActive(false);
        palabras.SetActive(true);

        pal1.text = palabros[0, UnityEngine.Random.Range(0, 10)];
        pal2.text = palabros[1, UnityEngine.Random.Range(0, 10)];
        pal3.text = palabros[2, UnityEngine.Random.Range(0, 10)];
        pal4.text = palabros[3, UnityEngine.Random.Range(0, 10)];
    }

    public void blockMayus(Image btn){

        // Engaging or releasing the lock first cancels a pending one-shot shift.
        if (mayusc){
            tbnMayus.sprite = letraUnsel;
            mayusc = false;
        }

        // The lock has no flag of its own: this button's sprite is its state, and swichMayus reads
        // lockmayusBtn's sprite the same way.
        if (btn.sprite.Equals(letrasSel)){
            btn.sprite = letraUnsel;

            foreach (GameObject tecla in teclado)
            {
                tecla.GetComponentInChildren<Text>().text = tecla.GetComponentInChildren<Text>().text.ToLower();
            }

        } else {
            btn.sprite = letrasSel;

            foreach (GameObject tecla in teclado)
            {
                tecla.GetComponentInChildren<Text>().text = tecla.GetComponentInChildren<Text>().text.ToUpper();
            }
        }
    }

    public void swichMayus(Image btn){
        
        // Shift does nothing while the caps lock button shows its selected sprite.
        if (lockmayusBtn.sprite.Equals(letrasSel)){
            return;
        }

        if (mayusc){
            mayusc = false;
            btn.sprite = letraUnsel;

            foreach (GameObject tecla in teclado)
            {
                tecla.GetComponentInChildren<Text>().text = tecla.GetComponentInChildren<Text>().text.ToLower();
            }

        } else {
            mayusc = true;
            btn.sprite = letrasSel;

            foreach (GameObject tecla in teclado)
            {
                tecla.GetComponentInChildren<Text>().text = tecla.GetComponentInChildren<Text>().text.ToUpper();
            }
        }
    }

    public void acentoTocado(Image btn){
         if (acento){
            acento = false;
            btn.sprite = letraUnsel;
        } else {
            acento = true;
            btn.sprite = letrasSel;
        }
    }

    public void wrtting(GameObject pulsado){
        string letra = pulsado.GetComponentInChildren<Text>().text;

        // A pending accent applies to one key only and is cleared even when that key is not a
        // vowel; the label's case picks the accented form, e.g. A gives Á.
        if (acento){
            acentoBtn.sprite = letraUnsel;
            acento = false;

             if ((letra.Equals("a"))){
                letra = "á";
            }
             if ((letra.Equals("A"))){
                letra = "Á";
            }
             if ((letra.Equals("e"))){
                letra = "é";
            }
             if ((letra.Equals("E"))){
                letra = "É";
            }
             if ((letra.Equals("i"))){
                letra = "í";
            }
             if ((letra.Equals("I"))){
                letra = "Í";
            }
             if ((letra.Equals("o"))){
                letra = "ó";
            }
             if ((letra.Equals("O"))){
                letra = "Ó";
            }
             if ((letra.Equals("u"))){
                letra = "ú";
            }
             if ((letra.Equals("U"))){
                letra = "Ú";
            }
        }

        textoEscrito.text = textoEscrito.text + letra;

        // After one shifted key the labels go back to lowercase and the shift button is released.
        if (mayusc){
            foreach (GameObject tecla in teclado)
            {
                tecla.GetComponentInChildren<Text>().text = tecla.GetComponentInChildren<Text>().text.ToLower();
            }

            tbnMayus.sprite = letraUnsel;
            mayusc = false;
        }
    }

    public void wrtting(String letra) {

        // Appending stops once the text is longer than 160 characters, so a single-character
        // append can bring it to 161.
        if (textoEscrito.text.Length>160){
            return;
        }

         

        // Only the one-shot shift uppercases the passed string; the caps lock state is not
        // consulted here.
        if (mayusc){
            foreach (GameObject tecla in teclado)
            {
                tecla.GetComponentInChildren<Text>().text = tecla.GetComponentInChildren<Text>().text.ToLower();
            }

            tbnMayus.sprite = letraUnsel;
            mayusc = false;

            letra = letra.ToUpper();
        }

        textoEscrito.text = textoEscrito.text + letra;
    }

    public void borrarTodo() {
        textoEscrito.text = "";
    }

    public void borrar() {
        // Deleting also cancels a pending one-shot shift.
        if (mayusc){
            foreach (GameObject tecla in teclado)
            {
                tecla.GetComponentInChildren<Text>().text = tecla.GetComponentInChildren<Text>().text.ToLower();
            }

            tbnMayus.sprite = letraUnsel;
            mayusc = false;
        }

        // The length check keeps Remove from getting index -1 on an empty text.
        if (textoEscrito.text.Length > 0){
            textoEscrito.text = textoEscrito.text.Remove(textoEscrito.text.Length - 1, 1);
        }
    }

    public void toogleOption() {

        //Selector de imagenes/palabras.

        if (imageSel.gameObject.activeSelf){
            imageSel.gameObject.SetActive(false);

            palabras.SetActive(true);

            imagenes = false;

            imgBtn.sprite = textSpr;

        } else {
            imgBtn.sprite = imageSpr;

            imageSel.gameObject.SetActive(true);

            palabras.SetActive(false);

            imagenes = true;

            // The picture is loaded only when switching to images, showing the current
            // indexImages.
            loadImage();
        }
    }

    public void next(){
        if (imagenes){

            indexImages++;

            // Cycles 1..11: next takes 11 to 1, and prev takes 1 back to 11.
            if (indexImages > 11){
                indexImages = 1;
            }

            loadImage();

        } else {
            // In word mode both next and prev simply draw a fresh set of four words.
            pal1.text = palabros[0, UnityEngine.Random.Range(0, 10)];
            pal2.text = palabros[1, UnityEngine.Random.Range(0, 10)];
             pal3.text = palabros[2, UnityEngine.Random.Range(0, 10)];
             pal4.text = palabros[3, UnityEngine.Random.Range(0, 10)];
        }
    }

    public void prev(){
        if (imagenes){

            indexImages--;

            if (indexImages < 1){
                indexImages = 11;
            }

            loadImage();

        } else {
            pal1.text = palabros[0, UnityEngine.Random.Range(0, 10)];
            pal2.text = palabros[1, UnityEngine.Random.Range(0, 10)];
             pal3.text = palabros[2, UnityEngine.Random.Range(0, 10)];
             pal4.text = palabros[3, UnityEngine.Random.Range(0, 10)];
        }
    }

    public void loadImage(){

        // {0:0} writes the number without padding, e.g. 7.jpg or 11.jpg, under the shared
        // resources path rather than persistent storage.
        string path = GameState.Instance.ResourcesPath + "/Escritura/"+ String.Format("{0:0}", indexImages) +".jpg";
    
        // Loaded asynchronously; SetNativeSize resizes the picture to the texture's pixel size,
        // and a failed load keeps the old sprite.
        StartCoroutine(UtilitisScript.LoadTexture(path, (Texture2D _SpriteTexture) =>
        {
            if (_SpriteTexture != null) 
            {       
                imageSel.sprite = Sprite.Create(_SpriteTexture, new Rect(0, 0, _SpriteTexture.width, _SpriteTexture.height), new Vector2(0, 0));
                imageSel.SetNativeSize();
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
    
    public void print() {
        StartCoroutine(capturar());
    }

    IEnumerator capturar() {
        // The screen can only be read once the frame has been drawn.
        yield return new WaitForEndOfFrame();

        // Removing the old files first means the existence check in openCapture can only be met by
        // this capture's foto2.png.
        File.Delete(Application.persistentDataPath + "/foto1.png");

        File.Delete(Application.persistentDataPath + "/foto2.png");

        // p scales rectangles laid out for a 1080-pixel-tall screen: at 720 pixels p is 0.667, so
        // the first grab becomes about 453 by 158 pixels.
        float p = Screen.height / 1080.0f;

        float width = 680 * p;
        float height = 237 * p;

        // The rectangle is centred horizontally and, since screen pixels count from the bottom,
        // spans 686..923 reference units up; on 1920x1080 it starts at x 620.
        float startX = (Screen.width * (1/2f)) - (340 * p);
        float startY = 686 * p;

        Texture2D tex = new Texture2D((int)width, (int)height, TextureFormat.RGB24, false);

        Rect rec = new Rect(startX, startY, width, height);

        // ReadPixels copies from the drawn frame, so the rectangles must cover the
        // written text and the picture area as drawn.
        tex.ReadPixels(rec, 0, 0);
        tex.Apply();

        byte[] bytes = tex.EncodeToPNG();

        // The upper region goes to foto1.png; each texture is destroyed once encoded to release
        // it.
        File.WriteAllBytes(Application.persistentDataPath + "/foto1.png", bytes);
        Destroy(tex);

        // The second region, 1123 by 135 reference units starting 469 up, is wider and lower and
        // goes to foto2.png.
        width = 1123 * p;
        height = 135 * p;

        startX = (Screen.width * (1/2f)) - (561 * p);
        startY = 469 * p;

        Texture2D tex2 = new Texture2D((int)width, (int)height, TextureFormat.RGB24, false);

        rec = new Rect(startX, startY, width, height);

        tex2.ReadPixels(rec, 0, 0);
        tex2.Apply();

        bytes = tex2.EncodeToPNG();

        File.WriteAllBytes(Application.persistentDataPath + "/foto2.png", bytes);

        StartCoroutine(openCapture());

        Destroy(tex2);
    }    

    public IEnumerator openCapture() {
        UnityEngine.Debug.Log("openCapture()");

        // Polls once per frame until foto2.png exists before building the PDF.
        while (!File.Exists(Application.persistentDataPath+"/foto2.png")){
            yield return 0;
        }
        
        createPDF();
    }

    private void createPDF(){

        // A default iTextSharp document is an A4 page measured in points from the bottom-left
        // corner.
        iTextSharp.text.Document doc = new iTextSharp.text.Document();

        iTextSharp.text.pdf.PdfWriter writer = iTextSharp.text.pdf.PdfWriter.GetInstance(doc, new System.IO.FileStream(Application.persistentDataPath+"/imprimir.pdf", System.IO.FileMode.Create));

        doc.Open();
        iTextSharp.text.Paragraph paragraph = new iTextSharp.text.Paragraph();
        paragraph.Alignment = iTextSharp.text.Element.ALIGN_CENTER;

        iTextSharp.text.Image img1 = iTextSharp.text.Image.GetInstance("file://" + Application.persistentDataPath+"/foto1.png");
        // ScaleToFit keeps the aspect ratio: the 680:237 capture is width-bound, giving about 400
        // by 139 points placed at (100, 600).
        img1.ScaleToFit(400, 191.333333F);
        img1.SetAbsolutePosition(100F, 600F);
        doc.Add(img1);

        iTextSharp.text.Image img2 = iTextSharp.text.Image.GetInstance("file://" + Application.persistentDataPath+"/foto2.png");
        // The 1123:135 strip is also width-bound, about 540 by 65 points at (20, 500), below the
        // first image.
        img2.ScaleToFit(540, 72);
        img2.SetAbsolutePosition(20F, 500F);
        doc.Add(img2);
        
        doc.Close();

        String temp = "file:///" + Application.persistentDataPath + "/imprimir.pdf";
        UnityEngine.Debug.Log(temp);

        // The finished PDF is handed to the platform's default handler through a file URL with
        // spaces escaped.
        Application.OpenURL(temp.Replace(" ", "%20"));
    }
}
