using UnityEngine;
using UnityEngine.UI;

public class prefabCarta : MonoBehaviour
{
    /// <summary>
    /// Picture that ControllerDespuegue.loadImage fills for this card.
    /// </summary>
    public Image foto;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void destruir()
    {
        Destroy(gameObject);
    }
}
