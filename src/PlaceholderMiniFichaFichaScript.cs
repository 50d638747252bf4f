/*
 * Fills in one thumbnail of the sheet picker. updateData sets the number label and the type
 * colour, then loads the "_min.jpg" image. goToFicha stores the chosen sheet and the visible
 * thumbnails in GameState and opens the viewer.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

//coger la imagen desde streaming asset
//pasar índice acutal al GameState

public class PlaceholderMiniFichaFichaScript : MonoBehaviour {

	public int fichaNum;

	public Image fondo;
	public Image triangulo;
	public Image miniFicha;
	public Text number;
	public TypeFicha myTypeFicha;

	public FichaFichaSelectorScript	parent;

	// Use this for initialization
	void Start () {

	}

	public IEnumerator updateData()
	{
		// On level 3 the label and the file number are shifted by one, so fichaNum 4 shows "5" and
		// loads "05_min.jpg".
		int adicional;
		if (GameState.Instance.ActiveUserLevel == 3)
			adicional = 1;
		else
			adicional = 0;

		number.text = (fichaNum + adicional).ToString();
		switch(myTypeFicha) 
		{	
		case TypeFicha.presentacion: 
				fondo.color = triangulo.color = new Color(65f/255f, 192f/255f, 240f/255f);
			break;
		
		
		case TypeFicha.discriminacion: 
				fondo.color = triangulo.color = new Color(231f/255f, 51f/255f, 49f/255f);
			break;
		
		case TypeFicha.auditiva: 
			fondo.color = triangulo.color = new Color(118f/255f, 133f/255f, 180f/255f);
			break;
		
		case TypeFicha.grafo: 
			fondo.color = triangulo.color = new Color(247f/255f, 167f/255f, 11f/255f);
			break;

		case TypeFicha.lectore: 
			fondo.color = triangulo.color = new Color(200f/255f, 211f/255f, 0f/255f);
			break;

		case TypeFicha.escritura: 
			fondo.color = triangulo.color = new Color(0f/255f, 158f/255f, 85f/255f);
			break;
		}
        //oadededo las miniaturas
        string path = GameState.Instance.ResourcesPath + '/' +
                        GameState.Instance.ActiveUserLevel + "/Fichas/" + string.Format("{00:00}", (fichaNum+adicional)) + "_min.jpg";

        // "{00:00}" pads to two digits, so level 2 with fichaNum 4 loads "2/Fichas/04_min.jpg".
        // The picker waits for this load to finish.
        yield return StartCoroutine (UtilitisScript.LoadTexture (path, (Texture2D _SpriteTexture) => {
            if (_SpriteTexture != null)
            {
                miniFicha.sprite = Sprite.Create(_SpriteTexture, new Rect(0, 0, _SpriteTexture.width, _SpriteTexture.height), new Vector2(0, 0));
                if (GameState.Instance.ActiveUserLevel != 3)
                {
                    // Outside level 3, a successful load lowers fichaNum by one, so 4 becomes 3.
                    // The viewer adds 1 back and opens "04.jpg". A failed load leaves fichaNum
                    // unchanged.
                    fichaNum--;
                }
			}
            else {
				
				Debug.Log ("*** ATENCION!!! Error cargando la textura: " + path);

			}
		}));
	}

	public void goToFicha()
	{
		GameState.Instance.ActiveUserIndex = fichaNum;
        GameState.Instance.Indexes = new List<int>();
        // Only thumbnails active at click time are added, in creation order, so the viewer pages
        // through the filtered set.
        foreach (GameObject gm in parent.listaFichasPintadas)
        {
            if (gm.activeSelf)
            {
                //aqui meter los que esten pintados
                GameState.Instance.Indexes.Add(gm.GetComponent<PlaceholderMiniFichaFichaScript>().fichaNum);
            }
        }
        SceneManager.LoadScene("FichaFichaScene");
	}
}
