using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host that does Unity's part for the game's first scene (AgeSelectorScene): it starts the
// stand-in servers on placeholder course packs, builds each scene asked for, runs the player loop
// and prints what the scene shows (its texts and objects as they change) and the scenes asked for.
// Commands, as arguments (';' between them) or typed lines: a public method of the scene's scripts,
// as its buttons call it, with its arguments (goToAge 2, abrirCartela, checkCuser <user> <password>,
// logOut, logOutButton, toogleCreditos, showGuia, close...); quit. No arguments and no input: a demo.
public static class Program
{
    static readonly string[] Demo = { "goToAge 2", "abrirCartela", "checkCuser usuario contraseña", "goToAge 2" };
    static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
    static readonly Dictionary<UnityEngine.Object, string> shown = new Dictionary<UnityEngine.Object, string>();
    static float changed;
    static int urls;

    public static int Main(string[] args)
    {
        string temp = Path.Combine(Path.GetTempPath(), "lectura-example-" + Guid.NewGuid().ToString("N"));
        var (licences, files) = Scenes.StartServers(Scenes.MakePacks(Path.Combine(temp, "packs")));
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")))
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(temp, "data"));
        Console.WriteLine("persistentDataPath: " + Application.persistentDataPath);
        SceneManager.sceneRequested += Load;
        Load("AgeSelectorScene");
        Settle();
        foreach (string line in Commands(args))
            if (!Do(line.Split(' ', StringSplitOptions.RemoveEmptyEntries))) break;
        licences.Stop();
        files.Stop();
        try { Directory.Delete(temp, true); } catch (IOException) { }
        return 0;
    }

    static IEnumerable<string> Commands(string[] args)
    {
        if (args.Length > 0) return string.Join(" ", args).Split(';');
        if (!Console.IsInputRedirected) Console.WriteLine("Commands: goToAge <n>, abrirCartela, checkCuser <user> <password>, logOut, logOutButton, toogleCreditos, showGuia, versionPressed, close, quit");
        string first = Console.ReadLine();
        return first == null ? Demo : Lines(first);
    }

    static IEnumerable<string> Lines(string line)
    {
        for (; line != null; line = Console.ReadLine()) yield return line;
    }

    // Unity loads the scene: the host builds its objects.
    static void Load(string scene)
    {
        Console.WriteLine("[scene asked for] " + scene);
        scripts.Clear();
        shown.Clear();
        if (scene == "AgeSelectorScene")
        {
            AgeSelectorScript a = Scenes.AgeSelector();
            scripts.AddRange(new MonoBehaviour[] { a, a.GetComponent<ControlLicenciasScript>() });
        }
        else if (scene == "MainMenuScene") scripts.Add(Scenes.MainMenu());
        else Console.WriteLine("  (not built by this example)");
        Watch(false);
    }

    // A command is a button press: the public method of that name on the scene's scripts.
    static bool Do(string[] w)
    {
        if (w.Length == 0) return true;
        Console.WriteLine("> " + string.Join(" ", w));
        if (w[0] == "quit") return false;
        ControlLicenciasScript licence = scripts.OfType<ControlLicenciasScript>().FirstOrDefault();
        if (licence != null && w[0] == "abrirCartela") licence.cartelaLogin.SetActive(true); // the login button shows its panel too
        if (licence != null && w[0] == "checkCuser" && w.Length > 2) { licence.usernameField.text = w[1]; licence.passwordField.text = w[2]; }
        // The licence script's checkCuser first: the age selector's is empty.
        MethodInfo m = scripts.AsEnumerable().Reverse().Select(s => s.GetType().GetMethod(w[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)).FirstOrDefault(x => x != null);
        if (m == null) { Console.WriteLine("  no such button"); return true; }
        try
        {
            object[] values = m.GetParameters().Select((p, i) => Convert.ChangeType(w[i + 1], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            m.Invoke(scripts.First(s => s.GetType() == m.DeclaringType), values);
        }
        catch (Exception e) { Console.WriteLine("  " + (e.InnerException ?? e).Message); }
        Settle();
        if (Application.quitRequested) Console.WriteLine("[quit]");
        return !Application.quitRequested;
    }

    // Runs frames (50 a second of stand-in time) until the screen has been still for 3 seconds
    // and no download is showing.
    static void Settle()
    {
        float end = Time.time + 120;
        changed = Time.time;
        while ((Time.time - changed < 3 || scripts.OfType<AgeSelectorScript>().Any(a => a && a.descargaPanel.activeSelf))
               && Time.time < end && !Application.quitRequested)
        {
            Engine.Step(0.02f);
            Watch(true);
            Thread.Sleep(1);
        }
    }

    // Prints the scripts' texts and objects that changed (objects by their field's name).
    static void Watch(bool print)
    {
        foreach (MonoBehaviour s in scripts.Where(s => s))
            foreach (FieldInfo f in s.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object o = f.GetValue(s);
                string v = o is Text t && t ? "\"" + t.text.Replace("\n", " ") + "\"" : o is GameObject g && g ? (g.activeSelf ? "shown" : "hidden") : null;
                if (v == null || shown.TryGetValue((UnityEngine.Object)o, out string was) && was == v) continue;
                shown[(UnityEngine.Object)o] = v;
                if (!print) continue;
                Console.WriteLine("  " + f.Name + ": " + v);
                changed = Time.time;
            }
        for (; print && urls < Application.openedURLs.Count; urls++) Console.WriteLine("  [opened] " + Application.openedURLs[urls]);
    }
}
