/*
 * Runs the level selector screen. On start it sets shared GameState defaults, animates the ship
 * in, spawns meteors on a timer and applies the Catalan labels. It then either downloads the
 * common resource pack or re-checks stored course licences. Choosing a level opens its scene when
 * its folder exists under persistentDataPath, and downloads it otherwise. A download takes three
 * steps: DescargaNivel asks S3 for a pre-signed URL, its callback stores the URL in fields, and
 * Update hands them to realDownloadFunction, which fetches, extracts and deletes the zip.
 */
using Amazon;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;
using Pixelplacement;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AgeSelectorScript : MonoBehaviour
{
    /// <summary>
    /// Set by goToAge when a selection starts, and cleared by the offline branch of DescargaNivel
    /// and at the end of realDownloadFunction.
    /// </summary>
    bool block;
    public GameObject creditos;
    public GameObject nave;
    public GameObject op1;
    public GameObject op2;
    public GameObject op3;
    public GameObject asteroide;
    public GameObject planetas;
    public GameObject descargaPanel;
    public GameObject panelInternet;
  
    public AnimationCurve myCurve;
    public AnimationCurve myCurve2;
    public AnimationCurve myCurve3;
    public Animator animNave;
    Vector3 posIni;
    public Text tancarTxt;
    public Text creditosTxt;
    public Text guiaTxt;
    public Text descargandoTxt;

    public Image fondo1;
    public Image fondo2;
    public Image fondo3;

    public Sprite imgPromotor;

    public GameObject candado1;
    public GameObject candado2;
    public GameObject candado3;
    public GameObject candado4;
    public GameObject candado5;
    public GameObject candado6;

    public GameObject panelLogin;
    public GameObject btnLogout;
    public GameObject candado1_1;
    public GameObject candado2_1;
    public GameObject candado3_1;
    public GameObject candado4_1;
    public GameObject candado5_1;
    public GameObject candado6_1;

    public GameObject nube1;
    public GameObject nube2;
    public GameObject nube3;
    public GameObject nube4;
    public GameObject nube5;
    public GameObject nube6;

    public Text user;
    public Text pass;
    public Text descargaPercent;
    public Image progreso;

    public Image prinozoBtn;
    public SpriteRenderer lvl1Img;
    public SpriteRenderer lvl2Img;
    public SpriteRenderer lvl3Img;
    public SpriteRenderer lvl4Img;
    public SpriteRenderer lvl5Img;
    public SpriteRenderer lvl6Img;

    public Sprite nivellTxt;
    public Sprite teldazoLogo;
    /// <summary>
    /// Appended to downloaded zip names; Start sets it to "_CAT", so level 3 is fetched as
    /// "3_CAT.zip".
    /// </summary>
    string sufix = "";

    // Start is called before the first frame update
    void Start()
    {
        // Languaje is fixed to "CAT" here, so the Catalan branch below runs on every start;
        // ActiveUserLevel stays -1 until goToAge picks a level.
        GameState.Instance.Languaje = "CAT";
        GameState.Instance.ActiveUserLevel = -1;
        GameState.Instance.IsFirstTimeSpec = true;
        Amazon.UnityInitializer.AttachToGameObject(this.gameObject);

        btnLogout.SetActive(false);

        // Every downloaded pack is extracted under this path, and LibroMovilScript reads its
        // pictures from it.
        GameState.Instance.ResourcesPath = Application.persistentDataPath;
        animNave = nave.GetComponent<Animator>();
        StartCoroutine("entrarNave");
        // The interval is drawn once with the integer Random.Range, so it stays a whole number
        // from 5 to 9 seconds for the life of this object.
        InvokeRepeating("spawnMeteorito", 1f, UnityEngine.Random.Range(5, 10));

        if (GameState.Instance.Languaje.Equals("CAT"))
        {
            tancarTxt.text = "TANCAR";
            creditosTxt.text = "CRÈDITS";
            guiaTxt.text = "GUIA";
            descargandoTxt.text = "DESCARREGANT";
            sufix = "_CAT";
            prinozoBtn.sprite = teldazoLogo;

            fondo1.sprite = fondo2.sprite = fondo3.sprite = imgPromotor;
            lvl1Img.sprite = lvl2Img.sprite = lvl3Img.sprite = lvl4Img.sprite = lvl5Img.sprite = lvl6Img.sprite = nivellTxt;

            btnLogout.SetActive(false);
        }

        // The Carteles_etiquetas folder comes from the common pack (level -1); while it is
        // missing, that pack is downloaded first.
        if (!Directory.Exists(Application.persistentDataPath + "/Carteles_etiquetas/"))
        {
            StartCoroutine(DescargaNivel(-1));
        }
        else
        {
            // Start sets CheckLicence to true at its end in every case, so this check runs only
            // when the flag was false on entry, which logOut arranges.
            if (Application.internetReachability != NetworkReachability.NotReachable && GameState.Instance.CheckLicence == false)
            {
                GameState.Instance.CheckLicence = true;

                for (int i = 1; i <= 6; i++)
                {
                    // Each "Curso"+i preference holds slash-separated fields. Field 1 greater than
                    // zero marks the course as downloaded, and fields 2 and 3 are passed to the
                    // licence unlock. A missing key reads as "0/0", which gives 0, so that course
                    // is skipped.
                    int isdownloaded = int.Parse(PlayerPrefs.GetString("Curso" + i, "0/0").Split('/')[1]);
                    if (isdownloaded > 0)
                    {
                        // The login panel replaces the planets while the unlock runs; ageAComprar
                        // is set to -1 before each unlock coroutine, and one coroutine starts for
                        // every downloaded course.
                        panelLogin.SetActive(true);
                        gameObject.GetComponent<ControlLicenciasScript>().ageAComprar = -1;
                        StartCoroutine(gameObject.GetComponent<ControlLicenciasScript>().procesoDesbloqueoLicencia(PlayerPrefs.GetString("Curso" + i, "0/0/0").Split('/')[2], PlayerPrefs.GetString("Curso" + i, "0/0/0/0").Split('/')[3]));
                        planetas.SetActive(false);
                    }
                }
            }
        }
        GameState.Instance.CheckLicence = true;
    }

    public void spawnMeteorito()
    {
        // Meteors appear at a random whole x from -20 to 4 at y -5. They are parented to the
        // "meteoritos" object keeping their world position, then reset to unit scale.
        GameObject newMeteorito = Instantiate(asteroide, new Vector2(UnityEngine.Random.Range(-20, 5), -5), transform.rotation);
        newMeteorito.transform.SetParent(GameObject.Find("meteoritos").transform, true);
        newMeteorito.transform.localScale = Vector3.one;
    }

    public IEnumerator Gotoplanet()
    {
        // The delay lets the ship's SeleccionarPlaneta animation play before the scene changes.
        yield return new WaitForSeconds(1.3f);
        SceneManager.LoadScene("MainMenuScene");
    }

    public IEnumerator entrarNave()
    {
        yield return new WaitForSeconds(0.5f);
        animNave.SetBool("entrar", true);
    }

    public void goToAge(int age)
    {
        // Without the common pack no level opens; this branch starts its download before the block
        // check is reached.
        if (!Directory.Exists(Application.persistentDataPath + "/Carteles_etiquetas/"))
        {
            StartCoroutine(DescargaNivel(-1));
            return;
        }

        // block prevents a second selection while a transition or download is running;
        // realDownloadFunction clears it after a download, DescargaNivel when offline.
        if (block)
            return;
        GameState.Instance.IsAlumno = false;
        block = true;
        // A level counts as installed when its folder exists, for example persistentDataPath +
        // "/3/" for level 3.
        if (Directory.Exists(Application.persistentDataPath + "/" + age + "/"))
        {
            animNave.SetBool("SeleccionarPlaneta", true);
            GameState.Instance.ActiveUserLevel = age;
            StartCoroutine("Gotoplanet");
        }
        else
        {
            StartCoroutine(DescargaNivel(age));
        }
    }

    public void close()
    {
        Application.Quit();
    }
    public void showGuia()
    {
        // Spaces become %20 so the file URL stays valid; the credits panel is then toggled, which
        // closes it if it is open.
        Application.OpenURL(("file:///" + Application.streamingAssetsPath + "/guia.pdf").Replace(" ", "%20"));
        toogleCreditos();
    }

    public void goToCreditos()
    {
        SceneManager.LoadScene("CreditosScene");
    }

    public void toogleCreditos()
    {
        if (creditos.activeSelf)
        {
            creditos.SetActive(false);
            planetas.SetActive(true);
        }
        else
        {
            // Each option's resting position is saved, then all three are moved to the same start
            // point so showOptions can slide them back in. op3 is hidden but is still moved and
            // tweened.
            op3.SetActive(false);
            pos1 = op1.transform.localPosition;
            pos2 = op2.transform.localPosition;
            pos3 = op3.transform.localPosition;
            op1.transform.localPosition = new Vector3(-2.7f, 12.5f, 0);
            op2.transform.localPosition = new Vector3(-2.7f, 12.5f, 0);
            op3.transform.localPosition = new Vector3(-2.7f, 12.5f, 0);
            creditos.SetActive(true);
            planetas.SetActive(false);
            StartCoroutine(showOptions());
        }
    }
    /// <summary>
    /// Resting positions of op1 to op3, saved again each time the credits panel opens.
    /// </summary>
    Vector3 pos1;
    Vector3 pos2;
    Vector3 pos3;
    IEnumerator showOptions()
    {
        // Waits one frame after the panel is activated before the tweens start.
        yield return 0;
        
        // Each tween lasts 0.25 s with delays of 0, 0.25 and 0.5 s, so the options arrive one
        // after another and the last one lands at 0.75 s.
        Tween.LocalPosition(op1.transform, pos1, 0.25f, 0, myCurve2, Tween.LoopType.None, null, null);
        Tween.LocalPosition(op2.transform, pos2, 0.25f, 0.25f, myCurve2, Tween.LoopType.None, null, null);
        Tween.LocalPosition(op3.transform, pos3, 0.25f, 0.5f, myCurve2, Tween.LoopType.None, null, null);
        
        
    }
    public void goRequisitos()
    {
        SceneManager.LoadScene("RequisitosScene");
    }

    public void descargarNivel(int age)
    {
        StartCoroutine(DescargaNivel(age));
    }

    int counter = 0;
    /// <summary>
    /// One-element buffer into which lzip.decompress_File writes its extraction progress.
    /// </summary>
    int[] progress = new int[1];
    int[] progress2 = new int[1];

    IEnumerator DescargaNivel(int nivel)
    {

        // When offline, the planets are swapped for the no-internet panel and block is released so
        // another selection can be tried.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            planetas.SetActive(false);
            panelInternet.SetActive(true);
            block = false;
            yield break;
        }

        descargaPanel.SetActive(true);
        planetas.SetActive(false);
        // Yields one frame so the download panel shows before the request is built.
        yield return 0;
        Debug.Log("Descargando Nivel: " + nivel);
        AmazonS3Client s3Client = new AmazonS3Client("YOUR_AWS_ACCESS_KEY_ID", "YOUR_AWS_SECRET_ACCESS_KEY", RegionEndpoint.EUWest1);

        string fileName = "";

        // Level -1 is the common pack; other levels use their own number, as in "3_CAT.zip".
        if (nivel == -1)
        {
            fileName = "FotocopiableDicClase" + sufix + ".zip";
        }
        else
        {
            fileName = nivel + sufix + ".zip";
        }

        GetPreSignedUrlRequest request = new GetPreSignedUrlRequest
        {
            BucketName = "example-course-files",
            Key = fileName,
            Expires = DateTime.Now.AddDays(1)
        };

        // The callback only records the URL and the level. Update sees the non-empty URL and
        // starts realDownloadFunction, so the download begins on a later frame.
        s3Client.GetPreSignedURLAsync(request, (AmazonServiceResult<GetPreSignedUrlRequest, GetPreSignedUrlResponse> responseObj) => {
            nivelDescarga = nivel;
            urlDescarga = responseObj.Response.Url;
            Debug.Log("URL de descarga obtenida para el nivel: " + nivel);
        });
    }

    /// <summary>
    /// Handoff from the pre-signed URL callback to Update; an empty string means nothing is
    /// waiting.
    /// </summary>
    string urlDescarga = "";
    int nivelDescarga = -1;

    IEnumerator realDownloadFunction(string urlDescargaLocal, int nivelDescargaLocal)
    {
        yield return 0;
        Debug.Log("Entramos 1 ");

        using (UnityWebRequest www = UnityWebRequest.Get(urlDescargaLocal))
        {
            // Request and wait for the desired page.
            var async = www.SendWebRequest();
            // Progress is polled every 0.1 s; a progress of 0.456 shows "45%" and fills the bar to
            // 0.456.
            while (!async.isDone)
            {
                descargaPercent.text = (int)(async.progress * 100) + "%";
                progreso.fillAmount = async.progress;
                yield return new WaitForSeconds(.1f);
            }

            // On a network or HTTP error only the message is logged. The panel is still closed and
            // block released below, and no folder is created, so the level stays uninstalled.
            if (www.isNetworkError || www.isHttpError)
            {
                Debug.Log(www.error);
            }
            else
            {
                descargaPercent.text = "Instalando";
                string descompress = "";
                string zipFile = "";
                // The common pack is extracted straight into persistentDataPath, where it yields
                // Carteles_etiquetas among other folders; a level pack goes into its own numbered
                // folder.
                if (nivelDescargaLocal == -1)
                {
                    zipFile = Application.persistentDataPath + "/auxiliar.zip";
                    File.WriteAllBytes(zipFile, www.downloadHandler.data);
                    descompress = Application.persistentDataPath + "/";
                    Debug.Log(descompress);
                }
                else
                {
                    zipFile = Application.persistentDataPath + "/" + nivelDescargaLocal + ".zip";
                    File.WriteAllBytes(zipFile, www.downloadHandler.data);
                    descompress = Application.persistentDataPath + "/" + nivelDescargaLocal + "/";
                }

                int res = lzip.decompress_File(zipFile, descompress, progress,null, null, null);
                Debug.Log("Res: " + res);
                // A failed extraction removes the folder that marks the pack as installed, so the
                // pack is downloaded again.
                string instalado = nivelDescargaLocal == -1 ? descompress + "Carteles_etiquetas/" : descompress;
                if (res != 1 && Directory.Exists(instalado))
                    Directory.Delete(instalado, true);
                // The zip is removed whether or not extraction succeeded.
                File.Delete(zipFile);
            }
            // Runs after success and failure alike, returning to the planets and allowing a new
            // selection.
            descargaPanel.SetActive(false);
            planetas.SetActive(true);
            block = false;
            www.Dispose();
        }
    }

    void Update()
    {
        try
        {
            // Runs every frame. Level 3's cloud is hidden once its folder exists and shown
            // otherwise, and its padlock is hidden in both cases.
            if (Directory.Exists(Application.persistentDataPath + "/3/"))
            {
                nube3.SetActive(false);
                candado3.SetActive(false);
            }
            else
            {
                nube3.SetActive(true);
                candado3.SetActive(false);
            }
        }
        catch (System.Exception e)
        {
            // Any exception in the folder check logs the message and clears every stored
            // preference.
            Debug.Log("Version antigua " + e);
            PlayerPrefs.DeleteAll();
        }
        // Picks up the URL stored by the DescargaNivel callback; clearing the fields at once means
        // each URL starts exactly one download.
        if (urlDescarga.Length > 0)
        {
            StartCoroutine(realDownloadFunction(urlDescarga, nivelDescarga));
            urlDescarga = "";
            nivelDescarga = -1;
        }
    }

    public void checkCuser()
    {
    }
    
    
    public void logOut()
    {
        // Clearing CheckLicence lets the next Start run the licence check again; deleting all
        // preferences also removes every "Curso" entry.
        GameState.Instance.CheckLicence = false;
        PlayerPrefs.DeleteAll();
        
    }

    public void versionPressed()
    {
        // The counter is never reset, so the first four presses do nothing and the fifth and each
        // later press wipes all data.
        counter++;
        if (counter < 5)
            return;

        // Deletes all preferences and the listed content folders, then the whole
        // persistentDataPath, and quits the application.
        PlayerPrefs.DeleteAll();
        if (Directory.Exists(Application.persistentDataPath + "/1/"))
        {
            Directory.Delete(Application.persistentDataPath + "/1/", true);
        }
        if (Directory.Exists(Application.persistentDataPath + "/2/"))
        {
            Directory.Delete(Application.persistentDataPath + "/2/", true);
        }
        if (Directory.Exists(Application.persistentDataPath + "/3/"))
        {
            Directory.Delete(Application.persistentDataPath + "/3/", true);
        }
        if (Directory.Exists(Application.persistentDataPath + "/4/"))
        {
            Directory.Delete(Application.persistentDataPath + "/4/", true);
        }
        if (Directory.Exists(Application.persistentDataPath + "/5/"))
        {
            Directory.Delete(Application.persistentDataPath + "/5/", true);
        }
        if (Directory.Exists(Application.persistentDataPath + "/6/"))
        {
            Directory.Delete(Application.persistentDataPath + "/6/", true);
        }
        if (Directory.Exists(Application.persistentDataPath + "/fotocopiables/"))
        {
            Directory.Delete(Application.persistentDataPath + "/fotocopiables/", true);
        }
        if (Directory.Exists(Application.persistentDataPath + "/DiccionarioClase/"))
        {
            Directory.Delete(Application.persistentDataPath + "/DiccionarioClase/", true);
        }
        if (Directory.Exists(Application.persistentDataPath + "/Carteles_etiquetas/"))
        {
            Directory.Delete(Application.persistentDataPath + "/Carteles_etiquetas/", true);
        }
        if (Directory.Exists(Application.persistentDataPath + "/Escritura/"))
        {
            Directory.Delete(Application.persistentDataPath + "/Escritura/", true);
        }
        if (Directory.Exists(Application.persistentDataPath + "/GestosAnimados/"))
        {
            Directory.Delete(Application.persistentDataPath + "/GestosAnimados/", true);
        }
        if (Directory.Exists(Application.persistentDataPath + "/ITEMS_CARETELES/"))
        {
            Directory.Delete(Application.persistentDataPath + "/ITEMS_CARETELES/", true);
        }
        if (Directory.Exists(Application.persistentDataPath + "/LETRASNUMEROS/"))
        {
            Directory.Delete(Application.persistentDataPath + "/LETRASNUMEROS/", true);
        }
        Debug.Log("Borramos todo");
        Directory.Delete(Application.persistentDataPath + "/", true);

        Application.Quit();
    }
}
