/*
 * Keeps the required collider a trigger, set on editor reset and again at Awake.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class ColliderButtonInteraction : MonoBehaviour
{
    void Reset()
    {
        GetComponent<Collider>().isTrigger = true;

    }
    void Awake()
    {
        GetComponent<Collider>().isTrigger = true;
    }

}
