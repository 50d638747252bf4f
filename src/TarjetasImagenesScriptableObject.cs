/*
 * Editor-creatable asset that stores a serialized list of Imagenes entries.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "TarjetasImagenes", menuName = "ScriptableObjects/TarjetasImagenes", order = 2)]
public class TarjetasImagenesScriptableObject : ScriptableObject
{
    public List<Imagenes> imagenes;
}
