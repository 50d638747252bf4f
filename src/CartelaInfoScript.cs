/*
 * Opens an info card by showing its background and scaling the card from zero to full size in 0.25
 * s. Closing shrinks it back and hides the background only when that tween completes.
 */
using UnityEngine;
using Pixelplacement;

public class CartelaInfoScript : MonoBehaviour
{

	public GameObject fondo;
	public GameObject cartela;
	void Start()
    {
        
    }

    public void showCartelaCartela()
    {
		fondo.SetActive(true);
		cartela.transform.localScale = Vector3.zero;
		Tween.LocalScale(cartela.transform, new Vector3(1,1,1), 0.25f, 0.0f, null, Tween.LoopType.None, null, null);
	}

	public void closeCartela()
 	{
			Tween.LocalScale(cartela.transform, Vector3.zero, 0.25f, 0.0f, null, Tween.LoopType.None, null, closeEnds);
	}

	 void closeEnds()
	{
		fondo.SetActive(false);
	}
}
