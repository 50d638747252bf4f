/*
 * Holds the hooks for the star celebration: it translates the congratulation text to Catalan,
 * plays the star and praise sounds, and sets the Animator flag empezarAnimacion on the ship.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class animacionestrellas : MonoBehaviour
{
    public Animator nave;
    public Text muyBien;

    public AudioSource estrellas;
    public AudioSource bien;

    private void Start() {
        if (GameState.Instance.Languaje.Equals("CAT"))
        {
            muyBien.text = "ENHORABONA!";
        }
        
    }

    private void Update(){
    }

    public void sonidoestrella()
    {
        estrellas.Play();
    }

    public void animacionNave(){
      nave.SetBool("empezarAnimacion",true);  
    }

    public void bieen()
    {
        bien.Play();
    }
}
