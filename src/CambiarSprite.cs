/*
 * On start, finds the object named Controller and asks its ControllerDespuegue component to load
 * an image into this object's Image; Cambiarsprite repeats that request whenever it is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class CambiarSprite : MonoBehaviour
{

    private Image imagen;
    private GameObject controller;
    private ControllerDespuegue script;

    // Start is called before the first frame update
    void Start()
    {
        controller = GameObject.Find("Controller");
        imagen = GetComponent<Image>();
        script = controller.GetComponent<ControllerDespuegue>();
        Cambiarsprite();
    }

    public void Cambiarsprite()
    {
        script.loadImage(GetComponent<Image>());
    }//cambiar Sprite
}
