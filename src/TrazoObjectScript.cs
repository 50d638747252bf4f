using System.Collections.Generic;
using UnityEngine;

// Un trazo de la letra en pantalla: pone sus puntos bajo el padre y sigue el dedo.
// Un toque está en un punto si cae a menos de radio unidades de él (en x, y del mundo).
public class TrazoObjectScript : MonoBehaviour
{
    private const float radio = 40f;

    public LineaTrazo trazoLocal;
    public GameObject fin;
    public bool painting;
    public bool isCorrect;

    private GameObject inicio;
    private List<GameObject> pasos = new List<GameObject>();
    private HashSet<GameObject> alcanzados = new HashSet<GameObject>();

    public void init(LineaTrazo trazo, GameObject parent)
    {
        trazoLocal = trazo;
        int ultimo = trazo.puntos.Count - 1;
        for (int i = 0; i <= ultimo; i++)
        {
            GameObject punto = new GameObject((i == 0 ? "inicio" : i == ultimo ? "fin" : "paso") + getIdentifier());
            punto.transform.SetParent(parent.transform, false);
            punto.transform.localPosition = trazo.puntos[i].Position;
            punto.SetActive(false);
            if (i == 0)
            {
                inicio = punto;
            }
            else if (i == ultimo)
            {
                fin = punto;
            }
            else
            {
                pasos.Add(punto);
            }
        }
    }

    public void tooglePoints(bool mostrar)
    {
        inicio.SetActive(mostrar);
        fin.SetActive(mostrar);
        foreach (GameObject p in pasos)
        {
            p.SetActive(mostrar);
        }
    }

    public int getIdentifier()
    {
        return trazoLocal.puntos[0].StrokeID;
    }

    private bool encima(GameObject punto, Vector3 pos)
    {
        Vector3 p = punto.transform.position;
        return (p.x - pos.x) * (p.x - pos.x) + (p.y - pos.y) * (p.y - pos.y) <= radio * radio;
    }

    // Solo responde el trazo cuyos puntos se ven, así se traza en orden.
    public int checkInitPoint(Vector3 pos)
    {
        if (!inicio.activeSelf || !encima(inicio, pos))
        {
            return -1;
        }
        painting = true;
        return getIdentifier();
    }

    public void checkPassPoint(Vector3 pos)
    {
        foreach (GameObject p in pasos)
        {
            if (encima(p, pos))
            {
                alcanzados.Add(p);
            }
        }
    }

    // Al llegar al fin pintando, el trazo es correcto si pasó por todos los puntos de paso.
    public bool checkEndPoint(Vector3 pos)
    {
        bool enFin = encima(fin, pos);
        if (enFin && painting)
        {
            isCorrect = alcanzados.Count == pasos.Count;
        }
        return enFin;
    }

    public void moveInitPoint(Vector3 pos)
    {
        inicio.transform.position = pos;
    }

    public void elimiaEsteTrazo()
    {
        Destroy(inicio);
        Destroy(fin);
        foreach (GameObject p in pasos)
        {
            Destroy(p);
        }
    }
}
