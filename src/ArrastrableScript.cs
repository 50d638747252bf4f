/*
 * Shows one entry of the sticker catalogue. It fetches the entry's picture through
 * UtilitisScript.LoadTexture only after the entry's rectangle overlaps the Canvas rectangle. It
 * can also spawn a sticker carrying that picture under the poster's sticker list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.IO;
using UnityEngine.EventSystems;

public class ArrastrableScript: MonoBehaviour
{     
    public Image imagen;
    public string fileName;
    public CreaCartelesScript parent;
    public GameObject sitker;
    bool loading;
    public void Start()
    {
        // A null sprite keeps the entry invisible, and it is also what lets Update start the load.
        imagen.sprite = null;
        imagen.color = Color.clear;
    }
    public IEnumerator loadImage()
    {
        // loading is never cleared, so however many frames Update calls this, each entry requests
        // its texture once and a failed load is not retried.
        if (!loading && imagen.sprite == null)
        {
            loading = true;
            string path = GameState.Instance.ResourcesPath + fileName;
            Debug.Log(path);
            StartCoroutine(UtilitisScript.LoadTexture(path, _SpriteTexture =>
            {
                if (_SpriteTexture != null)
                {
                    imagen.sprite = Sprite.Create(_SpriteTexture, new Rect(0, 0, _SpriteTexture.width, _SpriteTexture.height), new Vector2(0, 0));
                    imagen.color = Color.white;
                }
                else
                {
                    Debug.Log("*** ATENCION!!! Error cargando la textura: " + path);
                }
            }));
        }
        yield return 0;
    }

    void Update()
    {
        RectTransform rt = gameObject.GetComponent<RectTransform>();
        RectTransform sc = GameObject.Find("Canvas").GetComponent<RectTransform>();
        Bounds bounds = new Bounds(new Vector3(sc.position.x, sc.position.y, 0), new Vector3(sc.sizeDelta.x, sc.sizeDelta.y, 1));
        Bounds b = new Bounds(new Vector3(rt.position.x, rt.position.y, 0), new Vector3(rt.sizeDelta.x, rt.sizeDelta.y, 1));
        if (b.Intersects(bounds) && imagen.sprite==null)
        {
            StartCoroutine(loadImage());
        }
    }

    public void createStiker()
    {
        // Parenting keeps the world position, so local scale and position are reset afterwards,
        // which places the new sticker at the list's origin.
        GameObject go = Instantiate(sitker);
        go.GetComponent<Image>().sprite = imagen.sprite;
        go.GetComponent<Image>().SetNativeSize();
		go.transform.SetParent(parent.listaStikers.transform, true);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        go.SetActive(true);
    }
}
