using System.Collections.Generic;

// Una letra para trazar: sus trazos en orden.
[System.Serializable]
public class Trazo
{
    public List<LineaTrazo> lineaDeTrazos;
}

// Un trazo: la imagen con su orden y sus puntos (todos con el StrokeID del trazo, desde 0);
// el primero es el inicio, el último el fin y los demás puntos de paso.
[System.Serializable]
public class LineaTrazo
{
    public string imagen;
    public List<Point> puntos;
}
