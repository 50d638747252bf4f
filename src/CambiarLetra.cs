/*
 * Handles one letter tile of the upper/lower-case game. A tap plays the tile's sound and spawns a
 * star animation, and 0.2 seconds later it flips the letter's case and swaps the star sprite and
 * colour. Maysuculas creates each tile, assigns sound and parent, and hides the star with
 * ocultarEstrella; MostrarSprite shows it again in green. A static flag shared by all tiles
 * ignores every tap for half a second after an accepted one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CambiarLetra : MonoBehaviour
{
    public Sprite estrellaMay;
    public Sprite estrellaMin;
    public Image estrella;
    public Maysuculas parent;
    public GameObject EstrellaMayAnimacion;
    public GameObject EstrellaMinAnimacion;
    public GameObject texto;

    public AudioClip sound;

    /// <summary>
    /// Static, so the lock started by one tile also blocks taps on every other tile until
    /// volverApulsar clears it.
    /// </summary>
    public static bool pulsar = false;

    public void ocultarEstrella()
    {
        texto.SetActive(false);
        estrella.color = new Color(0, 0, 0, 0);
    }

    public void cambioLetra()
    {
        if(pulsar == false)
        {
            // — CONFIGURE EL SONIDO
            parent.reproductorDeLetras.clip = sound;
            // The clip is set on the shared player just before playing, so each tap plays this
            // tile's own sound.
            parent.reproducirSonido();

            //  EVITE CAMBIOS REPETIDOS SI PULSACIONES RÁPIDAS
            pulsar = true;
            StartCoroutine(volverApulsar());
    
            // — DETECTE SI LA LETRA ACTUAL ES MAYÚSCULA
            bool mayuscula = char.IsUpper(gameObject.GetComponentInChildren<Text>().text[0]);
    
            // — SE ALTERNA O LA MINÚSCULA O MAYÚSCULA DE LA LETRA
            if (mayuscula == true)
            {
                // Started by name; the case is read again inside it after its delay, when the text
                // is flipped.
                StartCoroutine("CambiarSprite");
                // Orange with alpha 0 keeps the star invisible while the animation plays, until
                // CambiarSprite restores full alpha.
                estrella.color = new Color(1, 0.6f, 0, 0);
                
                // GENERAR UN EFECTO DE ANIMACION PINTANDO INSTANCIA DE EstrellaMay
                GameObject EstrellaMayAnim = Instantiate(EstrellaMayAnimacion, transform.position, transform.rotation);
                // Parented to the tile and reset to scale 1 so the animation sits over the letter
                // at its size.
                EstrellaMayAnim.transform.SetParent(this.transform);
                EstrellaMayAnim.transform.localScale = Vector3.one;
            }
            else
            {
                StartCoroutine("CambiarSprite");
                estrella.color = new Color(1, 0.6f, 0, 0);

                // VERSIÓN MINÚSCULA DE LO ANTERIOR
                GameObject EstrellaMinAnim = Instantiate(EstrellaMinAnimacion, transform.position, transform.rotation);
                EstrellaMinAnim.transform.SetParent(this.transform);
                EstrellaMinAnim.transform.localScale = Vector3.one;
            }
        }
    }


    public IEnumerator volverApulsar()
    {
        yield return new WaitForSeconds(0.5f);
        pulsar = false;
    }

    /// <summary>
    /// Reads the first character, so the tile's Text must be non-empty. An upper-case letter
    /// becomes lower case with the orange estrellaMin star; otherwise it becomes upper case with
    /// the green estrellaMay star.
    /// </summary>
    public IEnumerator CambiarSprite()
    {
        yield return new WaitForSeconds(0.2f);
        bool mayuscula = char.IsUpper(gameObject.GetComponentInChildren<Text>().text[0]);
        if (mayuscula == true)
        {
            gameObject.GetComponentInChildren<Text>().text = gameObject.GetComponentInChildren <Text>().text.ToLower();
            estrella.color = new Color(1, 0.6f, 0, 1);
            estrella.sprite = estrellaMin;
        }
        else
        {
            gameObject.GetComponentInChildren<Text>().text = gameObject.GetComponentInChildren<Text>().text.ToUpper();
            estrella.color = new Color(0, 1, 0, 1);
            estrella.sprite = estrellaMay;

        }

    }

    public void MostrarSprite()
    {
        estrella.color = new Color(0, 1, 0, 1);
        texto.SetActive(true);
    }
}
