/*
 * Runs the letter-rain game over five rounds. Each round shows a model letter and fills the screen
 * with 2 to 4 bubbles carrying it plus 4 to 6 decoys, and it ends once every matching bubble has
 * been touched. Start picks and shuffles the level's letters, showNewTarget builds each round, and
 * each bubble calls checkBubble on touch, which counts hits and starts the next round or the
 * closing splash. isMay is read every frame here and by every bubble to pick the case, while
 * index, aciertos and numAciertos hold the round state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Pixelplacement;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class LluviaLetrasScript : MonoBehaviour
{

    public Text title;

    public Text infoTxt;
    public Text enhorabuena;


    // PREFAB PARA LAS BURBUJAS
    public GameObject burbujaPrefab;


    //LETRA PARA LAS BURBUJAS EN MINÚSCULAS Y MAYÚSUCULAS
    public GameObject letraAmostrarMay;
    public GameObject letraAmostrarMin;


    public GameObject exitoBox;
    public GameObject parentBolas;

    /// <summary>
    /// Letters of the current level, shuffled in Start. Rounds use abcdario[index], so only the
    /// first five entries after shuffling are ever targets.
    /// </summary>
    string[] abcdario;

    /// <summary>
    /// Letters from earlier levels; above level 1 the first round's target is listaEjercicio[0]. It
    /// stays null on level 1, where that branch is never taken.
    /// </summary>
    string[] listaEjercicio;

    //EL INDICE
    int index = 0;

    //CUENTA LOS ACIERTOS DE LA LETRA ACTUAL
    int aciertos = 0;

    /// <summary>
    /// Number of target bubbles in the current round, 2 to 4, set in showNewTarget; checkBubble
    /// ends the round when aciertos reaches it.
    /// </summary>
    int numAciertos;

     // RECONOCE Mayysuculas y MINUSCULAS
    public bool isMay = true;
    public Sprite spriteMay;
    public Sprite spriteMin;
    public Image btnLetra;

public Image progreso;
public GameObject cobete;


public AudioSource pasoPantalla;
public CartelaInfoScript cartela;

    private void Start()
    {
        // The Catalan texts are only set for CAT, so other languages keep the scene's own texts;
        // an object named PLACE must exist for the lookup.
        if (GameState.Instance.Languaje.Equals("CAT"))
        {
            GameObject.Find("PLACE").GetComponent<Text>().text = "Pluja de lletres".ToUpper();
            infoTxt.text = "TOCA LES LLETRES QUE SÓN IGUALS QUE EL MODEL.".ToUpper();
            enhorabuena.text = "ENHORABONA!";
        }

        cartela.showCartelaCartela();

        index = 0;
        title.text = GameState.Instance.ActiveUserLevel.ToString();
        // Levels 5 and 6 share the same letters, and level 3's review list leaves out y in
        // Catalan.
        switch (GameState.Instance.ActiveUserLevel)
        {
            case 1:
                abcdario = new string[] { "a","e","i","o","u", "y"};
                break;
            case 2:
                abcdario = new string[] { "p","m","l","s","y"};
                listaEjercicio = new string[] {"a","e","i","o","u"};
                break;
            case 3:
                abcdario = new string[] { "t","d","n","f","r","h"};
                if (GameState.Instance.Languaje.Equals("CAT"))
                {
                    listaEjercicio = new string[] {"a","e","i","o","u","p","m","l","s"};
                }
                else
                {
                    listaEjercicio = new string[] {"a","e","i","o","u","y","p","m","l","s"};
                }
                break;
            case 4:
                abcdario = new string[] { "c","q","g","b","v","z"};
                listaEjercicio = new string[] {"a","e","i","o","u","y","p","m","l","s","t","d","n","f","r","h"};
                break;
            case 5:
            case 6:
                abcdario = new string[] { "j","x","k","ñ","w"};
                listaEjercicio = new string[] {"a","e","i","o","u","y","p","m","l","s","t","d","n","f","r","h","c","q","g","b","v","z","ç","l·l"};
                break;
        } 


        // shuffle list position trick
        for (int i = 0; i < abcdario.Length; i++) {
            string temp = abcdario[i];
            // Fisher–Yates shuffle: the integer Random.Range excludes its upper bound, so slot i
            // swaps with a random slot from i to the end, itself included, giving every order the
            // same chance.
            int randomIndex = UnityEngine.Random.Range(i, abcdario.Length);
            abcdario[i] = abcdario[randomIndex];
            abcdario[randomIndex] = temp;
        }

          // Level 1 has no review list, so only levels above 1 shuffle it.
          if(GameState.Instance.ActiveUserLevel > 1)
        {
            for (int i = 0; i < listaEjercicio.Length; i++) {
                string temp = listaEjercicio[i];
                int randomIndex = UnityEngine.Random.Range(i, listaEjercicio.Length);
                listaEjercicio[i] = listaEjercicio[randomIndex];
                listaEjercicio[randomIndex] = temp;
            }
        }

        // false skips the transition sound for the first round.
        StartCoroutine(showNewTarget(false));
    }


    /// <summary>
    /// Toggles the case shown by the model letter and by every bubble, together with the button
    /// sprite; the current sprite decides the new state.
    /// </summary>
    public void switchSpeed()
    {
        if(btnLetra.sprite.Equals(spriteMay)){
            btnLetra.sprite = spriteMin;
            isMay = false;
        }
        else
        {
        btnLetra.sprite = spriteMay; 
            isMay = true;
        }
    }

    /// <summary>
    /// Runs every frame, so a change of isMay shows at once without any further call.
    /// </summary>
    void Update()
    {
        if (isMay)
        {
            letraAmostrarMin.SetActive(false);
            letraAmostrarMay.SetActive(true);
        }
        else
        {
            letraAmostrarMin.SetActive(true);
            letraAmostrarMay.SetActive(false);
        }
    }

    /// <summary>
    /// Builds one round. With sonido true it first waits 0.5 s and plays the transition sound;
    /// every round then waits 1.9 s before clearing old bubbles and spawning new ones.
    /// </summary>
    IEnumerator showNewTarget(bool sonido)
    {

       // The bar fills by index/5, and the rocket moves 71.4 units per finished round from x =
       // -179. With index 3 the bar is 0.6 full and the rocket sits at -179 + 214.2 = 35.2.
       progreso.fillAmount = (float)index/5;
         cobete.transform.localPosition = new Vector3(-179+(index*71.4f),cobete.transform.localPosition.y,cobete.transform.localPosition.z);

       if(sonido){
        yield return new WaitForSeconds(.5f);
        pasoPantalla.Play();
       }

       yield return new WaitForSeconds(1.9f);
        aciertos=0;
        deleteAllBubbles();
        // The integer Random.Range excludes 5, so a round has 2, 3 or 4 target bubbles.
        numAciertos = UnityEngine.Random.Range(2, 5);

        Debug.Log("numAciertos: " + numAciertos);
        //GENERAR 1 BURBUJA ENTRE 2-4 VECES
        if (index == 0 && GameState.Instance.ActiveUserLevel > 1)
        {
             // Above level 1 the first round's model is a review letter from listaEjercicio; later
             // rounds use abcdario.
             letraAmostrarMin.GetComponent<Text>().text = listaEjercicio[index].ToLower();
             letraAmostrarMay.GetComponent<Text>().text = listaEjercicio[index].ToUpper();

            for(int i = 0; i < numAciertos; i++)
            {
                GameObject icon = Instantiate(burbujaPrefab);
                icon.GetComponent<BurbujaBanyoScript>().parent = this;
                icon.GetComponent<BurbujaBanyoScript>().letra = listaEjercicio[index];
                icon.GetComponent<BurbujaBanyoScript>().updateLetra();
                // worldPositionStays true keeps the world transform on reparenting, so scale and
                // local position are set again afterwards.
                icon.transform.SetParent(parentBolas.transform, true);
                icon.transform.localScale = Vector3.one; // localscale changes with canvas ¿?

                // Above level 4 each bubble gets a random uniform size from half to full scale.
                if(GameState.Instance.ActiveUserLevel > 4)
                {
                    float aleaScale = UnityEngine.Random.Range(.5f,1f);
                    icon.transform.localScale = new Vector3(aleaScale,aleaScale,1);
                }

                // Start position in parentBolas local units, x from -629 to 628 and y from -449 to
                // 388; the bubble's own move takes over from there.
                icon.transform.localPosition = new Vector3(UnityEngine.Random.Range(-629,629),UnityEngine.Random.Range(-449,389),-5);

                icon.SetActive(true);         
            }

            // GENERAR 1 BURBUJAS ENTRE 4-6 VECES
            for (int i = 0, senuelos = UnityEngine.Random.Range(4,7); i < senuelos; i++) {
                // Random.Range(4,7) is drawn once when the loop starts and gives 4, 5 or 6 decoys.
                GameObject icon = Instantiate(burbujaPrefab);
                icon.GetComponent<BurbujaBanyoScript>().parent = this;
                icon.transform.SetParent(parentBolas.transform, true);
                icon.transform.localScale = Vector3.one; // LE DAMOS SU VALOR TAMAÑO COMO 1 ESTANDAR
                    // HACEMOS DE NUEVO EL RANDOM PARA LAS BURBUJAS RESTANTES
                if(GameState.Instance.ActiveUserLevel > 4)
                {
                    float aleaScale = UnityEngine.Random.Range(.5f,1f);
                    icon.transform.localScale = new Vector3(aleaScale,aleaScale,1);
                }

                icon.transform.localPosition = new Vector3(UnityEngine.Random.Range(-629,629),UnityEngine.Random.Range(-449,389),-5);
                icon.SetActive(true);
                int ale = 0;
                do {
                    ale = UnityEngine.Random.Range(0, abcdario.Length);
                } while(ale == index);
                icon.GetComponent<BurbujaBanyoScript>().letra = listaEjercicio[ale];
                icon.GetComponent<BurbujaBanyoScript>().updateLetra();
                icon.SetActive(true);
            }
        }
        else
        {
             // Later rounds, and every round on level 1, use the shuffled level letters.
             letraAmostrarMin.GetComponent<Text>().text = abcdario[index].ToLower();
             letraAmostrarMay.GetComponent<Text>().text = abcdario[index].ToUpper();

            //GENERAR ENTRE 2-4 BURBUJAS DE LA LETRA
            for(int i = 0; i < numAciertos; i++)
            {
                GameObject icon = Instantiate(burbujaPrefab);
                icon.GetComponent<BurbujaBanyoScript>().parent = this;
                icon.GetComponent<BurbujaBanyoScript>().letra = abcdario[index];
                icon.GetComponent<BurbujaBanyoScript>().updateLetra();
                icon.transform.SetParent(parentBolas.transform, true);
                icon.transform.localScale = Vector3.one;

                // AHORA REALICE UN RANDOM ESCALA PRA LAS BURBUJAS DEL NIVEL 5, PARA PONERLA UN POCO DIFICIL
                if(GameState.Instance.ActiveUserLevel > 4)
                {
                    float aleaScale = UnityEngine.Random.Range(.5f,1f);
                    icon.transform.localScale = new Vector3(aleaScale,aleaScale,1);
                }


                icon.transform.localPosition = new Vector3(UnityEngine.Random.Range(-629,629),UnityEngine.Random.Range(-449,389),-5);
                icon.SetActive(true);                                   
                        }
            // GENERAR 1 BURBUJAS entre 4-6
            for (int i = 0, senuelos = UnityEngine.Random.Range(4,7); i < senuelos; i++) {
                GameObject icon = Instantiate(burbujaPrefab);
                icon.GetComponent<BurbujaBanyoScript>().parent = this;
                icon.transform.SetParent(parentBolas.transform, true);
                icon.transform.localScale = Vector3.one;

                   
                if(GameState.Instance.ActiveUserLevel > 4)
                {
                    float aleaScale = UnityEngine.Random.Range(.5f,1f);
                    icon.transform.localScale = new Vector3(aleaScale,aleaScale,1);
                }


                icon.transform.localPosition = new Vector3(UnityEngine.Random.Range(-629,629),UnityEngine.Random.Range(-449,389),-5);
                icon.SetActive(true);
                int ale = 0;
                do {
                    // Redraws until the index differs from the round's, so with distinct letters a
                    // decoy never matches the target. For shuffled {"d","t","n","f","r","h"} at
                    // index 1, the decoys come from d, n, f, r and h.
                    ale = UnityEngine.Random.Range(0, abcdario.Length);
                } while(ale == index);
                icon.GetComponent<BurbujaBanyoScript>().letra = abcdario[ale];
                icon.GetComponent<BurbujaBanyoScript>().updateLetra();
                icon.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Called by a bubble on touch and returns true for the current model letter, which makes that
    /// bubble pop. Each hit adds to aciertos, and when it reaches numAciertos the round ends. After
    /// the fifth round the bar is filled and callSplash starts; otherwise the next round is built
    /// with its sound.
    /// </summary>
    public bool checkBubble(string letraBub)
    {
        // Uses the same round rule as showNewTarget, so the check matches the letter on screen.
        if (index == 0 && GameState.Instance.ActiveUserLevel > 1)
        {  
            if (letraBub.Equals(listaEjercicio[index]))
            {
                // NUMERO ACIERTOS ESTA EN EL METODO showNewTarget
                {
                    aciertos++;
                    if(aciertos == numAciertos)
                    {
                        index++;
                        if(index == 5)
                        {
                        progreso.fillAmount = 1;
                        // At index 5 the rocket reaches -179 + 5 * 71.4 = 178, the end of the bar.
                        cobete.transform.localPosition = new Vector3(-179+(index*71.4f),cobete.transform.localPosition.y,cobete.transform.localPosition.z);
                            StartCoroutine(callSplash());
                        }
                        else
                        {
                            StartCoroutine(showNewTarget(true));
                        }
                    }
                }
                return true;
            }
            return false;
        }
        // After the fifth round the game is over: a bubble left on screen matches nothing.
        if (index < 5 && letraBub.Equals(abcdario[index]))
        {
            // NUMERO ACIERTOS ESTA EN EL METODO showNewTarget
            {
                aciertos++;
                if(aciertos == numAciertos)
                {
                    index++;
                    if(index == 5)
                    {
                        progreso.fillAmount = 1;
                        cobete.transform.localPosition = new Vector3(-179+(index*71.4f),cobete.transform.localPosition.y,cobete.transform.localPosition.z);
                        StartCoroutine(callSplash());
                    }
                    else
                    {
                        StartCoroutine(showNewTarget(true));
                    }
                }
            }
            return true;
            }
            return false;
    }

    /// <summary>
    /// Clears the board after 0.75 s and shows the success box. A tween to the box's own position
    /// then acts as an 8 s timer (6.5 s delay plus 1.5 s duration), and its completion returns to
    /// the game selector.
    /// </summary>
    IEnumerator callSplash()
    {
        yield return new WaitForSeconds(.75f);
        deleteAllBubbles();
        exitoBox.SetActive(true);
        Tween.Position(exitoBox.transform,exitoBox.transform.position, 1.5f, 6.5f, null, Tween.LoopType.None, null, goBack);
        
    }

    /// <summary>
    /// Finds bubbles by their instance name Burbuja(Clone) and destroys them one at a time until
    /// the search finds none; this depends on the prefab being named Burbuja.
    /// </summary>
    void deleteAllBubbles()
    {
        do
        {
            DestroyImmediate(GameObject.Find("Burbuja(Clone)"));
        } while (GameObject.Find("Burbuja(Clone)")); 
    }

    public void goBack()
    {
        SceneManager.LoadScene("SelectorJuegosScene");
    }

}
