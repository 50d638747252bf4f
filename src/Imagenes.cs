// Una tarjeta de imagen: su nombre y la ruta de su foto ("" si no tiene).
[System.Serializable]
public class Imagenes
{
    public string nombre;
    public string path;
}
