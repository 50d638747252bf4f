using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

/// <summary>
/// Drag source: while dragging, a shared copy of this letter follows the pointer; on release the
/// parent judges the drop.
/// </summary>
public class ArrastrableSonidosDiferentesScript : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{

    private Vector3 posIni = Vector3.one;

    public SonidosDiferentesScript parent;

    public void onDown()
    {
    }

    public void onUp()
    {
    }


    public void OnBeginDrag(PointerEventData eventData)
    {
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Runs on every drag event, so the copy's text and position are refreshed each time.
        parent.arrastrable.GetComponentInChildren<Text>().text = gameObject.GetComponent<Text>().text;
        parent.arrastrable.SetActive(true);
        parent.arrastrable.transform.position = new Vector3(eventData.position.x,eventData.position.y,0);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        clicked();
        // LLAMAMOS A LA FUNCIÓN checkLetra DE LA CLASE SONIDOSDIFERENTESSCRIPT PARA QUE VERIFIQUE SI LA LETRA ES IGUAL A LA QUE SE ARRASTRA
        parent.checkLetra(eventData);
        // Hidden after the check so the drop is judged before the copy disappears.
        parent.arrastrable.SetActive(false);
    }

    public void clicked()
    {
    }
}
