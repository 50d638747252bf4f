/*
 * Runs a drag-and-drop matching game of five screens, in which each card carrying a letter or
 * syllable must be dropped on the picture whose hidden sound it matches. Start sets the
 * instruction texts by language and level, then shuffles orden. showNewTarget builds each screen:
 * ordenaLetras picks the letters, the placeholders load their data one after another, and the
 * cards get the letters in a fresh shuffle. checkLetra judges each drop against the placeholder
 * under the dragged card. It counts correct matches in aciertos and advances index, and after the
 * last screen callSplash shows the success box before goBack returns to the game selector.
 */
using Pixelplacement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SonidosDiferentesScript : MonoBehaviour {

	public Text title;
	public Text letraArrastrar;
	public Text textoInfo;
	public Text enhorabuena;

	/// <summary>
	/// Letters for the current screen, rebuilt by ordenaLetras on every screen and cut down to
	/// imagesNum entries.
	/// </summary>
	private string[] abcdario;
	/// <summary>
	/// Shuffled numbers; orden[index] is appended to every letter of screen index to form the key
	/// the placeholders load, and levels 4 to 6 repeat the value 1.
	/// </summary>
	private int [] orden;
	/// <summary>
	/// Screens completed so far, from 0 up to numPantallas; it drives the progress bar and the
	/// rocket's x position.
	/// </summary>
	private int index;
	/// <summary>
	/// Correct drops on the current screen, reset to 0 by showNewTarget.
	/// </summary>
	private int aciertos;
	private int numPantallas;

	public GameObject exitoBox;
	public GameObject arrastrable;

	public Sprite normalSpr;
	public Sprite successSpr;

	public Image progreso;
	public GameObject cobete;

	public GameObject img1;
	public GameObject img2;
	public GameObject img3;
	public GameObject img4;
	public GameObject img5;

	public List<GameObject> imgs;
	public List<GameObject> placeholdersImages;
	public List<GameObject> letrasArrastrables;

	public AudioSource sndAcierto;
	public AudioSource sndFallo;
	public AudioSource sndPop;
	public AudioSource sonioPaseROnda;

	public CartelaInfoScript cartela;

	// Use this for initialization
	void Start () 
	{
		// Both level branches set the same Catalan texts; they differ only in the Spanish
		// instruction.
		if(GameState.Instance.ActiveUserLevel == 1)
		{
			if (GameState.Instance.Languaje.Equals("CAT"))
			{
				enhorabuena.text = "ENHORABONA!";
				GameObject.Find("PLACE").GetComponent<Text>().text = "sons diferents".ToUpper();
				textoInfo.text = "Pitja damunt les imatges per arribar els noms dels elements. Arrossega les targetes dels sons a les fotografies en què sonen.";
			}
			else
			{
				textoInfo.text = "Pulsa sobre las fotografías para oír los nombres. Arrastra la letra inicial a la fotografía donde suena.";
			}
		}
		else
		{
			if (GameState.Instance.Languaje.Equals("CAT"))
			{
				enhorabuena.text = "ENHORABONA!";
				GameObject.Find("PLACE").GetComponent<Text>().text = "sons diferents".ToUpper();
				textoInfo.text = "Pitja damunt les imatges per arribar els noms dels elements. Arrossega les targetes dels sons a les fotografies en què sonen.";
			}
			else
			{
				textoInfo.text = "Pulsa sobre las fotografías para oír los nombres. Arrastra las tarjetas de los sonidos a las fotografías donde suenan.";
			}
		}


		cartela.showCartelaCartela();

		index = 0;
		title.text = GameState.Instance.ActiveUserLevel.ToString();
		numPantallas = 5;

		// Level 3 has no case below and keeps these five values; only the first numPantallas
		// entries are read, because index never goes past 5.
		orden = new int [] {1,2,3,4,5};

		switch (GameState.Instance.ActiveUserLevel)
		{
			case 1:
			orden = new int [] {1,2,3,4,5,6};
			break;

			case 2:
			orden = new int [] {1,2,3,4,5,6,7};
			break;

			// Levels 4 to 6 move each card's Text up 20 units from where it is; this happens once,
			// in Start.
			case 4:
			orden = new int [] {1,2,1,4,3};
			foreach(GameObject g in letrasArrastrables)
			{
				g.GetComponentInChildren<Text>().gameObject.GetComponent<RectTransform>().transform.localPosition = new Vector3
				(
					g.GetComponentInChildren<Text>().gameObject.GetComponent<RectTransform>().transform.localPosition.x,
					g.GetComponentInChildren<Text>().gameObject.GetComponent<RectTransform>().transform.localPosition.y + 20,
					0
				);
			}
			break;

			case 5:
			orden = new int [] {1,2,1,4,3};
			foreach(GameObject g in letrasArrastrables)
			{
				g.GetComponentInChildren<Text>().gameObject.GetComponent<RectTransform>().transform.localPosition = new Vector3
				(
					g.GetComponentInChildren<Text>().gameObject.GetComponent<RectTransform>().transform.localPosition.x,
					g.GetComponentInChildren<Text>().gameObject.GetComponent<RectTransform>().transform.localPosition.y + 20,
					0
				);
			}
			break;

			case 6:
			orden = new int [] {1,2,1,4,3};
			foreach(GameObject g in letrasArrastrables)
			{
				g.GetComponentInChildren<Text>().gameObject.GetComponent<RectTransform>().transform.localPosition = new Vector3
				(
					g.GetComponentInChildren<Text>().gameObject.GetComponent<RectTransform>().transform.localPosition.x,
					g.GetComponentInChildren<Text>().gameObject.GetComponent<RectTransform>().transform.localPosition.y + 20,
					0
				);
			}
			break;
		}

		// Fisher-Yates shuffle: slot t swaps with a random r from t to Length-1, because the int
		// Random.Range excludes its maximum. For {1,2,3}, t=0 picks r among 0, 1 and 2.
		for (int t = 0; t < orden.Length; t++)
		{
			int tmp = orden[t];
			int r = Random.Range(t, orden.Length);
			orden[t] = orden[r];
			orden[r] = tmp;
		}

		StartCoroutine(showNewTarget(false));
	}

	/// <summary>
	/// Correct drops needed per screen and letters kept per screen; level 2 lowers it to 4 inside
	/// ordenaLetras, and nothing here raises it again.
	/// </summary>
	private int imagesNum = 5;

	/// <summary>
	/// Picks the level's letter set, shuffles it and keeps the first imagesNum entries; for a level
	/// outside 1 to 6, abcdario keeps its previous value, which is null on the first screen.
	/// </summary>
	private void ordenaLetras()
	{
		switch (GameState.Instance.ActiveUserLevel)
		{
			case 1:
			abcdario = new string [] {"A","E","I","O","U"};
			break;

			case 2:
			imagesNum = 4;
			abcdario = new string [] {"P","M","L","S"};
			break;

			case 3:
			abcdario = new string [] {"T","D","N","F","R", "- r -"};
			break;

			case 4:
			abcdario = new string [] {"ca", "co", "cu", "que", "qui","ga", "go", "gu", "gue", "gui", "- r -", "ce", "ci", "b", "v", "za", "zo", "zu"};
			break;

			case 5:
			abcdario = new string [] {"j","ge", "gi", "ll", "ñ", "y", "ch", "x", "k", "w", "güe", "güi"};
			break;

			case 6:
			abcdario = new string [] {"pr","pl" , "br","cr" , "cl", "gr", "gl", "fr", "fl", "tr", "dr"};
			break;

		}

		for (int t = 0; t < abcdario.Length; t++)
		{
			string tmp = abcdario[t];
			int r = Random.Range(t, abcdario.Length);
			abcdario[t] = abcdario[r];
			abcdario[r] = tmp;

		}

		// Level 4 shuffles 18 syllables and keeps 5; level 2 keeps all 4. Every set must hold at
		// least imagesNum entries.
		string [] temporal = new string[imagesNum];

		for (int i = 0; i < imagesNum; i++)
		{
			temporal[i] = abcdario[i];

		}


		abcdario = temporal;

	}

	/// <summary>
	/// With espera true, used between screens, it waits 0.9 s, plays the round sound and waits 1.6
	/// s more before building the screen.
	/// </summary>
	private IEnumerator showNewTarget(bool espera)
	{
		if(espera)
		{
			yield return new WaitForSeconds(0.9f);

			sonioPaseROnda.Play();
			yield return new WaitForSeconds(1.6f);
		}

		ordenaLetras();

		aciertos = 0;

		// For example, index 2 fills the bar to 2/5 = 0.4.
		progreso.fillAmount = index / (numPantallas * 1f);

		// Rocket x is -179 + index*71.4; index 5 gives 178.
		cobete.transform.localPosition = new Vector3(-179+(index*71.4f), cobete.transform.localPosition.y, cobete.transform.localPosition.z);

		yield return new WaitForSeconds(.5f);

		// Sets images back to the normal sprite and makes cards orange and draggable again,
		// undoing the marks left by the previous screen.
		foreach(GameObject g in imgs)
		{
			g.GetComponent<Image>().sprite = normalSpr;
			g.GetComponent<Image>().SetNativeSize();
		}

		foreach(GameObject g in letrasArrastrables)
		{
			g.GetComponentInParent<Image>().color = new Color (255/255f,155/255f,64/255f);
			g.GetComponent<Text>().raycastTarget = true;
		}

		// Works on a copy; this first shuffle decides which letter each placeholder gets.
		string[] abcdarioRandom = new string[abcdario.Length];
		abcdario.CopyTo(abcdarioRandom, 0);

		for (int t = 0; t < abcdarioRandom.Length; t++)
		{
			string tmp = abcdarioRandom[t];
			int r = Random.Range(t, abcdarioRandom.Length);
			abcdarioRandom[t] = abcdarioRandom[r];
			abcdarioRandom[r] = tmp;
		}


		// Placeholder i gets the letter plus the screen's number, e.g. "P" and 3 give "P3", and
		// letraControl gets the bare letter used to judge drops; each loadData finishes before the
		// next starts.
		for(int  i = 0; i < placeholdersImages.Count; i++)
		{
			placeholdersImages[i].GetComponent<ImagenSonidosDiferentesScript>().letra = abcdarioRandom[i] + orden[index].ToString();

			placeholdersImages[i].GetComponent<ImagenSonidosDiferentesScript>().letraControl = abcdarioRandom[i];
			
			yield return StartCoroutine(placeholdersImages[i].GetComponent<ImagenSonidosDiferentesScript>().loadData());
		}


		// A second shuffle gives the cards an order of their own, picked apart from the order of
		// the pictures.
		for (int t = 0; t < abcdarioRandom.Length; t++)
		{
			string tmp = abcdarioRandom[t];
			int r = Random.Range(t, abcdarioRandom.Length);
			abcdarioRandom[t] = abcdarioRandom[r];
			abcdarioRandom[r] = tmp;
		}

		// The cards need at least as many letters as there are cards; each card is handed this
		// object as its parent.
		for(int i = 0; i < letrasArrastrables.Count; i++)
		{
			letrasArrastrables[i].GetComponent<Text>().text = abcdarioRandom[i];
			letrasArrastrables[i].GetComponent<ArrastrableSonidosDiferentesScript>().parent = this;
		}
	}

	/// <summary>
	/// Takes the placeholder whose rectangle holds the dragged card's local position; if several
	/// do, the last one in the list wins.
	/// </summary>
	public void checkLetra(PointerEventData point)
	{
		GameObject sobre = null;

		foreach(GameObject im in placeholdersImages)
		{
			if(IsPointInRT(arrastrable.transform.localPosition, im.GetComponent<RectTransform>()))
			{
				sobre = im;

				Debug.Log("sobre " + sobre.GetComponent<ImagenSonidosDiferentesScript>().letraControl);
			}
		}

		if(sobre != null)
		{
			if(arrastrable.GetComponentInChildren<Text>().text.Equals(sobre.GetComponent<ImagenSonidosDiferentesScript>().letraControl))
			{
				sndAcierto.Play();
				sobre.GetComponent<ImagenSonidosDiferentesScript>().parteAcambiar.sprite = successSpr;
				// Turns every card with the matched text green and stops its raycasts, so it can't
				// be dragged again this screen.
				foreach(GameObject g in letrasArrastrables)
				{
					if(g.GetComponent<Text>().text.Equals(arrastrable.GetComponentInChildren<Text>().text))
					{
						g.GetComponentInParent<Image>().color = new Color (150/255f,193/255f,31/255f);
						g.GetComponent<Text>().raycastTarget = false;
					}
				}
				aciertos++;

				// After imagesNum correct drops, the screen is done; the fifth finished screen
				// ends the game, and the others load the next screen after the pause.
				if(aciertos == imagesNum)
				{
					index++;

					if(index == numPantallas)
					{
						StartCoroutine(callSplash());
					}
					else
						StartCoroutine(showNewTarget(true));
				}
			}
			else
			{
				// A wrong card shakes the picture by 5 units on x and y for 0.5 s and plays the
				// fail sound.
				Tween.Shake(sobre.transform, new Vector3(sobre.transform.localPosition.x, sobre.transform.localPosition.y, 0), new Vector3(5,5,0), 0.5f, 0f, Tween.LoopType.None, null, null, true);
				sndFallo.Play();
			}
		}
		else
		{
			// A drop that misses every picture only plays the pop sound.
			sndPop.Play();
		}
	}

	/// <summary>
	/// Treats anchoredPosition as the rectangle's centre, with inclusive edges: anchored x 100 and
	/// width 80 accept x from 60 to 140.
	/// </summary>
	private bool IsPointInRT( Vector2 point, RectTransform rt )
	{
		Rect rect = rt.rect;

		float leftedge = rt.anchoredPosition.x - rect.width/2;
		float rightedge = rt.anchoredPosition.x + rect.width/2;

		float topEdge = rt.anchoredPosition.y + rect.height / 2;
		float bottomEdge = rt.anchoredPosition.y - rect.height / 2;

		if( point.x >= leftedge && point.x <=  rightedge && point.y >= bottomEdge && point.y <= topEdge)
			return true;

		return false;
	}

	/// <summary>
	/// Draws the bar at 5/5 = 1 and moves the rocket to its last step, waits 0.75 s, then tweens
	/// the success box to its own current position, which holds it on screen until goBack runs on
	/// completion.
	/// </summary>
	private IEnumerator callSplash()
	{
		progreso.fillAmount = index / (numPantallas * 1f);

		cobete.transform.localPosition = new Vector3(-179+(index*71.4f), cobete.transform.localPosition.y, cobete.transform.localPosition.z);

		yield return new WaitForSeconds(0.75f);

		exitoBox.SetActive(true);
		Tween.Position(exitoBox.transform, exitoBox.transform.position, 1.5f, 5.5f, null, Tween.LoopType.None, null, goBack, true);
	}

	public void goBack()
	{
		SceneManager.LoadScene("SelectorJuegosScene");
	}
}
