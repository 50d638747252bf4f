using System.Collections.Generic;

// Un nivel del juego de despegue: sus rondas, cada una con sus palabras.
[System.Serializable]
public class nivelDespegue
{
    public List<RondaDespegue> rondaDespegue;
}

[System.Serializable]
public class RondaDespegue
{
    public List<plabraDespegue> palabras;
}

// Una palabra y su imagen (ruta relativa a la carpeta del nivel).
[System.Serializable]
public class plabraDespegue
{
    public string palabra;
    public string imgPath;
}
