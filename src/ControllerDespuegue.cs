/*
 * Runs a word-spelling game of four rounds, each of four words drawn at random from the seven for
 * the player's level. Each word is shown as letter tiles whose playable letters start hidden, and
 * the player reveals them with keyboard buttons. Start picks the level's letters and locks the
 * keys, and fueraCartela starts the first round. createRonda fills palabrasRonda and moves the
 * progress bar and rocket. paintTarget builds the tiles for word index and flips its card, and
 * letraTocada judges each key press. The coroutines share nivel (rounds started) and index (word
 * in round); after four rounds a success panel appears and goBack leaves.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;
using UnityEngine.Networking;

public class ControllerDespuegue : MonoBehaviour {

    public Text title;
    /// <summary>
    /// Lets fueraCartela start the game only once, however often the info card is dismissed.
    /// </summary>
    private bool firstTime = true;

    public GameObject palanca;
    public GameObject prefabLetraPalabra;
    public GameObject parentPalabra;
    public GameObject exito;

    public Animator animPalanca;

    public Image imgPalabraAuxParaGarvezoAux;

    public List<GameObject> tecladoBotones;
    public List<GameObject> palabraBuscada;

    public NivelesDespegue palabras;

    /// <summary>
    /// 1-based position of the current word in palabrasRonda; 1 to 4 select a word, and 5 means the
    /// round's four words are solved.
    /// </summary>
    public int index;
    public int ronda;
    /// <summary>
    /// Rounds already started; it selects the round read from rondaDespegue before being
    /// incremented, and 4 or more ends the game.
    /// </summary>
    public int nivel;

    /// <summary>
    /// Letters the level lets the player guess: tiles for these start hidden and only keys showing
    /// them are enabled.
    /// </summary>
    private string[] abcdario;

    private string[] teclado;

    public string letras;

    public Image progreso;
    public GameObject cobete;
    private List<plabraDespegue> palabrasRonda;

    public AudioSource sonidoAciertoLetra;
    public AudioSource sonidoFalloLetra;
    public AudioSource sonidoAciertoPalabra;
    public AudioSource sonidoPalanca;
    public AudioSource mazoSoundAcertado;

    public CartelaInfoScript cartela;

    void Start()
    {
        title.text = GameState.Instance.ActiveUserLevel.ToString();
        cartela.showCartelaCartela();

        imgPalabraAuxParaGarvezoAux = null;
        palabraBuscada = new List<GameObject>();

        index = 1;

        teclado = new string[27] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "Ñ", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };


        // Each level adds letters to the previous one; levels 5 and 6 use the whole alphabet
        // including Ñ.
        switch (GameState.Instance.ActiveUserLevel)
        {
            default:
                break;
            case 1:
                abcdario = new string[5] { "A", "E", "I", "O", "U" };
                break;
            case 2:
                abcdario = new string[9] { "A", "E", "I", "O", "U", "P", "M", "L", "S" };
                break;
            case 3:
                abcdario = new string[15] { "A", "E", "I", "O", "U", "P", "M", "L", "S", "T", "D", "N", "F", "R", "H" };
                break;
            case 4:
                abcdario = new string[21] { "A", "E", "I", "O", "U", "P", "M", "L", "S", "T", "D", "N", "F", "R", "H", "C", "Q", "G", "B", "V", "Z" };
                break;
            case 5:
            case 6:
                abcdario = new string[27] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "Ñ", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };
                break;
        }

        // Keys stay locked until paintTarget sets up the first word.
        foreach (GameObject button in tecladoBotones)
        {
            button.GetComponent<Button>().interactable = false;
        }
        
    }

    public void fueraCartela() {

        if(firstTime){
            // Cached here because createRonda calls tocarPalanca, which needs this animator, right
            // after.
            animPalanca = palanca.GetComponent<Animator>();

            firstTime = false;
            StartCoroutine(createRonda(0.0f));
        }
    }

    /// <summary>
    /// Re-enables and brightens every key, then locks and dims to 25% alpha each key whose label is
    /// not in abcdario, so a new word starts with every allowed letter pressable again.
    /// </summary>
    private void disableTeclado()
    {

        foreach (GameObject button in tecladoBotones)
        {
            button.GetComponent<Button>().interactable = true;
            button.GetComponentInChildren<Text>().color = new Color(1, 1, 1, 1);
            button.GetComponent<Button>().image.color = new Color(1, 1, 1, 1);
            
        }

        foreach (GameObject button in tecladoBotones)
        {
            bool encontradoLetra = false;
            foreach(string letra in abcdario)
            {
                if(button.GetComponentInChildren<Text>().text.Equals(letra))
                {
                    encontradoLetra = true;
                }
            }

            if(!encontradoLetra)
            {
                button.GetComponent<Button>().interactable = false;
                button.GetComponentInChildren<Text>().color = new Color(1, 1, 1, 0.25f);
                button.GetComponent<Button>().image.color = new Color(1, 1, 1, 0.25f);
            }
        }

        
    }


    public IEnumerator createRonda(float delay) {


        //END GAME
        if(nivel >= 4)
        {

            mazoSoundAcertado.Play();
            yield return new WaitForSeconds(2.0f);
            progreso.fillAmount = 1;
            cobete.transform.localPosition = new Vector3(-179 + (nivel * 89.25f), cobete.transform.localPosition.y, cobete.transform.localPosition.z);


            exito.SetActive(true);
            Pixelplacement.Tween.Position(exito.transform, exito.transform.position, 1.5f, 6.5f, null, Pixelplacement.Tween.LoopType.None, null, goBack);


            
            yield break;
        }
        yield return new WaitForSeconds(delay);


        palabrasRonda = new List<plabraDespegue>();

        // Fisher–Yates shuffle of a round's seven word slots; taking the first four shuffled
        // indices means no word repeats within a round, and each round in the data must hold at
        // least seven words.
        int[] randomIdxs = new int[7] { 0, 1, 2, 3, 4, 5, 6 };

        for (int i = 0; i < randomIdxs.Length; i++)
        {
            //almacenar el valor en el i'esim posicion y barajar los siguientes 
            int temp = randomIdxs[i];
            int randomIndex = UnityEngine.Random.Range(i, randomIdxs.Length);
            randomIdxs[i] = randomIdxs[randomIndex];
            randomIdxs[randomIndex] = temp;

        }

        for (int i = 0; i < 4; i++) {
            Debug.Log("palabra " + palabras.niveles[GameState.Instance.ActiveUserLevel - 1].rondaDespegue[nivel].palabras[randomIdxs[i]].palabra);
            palabrasRonda.Add(palabras.niveles[GameState.Instance.ActiveUserLevel - 1].rondaDespegue[nivel].palabras[randomIdxs[i]]);
        }

        // Bar and rocket show rounds finished before this one: nivel 2 gives fill 0.5 and x = -179
        // + 2 × 89.25 = -0.5.
        progreso.fillAmount = (nivel*1.0f) / 4.0f;
        cobete.transform.localPosition = new Vector3(-179 + (nivel * 89.25f), cobete.transform.localPosition.y, cobete.transform.localPosition.z);

        // Incremented only after the data lookup, so the next call reads the following round.
        nivel++;

        tocarPalanca();

        StartCoroutine(paintTarget(5.5f));

    }



    /// <summary>
    /// Locks the keyboard, waits half the delay, then either ends the round (index above 4) or,
    /// after the other half, rebuilds the tiles for word index and flips its card.
    /// </summary>
    public IEnumerator paintTarget(float delay)
    {

        foreach (GameObject button in tecladoBotones)
        {
            button.GetComponent<Button>().interactable = false;
            
        }

        yield return new WaitForSeconds(delay/2.0f);

        // index passes 4 only after letraTocada solves the fourth word; the next round then starts
        // 2 s later with index back at 1.
        if (index > 4)
        {
            yield return new WaitForSeconds(delay / 2.0f);
            index = 1;
            mazoSoundAcertado.Play();
            StartCoroutine(createRonda(2.0f));
            imgPalabraAuxParaGarvezoAux = null;

        }
        else
        {

            foreach (GameObject y in palabraBuscada)
            {
                DestroyImmediate(y);
            }


            yield return new WaitForSeconds(delay / 2.0f);

            disableTeclado();


            palabraBuscada = new List<GameObject>();

            string palabra = palabrasRonda[index - 1].palabra;

            for (var c = 0; c < palabra.Length; c++)
            {

                char caracter = palabra[c];

                GameObject letraPalabra = Instantiate(prefabLetraPalabra);

                letraPalabra.GetComponentInChildren<Text>().text = caracter.ToString().ToUpper();

                // Allowed letters start invisible (Color.clear) and must be guessed; other
                // characters show from the start, so at level 1 "MESA" shows M and S and hides E
                // and A.
                bool exist = false;

                foreach(string letra in abcdario)
                {
                    if (caracter.ToString().ToUpper().Equals(letra))
                        exist = true;
                }

                if (exist)
                    letraPalabra.GetComponentInChildren<Text>().color = Color.clear;

                letraPalabra.transform.SetParent(parentPalabra.transform);
                letraPalabra.transform.localScale = Vector3.one;

                letraPalabra.SetActive(true);

                palabraBuscada.Add(letraPalabra);

            }


            // Words map to cards in reverse: word 1 uses cartaInstanciada4(Clone), word 4 uses
            // cartaInstanciada1(Clone).
            GameObject cartaFoto = GameObject.Find("cartaInstanciada" + (5 - index) + "(Clone)");
            loadImage(cartaFoto.GetComponent<prefabCarta>().foto);

            cartaFoto.GetComponent<Animator>().SetBool("voltear", true);

        }

    }

    /// <summary>
    /// Keeps the card image and fills it asynchronously with the current word's picture from
    /// ResourcesPath/&lt;level&gt;/nivel_&lt;level&gt;/&lt;imgPath&gt;.
    /// </summary>
    public void loadImage(Image imgPalabraAuxParaGarvezo)
    {

        imgPalabraAuxParaGarvezoAux = imgPalabraAuxParaGarvezo;

        string path = GameState.Instance.ResourcesPath + "/" + GameState.Instance.ActiveUserLevel + "/nivel_" + GameState.Instance.ActiveUserLevel + "/" + palabrasRonda[index - 1].imgPath;
        StartCoroutine(UtilitisScript.LoadTexture(path, (Texture2D _SpriteTexture) =>
        {

            if (_SpriteTexture != null)
            {
                // The sprite covers the whole texture with a bottom-left pivot; the image is then
                // sized to the texture's pixels and made opaque.
                imgPalabraAuxParaGarvezo.sprite = Sprite.Create(_SpriteTexture, new Rect(0, 0, _SpriteTexture.width, _SpriteTexture.height), new Vector2(0.0f, 0.0f));
                imgPalabraAuxParaGarvezo.SetNativeSize();
                imgPalabraAuxParaGarvezo.color = Color.white;
                imgPalabraAuxParaGarvezo.transform.localScale = Vector3.one;
            }
            else
            {
                Debug.Log("*** ATENCION!!! Error cargando la textura: " + palabrasRonda[index - 1].imgPath);
            }
        }));

    }



    /// <summary>
    /// The pressed key is disabled and dimmed so it counts once, every tile with that letter turns
    /// white, and the word is solved when no tile is left at Color.clear.
    /// </summary>
    public void letraTocada(GameObject option)
    {

        option.GetComponent<Button>().interactable = false;
        option.GetComponentInChildren<Text>().color = new Color(1, 1, 1, 0.25f);
        option.GetComponent<Button>().image.color = new Color(1, 1, 1, 0.25f);

        bool acierto = true;
        bool letraEncontrada = false;

        foreach (GameObject y in palabraBuscada)
        {

            if (y.GetComponentInChildren<Text>().text.Equals(option.GetComponentInChildren<Text>().text))
            {
                y.GetComponentInChildren<Text>().color = Color.white;
                letraEncontrada = true;
            }

            // Only tiles still exactly Color.clear block success; tiles shown from the start or
            // just revealed do not.
            if (y.GetComponentInChildren<Text>().color.Equals(Color.clear))
            {
                acierto = false;
            }

        }

        if (acierto)
        {

            GameObject cartaP = GameObject.Find("cartaInstanciada" + (5 - index) + "(Clone)");
            cartaP.GetComponent<Animator>().SetBool("acierto", true);


            // Advancing index before paintTarget makes it build the next word, or end the round
            // after the fourth.
            index++;
            

            StartCoroutine(paintTarget(3.85f));
            sonidoAciertoPalabra.Play();

        }else if(letraEncontrada)
        {
            sonidoAciertoLetra.Play();
        }
        else
        {
            sonidoFalloLetra.Play();
        }

    }


    /// <summary>
    /// Needs animPalanca, which fueraCartela sets before the first round.
    /// </summary>
    public void tocarPalanca()
    {
        animPalanca.SetTrigger("tocar");
        sonidoPalanca.Play();
    }

    public void goBack()
    {

        SceneManager.LoadScene("SelectorJuegosScene");

    }



}
