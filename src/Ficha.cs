// Una ficha del listado: su número y su tipo.
[System.Serializable]
public class Ficha
{
    public int index;
    public TypeFicha myTypeFicha;
}

public enum TypeFicha { presentacion, discriminacion, auditiva, grafo, lectore, escritura }
