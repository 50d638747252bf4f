/*
 * Drives one floating letter bubble of the letter-rain game. It wanders between random points
 * without stopping, and it shows its letter in the case chosen by its LluviaLetrasScript parent.
 * On a touch it asks that parent whether the letter is a target. A correct touch pops and hides
 * the bubble, and a wrong one only plays the failure sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Pixelplacement;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class BurbujaBanyoScript : MonoBehaviour
{
    public string letra;
    public Text minuscula;
    public Text mayuscula;
    public GameObject burbujaExplotada;
    public GameObject meteoritoDestruido;

    public AudioSource aciertoAudio;
    public AudioSource falloAudio;

    public Transform objetoPadre;

    public LluviaLetrasScript parent;


    // Start is called before the first frame update
    void Start()
    {
        move();
    }
    void move()
    {
        // Destinations are world points with x from -6.67 to 6.67, y from -4.2 to 2.9 and z fixed
        // at -5.
        float destinationX = UnityEngine.Random.Range(-6.67f,6.67f);
        float destinationY = UnityEngine.Random.Range(-4.2f,2.9f);
        // The integer overload of Random.Range excludes its upper bound, so the base is 3 or 4. It
        // is then scaled by distance over a random 2–4 divisor; for example 4 * 6 units / 3 = 8
        // seconds, which keeps the speed roughly even.
        float duration = UnityEngine.Random.Range(3,5);
        float distanciaApuntoDestino = Mathf.Sqrt(Mathf.Pow(gameObject.transform.position.x-destinationX,2) + Mathf.Pow(gameObject.transform.position.y-destinationY,2));

        duration = duration * distanciaApuntoDestino / UnityEngine.Random.Range(2f, 4f);
        // Passing move as the completion callback starts a new trip each time one ends, so the
        // bubble keeps moving.
        Tween.Position(gameObject.transform,new Vector3 (destinationX,destinationY,-5),duration, 0, null, Tween.LoopType.None, null, move);
    }
    public void updateLetra()
    {
        minuscula.text = letra.ToLower();
        mayuscula.text = letra.ToUpper();
    }

    /// <summary>
    /// Runs every frame, so a case switch in the parent shows at once on every bubble.
    /// </summary>
    void Update()
    {
        if (parent.isMay)
        {
            minuscula.gameObject.SetActive(false);
            mayuscula.gameObject.SetActive(true);
        }
        else
        {
            minuscula.gameObject.SetActive(true);
            mayuscula.gameObject.SetActive(false);
        }
    }

    public void tocado()
    {
        StartCoroutine(pressed());
    }

    private IEnumerator pressed()
    {
        // AQUÍ TOCAMOS LA LETRA EN EL PARENT PARA SABER SI ES ACERTADA O NO (EN LA FUNCIÓN checkBubble HICIMOS UN CHECK)
        if (parent.checkBubble(letra))
        {
                // checkBubble has already counted the hit before the 0.15 s pop delay, so the
                // round may advance while this bubble is still shrinking.
                burbujaExplotada.SetActive(true);

                // LE PLANTEE UN DELAY EN SEGUNDOS
                yield return new WaitForSeconds(.15f);

                // ACÁ COLOCAMOS SU TAMAÑO A 0
                gameObject.transform.localScale = new Vector3(0, 0, 0);
                
                aciertoAudio.Play();
                gameObject.SetActive(false);
        }
        else
        {
            falloAudio.Play();
        }
    }
}
