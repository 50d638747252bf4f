using System;
using System.Reflection;
using UnityEngine;

// Unity's part in building a scene: the object that carries a script gets, for each of
// the script's public GameObject and component fields still empty, a child object
// named after the field (with that component), and its fields are set before Awake.
public static class SceneBuilder
{
    public static T Build<T>(string name, Action<T> fill = null, GameObject parent = null) where T : MonoBehaviour
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform, false);
        g.SetActive(false);
        T script = g.AddComponent<T>();
        Fill(script);
        fill?.Invoke(script);
        g.SetActive(true);
        return script;
    }

    public static void Fill(MonoBehaviour script)
    {
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (f.GetValue(script) is UnityEngine.Object o && o) continue;
            if (f.FieldType == typeof(GameObject))
                f.SetValue(script, Child(script, f.Name));
            else if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract)
                f.SetValue(script, typeof(Transform).IsAssignableFrom(f.FieldType) ? Child(script, f.Name).transform : Child(script, f.Name).AddComponent(f.FieldType));
            else if (f.FieldType == typeof(Sprite))
                f.SetValue(script, Blank(f.Name));
        }
    }

    static GameObject Child(MonoBehaviour script, string name)
    {
        GameObject c = new GameObject(name);
        c.transform.SetParent(script.transform, false);
        return c;
    }

    public static Sprite Blank(string name)
    {
        Sprite s = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
        s.name = name;
        return s;
    }
}
