using UnityEngine;
using UnityEngine.UI;

public class sonido : MonoBehaviour
{
    public Sprite mute;
    public Sprite unmute;
    public Image imagenaudio;

    /// <summary>
    /// Static toggle joined to the master volume; it is set back to true whenever this component starts,
    /// so mute does not carry over scenes.
    /// </summary>
    public static bool volumen { get => AudioListener.volume > 0; set => AudioListener.volume = value ? 1 : 0; }

    // Start is called before the first frame update
    void Start()
    {
        volumen = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Flips the mute state; the icon shown is the action opposite to the new state.
    /// </summary>
    public void Activarsonido()
    {
        if (volumen)
        {
            imagenaudio.sprite = mute;
            volumen = false;
        }
        else
        {
            imagenaudio.sprite = unmute;
            volumen = true;
        }
    }
}
