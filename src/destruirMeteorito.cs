/*
 * Removes its own GameObject when destruir runs.
 */
using UnityEngine;

public class destruirMeteorito : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    void destruir(){
        Destroy(this.gameObject);
    }
}
