using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

// Lo que se guarda de las tarjetas de imágenes.
[System.Serializable]
public class SaveData
{
    public List<Imagenes> imagenes;
}

// Guarda y lee las tarjetas en un fichero JSON bajo persistentDataPath.
public class SaveManager
{
    public static SaveManager Instance = new SaveManager();

    private static readonly JsonSerializerOptions opciones = new JsonSerializerOptions { IncludeFields = true };

    private string fichero
    {
        get { return Path.Combine(Application.persistentDataPath, "tarjetasImagenes.json"); }
    }

    // Devuelve lo guardado, o null si aún no se ha guardado nada.
    public SaveData getSaveData()
    {
        if (!File.Exists(fichero))
        {
            return null;
        }
        return JsonSerializer.Deserialize<SaveData>(File.ReadAllText(fichero), opciones);
    }

    public void SaveDataToFile(SaveData data)
    {
        File.WriteAllText(fichero, JsonSerializer.Serialize(data, opciones));
    }
}
