/*
 * Editor-creatable asset that stores a serialized list of nivelDespegue entries in niveles.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "DataNivelesDespegue", menuName = "ScriptableObjects/NivelesDespegue", order = 1)]
public class NivelesDespegue : ScriptableObject {

    public List<nivelDespegue> niveles;
}
