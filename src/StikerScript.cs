/*
 * Controls one sticker placed on the poster: dragging moves it with the pointer, and its option
 * buttons grow, shrink, rotate or delete it. While the pointer is over the sticker, presses turn
 * off the collider on the object named ReadWriteEnabledImageToDrawOn, so the touch acts on the
 * sticker instead of painting. Pointer-up and drag end turn that collider back on. isIn, set by
 * onEnter and onExit, gates these steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class StikerScript : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    bool isIn;
    public GameObject options;
	public RectTransform imagen;

	void Start()
    {
    }

    void Update()
    {

    }

    public void onEnter()
    {
        isIn = true;
    }

    public void onExit()
    {
        isIn = false;
    }

    public void onDown()
    {
        if(isIn)
        {
           GameObject.Find("ReadWriteEnabledImageToDrawOn").GetComponent<BoxCollider2D>().enabled = false;
         }
    }

    public void onUp()
    {
        GameObject.Find("ReadWriteEnabledImageToDrawOn").GetComponent<BoxCollider2D>().enabled = true;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // The sticker moves to the front and hides its options only when the drag begins over it.
        if (isIn)
        {
            transform.SetAsLastSibling();
            options.SetActive(false);
            GameObject.Find("ReadWriteEnabledImageToDrawOn").GetComponent<BoxCollider2D>().enabled = false;
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
         // The pointer's offset from the screen centre becomes the local position. On a 1920×1080
         // screen, a pointer at (1160, 640) puts the sticker at (200, 100).
         transform.localPosition = new Vector3(eventData.position.x - Screen.width / 2f, eventData.position.y - Screen.height / 2f, 0);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // The options reappear after each drag and hide again after 2 s.
        clicked();
        GameObject.Find("ReadWriteEnabledImageToDrawOn").GetComponent<BoxCollider2D>().enabled = true;

    }

    public void clicked()
    {
        options.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(showMenuOption());
    }
    public IEnumerator showMenuOption()
    {
        // The options menu hides itself 2 s after it is shown. Each click restarts the timer.
        yield return new WaitForSeconds(2);
        options.SetActive(false);
    }

    public void bigger()
    {
        if (isIn)
        {
            GameObject.Find("ReadWriteEnabledImageToDrawOn").GetComponent<BoxCollider2D>().enabled = false;
        }
        // Grows or shrinks by 5 units per press; smaller stops at 5 units.
        imagen.sizeDelta = new Vector2(imagen.sizeDelta.x + 5, imagen.sizeDelta.y + 5);        
    }

    public void smaller()
    {
        if (isIn)
        {
            GameObject.Find("ReadWriteEnabledImageToDrawOn").GetComponent<BoxCollider2D>().enabled = false;
        }
        imagen.sizeDelta = new Vector2(Mathf.Max(imagen.sizeDelta.x - 5, 5), Mathf.Max(imagen.sizeDelta.y - 5, 5));
    }

    public void delete()
    {
        if (isIn)
        {
            GameObject.Find("ReadWriteEnabledImageToDrawOn").GetComponent<BoxCollider2D>().enabled = false;
        }
        // A destroyed sticker gets no later pointer-up or drag-end event, so the collider is
        // turned back on here.
        DestroyImmediate(gameObject);
        GameObject.Find("ReadWriteEnabledImageToDrawOn").GetComponent<BoxCollider2D>().enabled = true;
    }

    public void rotate()
    {
         if (isIn)
        {
            GameObject.Find("ReadWriteEnabledImageToDrawOn").GetComponent<BoxCollider2D>().enabled = false;
        }

        RectTransform rt = GetComponent<RectTransform>();
        // Casting the rotation quaternion's z component to int gives 0 for any value strictly
        // between −1 and 1. So a press normally turns the sticker by 10 degrees and its options by
        // −10.
        rt.Rotate(new Vector3(0,0, (int)rt.rotation.z + 10));

        rt = options.GetComponent<RectTransform>();
        rt.Rotate(new Vector3(0, 0, (int)rt.rotation.z - 10));
    }
}
