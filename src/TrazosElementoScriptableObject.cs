/*
 * Editor-creatable asset that stores a serialized list of Trazo entries in Trazos.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Trazo", menuName = "ScriptableObjects/TrazosElementoScriptableObject", order = 2)]
public class TrazosElementoScriptableObject : ScriptableObject
{
    public List<Trazo> Trazos;
}
