using System;
using System.IO;
using UnityEngine;

// The tests' host: each test starts the engine stand-in afresh, with its own
// persistentDataPath and GameState, and builds its scene's objects as the scene holds them.
public abstract class SceneTest : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "lectura-test-" + Guid.NewGuid().ToString("N"));
    // What Debug.LogError wrote during the test.
    protected readonly StringWriter errors = new StringWriter();

    protected SceneTest()
    {
        Engine.Reset();
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataPath);
        GameState.Instance = new GameState();
        Console.SetError(errors);
    }

    public virtual void Dispose()
    {
        Engine.Reset();
        try { Directory.Delete(dataPath, true); } catch (IOException) { }
    }

    // A blank picture of w x h under dataPath (a path relative to it, or a full one).
    protected string Png(string path, int w, int h = 2)
    {
        path = Path.Combine(dataPath, path);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, new Texture2D(w, h).EncodeToPNG());
        return path;
    }

    protected static GameObject Obj(string name, GameObject parent = null)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform, false);
        return g;
    }

    protected static T Add<T>(string name, GameObject parent = null) where T : Component => Obj(name, parent).AddComponent<T>();
}
