/*
 * Plays numGestos illustrated gestures one at a time, each as a looping slideshow of two to four
 * frames. loadImages highlights the gesture in the carousel, sets the buttons and frame times,
 * loads the pictures from ResourcesPath/GestosAnimados, picks the sounds and then calls
 * startAnimation. The frames chain through tween completion callbacks. startAnimation,
 * endAnimation, endAnimation2 and endAnimation3 each show one picture and schedule the next, and
 * the chain returns to startAnimation. Navigation stops running coroutines and tweens before
 * loading another gesture.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Pixelplacement;

public class GestosAnimadosScript : MonoBehaviour
{
    public Text title;
    public Text indexlbl;
    public Text infoText;

    public Image img1;
    public Image img2;
    public Image img3;
    public Image img4;
    public Sprite vel1;
    public Sprite vel2;
    public Image btnSpeed;
    public GameObject prev;
    public GameObject next;
    public AudioSource snd1;
    public AudioSource snd2;

    /// <summary>
    /// index is 1-based: gesture 1 uses carrousel[0] and the files 1_1.png, 1_2.png and so on.
    /// </summary>
    private int index = 1;
    /// <summary>
    /// Holds 1 or 2. Every frame duration is divided by it, so speed 2 plays twice as fast.
    /// </summary>
    private int speed = 1;

    public List<Image> carrousel;
    public Sprite imgSel;
    public Sprite imgUnsel;

	public CartelaInfoScript cartela;

    int numGestos = 10;
    /// <summary>
    /// Per-frame durations in seconds, reset for each gesture in loadImages.
    /// </summary>
    float time = 3;
    float time2 = 3;
    float time3 = 3;
    /// <summary>
    /// Holds the sprites made for the gesture on screen, kept so the next loadImages can destroy
    /// the ones it replaces.
    /// </summary>
    List<Sprite> cargados = new List<Sprite>();

    public AudioClip five;
    public AudioClip fiveSecond;
    public AudioClip seven;
    public AudioClip sevenSecnd; 
    public AudioClip ten;


    void Start()
    {
        if(GameState.Instance.Languaje.Equals("CAT"))
        {
            GameObject.Find("PLACE").GetComponent<Text>().text = "GESTOS ANIMATS".ToUpper();
            infoText.text = "IMITA ELS GESTOS. HO POTS FER MÉS A POC A POC O MÉS DE PRESSA.".ToUpper();
        }

		cartela.showCartelaCartela();

        title.text = GameState.Instance.ActiveUserLevel.ToString();
        prev.GetComponent<Button>().interactable = false;

        StartCoroutine(loadFirstImages());
    }   

    IEnumerator loadFirstImages()
	{
		yield return new WaitForSeconds(0.35f);
        StartCoroutine(loadImages());

	}

    public void goToGesto(int i)
    {
        // The carousel passes a 0-based position, so i = 0 selects gesture 1.
        index = i + 1;
        // A load still running for an earlier gesture is stopped, so only this one starts a chain.
        StopAllCoroutines();
        StartCoroutine(loadImages());
    }   

    public void goBack()
    {
        SceneManager.LoadScene("MainMenuScene");
    }

    public void switchSpeed()
    {
        // The button's current sprite holds the state: vel1 means normal speed, and pressing it
        // switches to double speed.
        if(btnSpeed.sprite.Equals(vel1))
        {
            btnSpeed.sprite = vel2;
            speed = 2;
        }
        else
        {
            btnSpeed.sprite = vel1;
            speed = 1;
        }
        if(snd2.clip != null)
            {
            snd2.Stop();
        }
        if (snd1.clip != null)
        {
            snd1.Stop();
        }

        // Stopping the tweens lets the loop restart from the first frame with the new durations,
        // instead of continuing the old chain.
        Tween.StopAll();
        startAnimation();
    }

    public void goNext()
    {
        prev.GetComponent<Button>().interactable = true;
        index ++;
        StopAllCoroutines();
        StartCoroutine(loadImages());
        if(index >= numGestos)
        {
            next.GetComponent<Button>().interactable = false;
        }        
    }

    public void goPrev()
    {
        index--;
        next.GetComponent<Button>().interactable = true;
        if (index <= 1)
        {
            prev.GetComponent<Button>().interactable = false;
        }
        StopAllCoroutines();
        StartCoroutine(loadImages());
    }

    IEnumerator loadImages()
    {
        foreach (Image c in carrousel)
        {
            c.color = Color.clear;
        }
        // Only the current gesture's carousel mark is visible.
        carrousel[index - 1].color = Color.white;
  
        // Button states are set here as well, so goToGesto, which does not touch them, still
        // leaves them matching the new index.
        if (index >= numGestos)
        {
            next.GetComponent<Button>().interactable = false;
        }
        else
        {
            next.GetComponent<Button>().interactable = true;
        }    

        if (index <= 1)
        {
            prev.GetComponent<Button>().interactable = false;
        }
        else
        {
            prev.GetComponent<Button>().interactable = true;

        }

        yield return 0;

        indexlbl.text = index+"/"+numGestos;

        // Gestures 4 and 6 show each frame for 3 s and the others for 1.5 s. At speed 2, gesture 4
        // gives 1.5 s per frame.
        switch(index)
        {
            case 1:
            case 2:
            case 3:
                time = 1.5f;
                time2 = 1.5f;
                time3 = 1.5f;
                break;
            case 4:
            case 6:
                time = 3;
                time2 = 3;
                time3 = 3;
                break;
            case 5:
            case 7:
            case 8:
            case 9:
            case 10:
                time = 1.5f;
                time2 = 1.5f;
                time3 = 1.5f;
                break;

        }
		// The previous gesture's tweens and sounds are stopped and frames 2 to 4 are hidden, so
		// the old loop does not keep running while the new pictures load.
		Tween.StopAll();
        if (snd2.clip != null)
        {
            snd2.Stop();
        }
        if (snd1.clip != null)
        {
            snd1.Stop();
        }
        img2.gameObject.SetActive(false);
		img3.gameObject.SetActive(false);
		img4.gameObject.SetActive(false);

        // Each yield waits for one texture before the next load starts, so every picture is in
        // place when startAnimation runs. A failed load leaves that Image's previous sprite.
        yield return StartCoroutine(UtilitisScript.LoadTexture(GameState.Instance.ResourcesPath+"/GestosAnimados/"+index+"_1.png", _SpriteTexture =>
		{

			if (_SpriteTexture != null)
			{
				img1.sprite = Sprite.Create(_SpriteTexture, new Rect(0, 0, _SpriteTexture.width, _SpriteTexture.height), new Vector2(0, 0));
				img1.gameObject.SetActive(true);
			}
			else
			{
                Debug.Log("*** ATENCION!!! Error cargando la textura: "+GameState.Instance.ResourcesPath + "/GestosAnimados/" + index+"_1.png");
			}
		}));
		yield return StartCoroutine(UtilitisScript.LoadTexture(GameState.Instance.ResourcesPath + "/GestosAnimados/" + index + "_2.png", _SpriteTexture =>
		{
			if (_SpriteTexture != null)
			{
				img2.sprite = Sprite.Create(_SpriteTexture, new Rect(0, 0, _SpriteTexture.width, _SpriteTexture.height), new Vector2(0, 0));
			}
			else
			{
				Debug.Log("*** ATENCION!!! Error cargando la textura: " + GameState.Instance.ResourcesPath + "/GestosAnimados/" + index + "_2.png");
			}
		}));

        

		// Frames 3 and 4 are used only when a matching .itbook file is present. Otherwise the
		// sprite is set to null, which is how endAnimation and endAnimation2 know where the loop
		// ends.
		if (System.IO.File.Exists(GameState.Instance.ResourcesPath + "/GestosAnimados/" + index + "_3.itbook"))
		{
			yield return StartCoroutine(UtilitisScript.LoadTexture(GameState.Instance.ResourcesPath + "/GestosAnimados/" + index + "_3.png", _SpriteTexture =>
			{
				if (_SpriteTexture != null)
				{
					img3.sprite = Sprite.Create(_SpriteTexture, new Rect(0, 0, _SpriteTexture.width, _SpriteTexture.height), new Vector2(0, 0));
				}
				else
				{
					Debug.Log("*** ATENCION!!! Error cargando la textura: " + GameState.Instance.ResourcesPath + "/GestosAnimados/" + index + "_3.png");
				}
			}));
		}
        else
        {
            img3.sprite = null;
        }

        if (System.IO.File.Exists(GameState.Instance.ResourcesPath + "/GestosAnimados/" + index + "_4.itbook"))
		{
			yield return StartCoroutine(UtilitisScript.LoadTexture(GameState.Instance.ResourcesPath + "/GestosAnimados/" + index + "_4.png", _SpriteTexture =>
			{
				if (_SpriteTexture != null)
				{
					img4.sprite = Sprite.Create(_SpriteTexture, new Rect(0, 0, _SpriteTexture.width, _SpriteTexture.height), new Vector2(0, 0));
				}
				else
				{
					Debug.Log("*** ATENCION!!! Error cargando la textura: " + GameState.Instance.ResourcesPath + "/GestosAnimados/" + index + "_4.png");
				}
			}));
		}
        else
        {
            img4.sprite = null;
        }

        // Clips are cleared first so that gestures without sounds stay silent. Gestures 5 and 7
        // get a clip for each source, and gesture 10 only for snd1.
        snd1.clip = null;
        snd2.clip = null;

        if (index == 5) 
        {
            snd1.clip = five;
            snd2.clip = fiveSecond;
        }
        if (index == 7)
        {
            snd1.clip = sevenSecnd;
            snd2.clip = seven;
        }
        if (index == 10)
        {
            snd1.clip = ten;
        }

        // The previous gesture's pictures are destroyed once replaced: Unity keeps a texture and
        // its sprite until they are.
        foreach (Sprite s in cargados) if (s != img1.sprite && s != img2.sprite && s != img3.sprite && s != img4.sprite) { Destroy(s.texture); Destroy(s); }
        // Only non-null sprites are kept for the next cleanup.
        cargados = new List<Sprite> { img1.sprite, img2.sprite, img3.sprite, img4.sprite }.FindAll(s => s != null);

        startAnimation();
    }

    /// <summary>
    /// Shows frame 1 for time / speed seconds. The tween on img1's scale serves only to call
    /// endAnimation when that time has passed.
    /// </summary>
    public void startAnimation()
    {
        // snd1 plays during frame 1 and snd2 during the later frames. Each source is touched only
        // when it has a clip.
        if (snd2.clip != null)
        {
            snd2.Stop();
        }
        if (snd1.clip != null)
        {
            snd1.Play();
        }
        img1.gameObject.SetActive(true);
        img2.gameObject.SetActive(false);
        img3.gameObject.SetActive(false);
        img4.gameObject.SetActive(false);

		Tween.LocalScale(img1.transform, Vector3.one, time / speed, 0.0f, null, Tween.LoopType.None, null, endAnimation);
    }

    public void endAnimation()
    {
        if (snd1.clip != null)
        {
            snd1.Stop();
        }
        if (snd2.clip != null)
        {
            snd2.Play();
        }
        img1.gameObject.SetActive(false);
        img2.gameObject.SetActive(true);
		img3.gameObject.SetActive(false);
		img4.gameObject.SetActive(false);

		// Without a third frame the loop goes back to frame 1 after time2; otherwise frame 2 lasts
		// time3 and endAnimation2 follows. For example, gesture 1 at speed 1 with two frames
		// alternates 1.5 s on each.
		if (img3.sprite == null)
		{
            Tween.LocalScale(img1.transform, Vector3.one, time2 / speed, 0.0f, null, Tween.LoopType.None, null, startAnimation);
		}
		else
		{
            Tween.LocalScale(img1.transform, Vector3.one, time3 / speed, 0.0f, null, Tween.LoopType.None, null, endAnimation2);
        }
    }

	public void endAnimation2()
	{
		if (snd1.clip != null)
		{
			snd1.Stop();
		}
		if (snd2.clip != null)
		{
			// Play restarts snd2 from the beginning on each later frame.
			snd2.Play();
		}

		img1.gameObject.SetActive(false);
		img2.gameObject.SetActive(false);
		img3.gameObject.SetActive(true);
		img4.gameObject.SetActive(false);

		// The same choice is made one frame further on: without a fourth frame the loop returns to
		// frame 1.
		if (img4.sprite == null)
		{
			Tween.LocalScale(img1.transform, Vector3.one, time2 / speed, 0.0f, null, Tween.LoopType.None, null, startAnimation);
		}
		else
		{
			Tween.LocalScale(img1.transform, Vector3.one, time3 / speed, 0.0f, null, Tween.LoopType.None, null, endAnimation3);
		}
	}

	public void endAnimation3()
	{
		if (snd1.clip != null)
		{
			snd1.Stop();
		}
		if (snd2.clip != null)
		{
			snd2.Play();
		}

		img1.gameObject.SetActive(false);
		img2.gameObject.SetActive(false);
		img3.gameObject.SetActive(false);
		img4.gameObject.SetActive(true);

		// Frame 4 is the last one, and the loop always returns to frame 1 after it.
		Tween.LocalScale(img1.transform, Vector3.one, time2 / speed, 0.0f, null, Tween.LoopType.None, null, startAnimation);
	}
}
