/*
 * Editor-creatable asset that stores a serialized list of Ficha entries.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Data", menuName = "ScriptableObjects/FichaFichaSciptableObject", order = 1)]
public class FichaFichaSciptableObject : ScriptableObject {

    public List<Ficha> fichas;
}
