using System;
using System.Collections;
using System.IO;
using UnityEngine;

// Utilidades comunes a las escenas.
public class UtilitisScript
{
    // Corrutina: al frame siguiente carga la imagen del fichero y la pasa a onLoaded,
    // o pasa null si no existe o no se puede decodificar.
    public static IEnumerator LoadTexture(string path, Action<Texture2D> onLoaded)
    {
        yield return null;
        Texture2D texture = null;
        if (File.Exists(path))
        {
            texture = new Texture2D(2, 2);
            if (!texture.LoadImage(File.ReadAllBytes(path)))
            {
                texture = null;
            }
        }
        onLoaded(texture);
    }
}
