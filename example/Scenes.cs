using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using StandIn;
using UnityEngine;

// The scenes that the example and the tests build as Unity would load them, and the web
// services (stand-in servers) that the first scene reaches.
public static class Scenes
{
    // The hosts that the code names: the licence API and the course-files bucket.
    public const string LicenceHost = "licencias.example";
    public const string FilesHost = "example-course-files.s3.eu-west-1.amazonaws.com";

    // Placeholder course packs under the names the code asks for, of blank art: the shared pack
    // (its Carteles_etiquetas/ folder marks it installed) and one pack a course.
    public static string MakePacks(string folder)
    {
        Directory.CreateDirectory(folder);
        byte[] png = new Texture2D(4, 4).EncodeToPNG();
        Zip(Path.Combine(folder, "FotocopiableDicClase_CAT.zip"), png, "Carteles_etiquetas/item_etiq_1.png", "DiccionarioClase/1.png", "fotocopiables/1.png");
        for (int n = 1; n <= 6; n++) Zip(Path.Combine(folder, n + "_CAT.zip"), png, "Coincidencia/1.png");
        return folder;
    }

    static void Zip(string file, byte[] data, params string[] entries)
    {
        using ZipArchive zip = ZipFile.Open(file, ZipArchiveMode.Create);
        foreach (string e in entries)
            using (Stream s = zip.CreateEntry(e).Open()) s.Write(data);
    }

    // Starts the two stand-in servers (the bucket's on the packs' folder) and points the code's
    // hosts at them through UNITY_HOSTS.
    public static (LicenceServer licences, CourseFilesServer files) StartServers(string packs)
    {
        var licences = new LicenceServer();
        var files = new CourseFilesServer(packs);
        licences.Start();
        files.Start();
        Environment.SetEnvironmentVariable("UNITY_HOSTS", LicenceHost + "=127.0.0.1:" + licences.Port + ";" + FilesHost + "=127.0.0.1:" + files.Port);
        return (licences, files);
    }

    // AgeSelectorScene: one object carrying AgeSelectorScript and ControlLicenciasScript, which share
    // the planets, the login panel and its user and password texts; the panels start hidden.
    public static AgeSelectorScript AgeSelector()
    {
        new GameObject("meteoritos");
        return SceneBuilder.Build<AgeSelectorScript>("AgeSelector", a =>
        {
            a.asteroide = Asset(a.asteroide);
            a.nave.AddComponent<Animator>();
            ControlLicenciasScript c = a.gameObject.AddComponent<ControlLicenciasScript>();
            c.planetas = a.planetas;
            c.cartelaLogin = a.panelLogin;
            c.usernameField = a.user;
            c.passwordField = a.pass;
            SceneBuilder.Fill(c);
            foreach (Component p in new Component[] { c.meterDatos.transform, c.accionHaciendo, c.textoComprobandoLicencia })
                p.transform.SetParent(a.panelLogin.transform, false);
            a.user.transform.SetParent(c.meterDatos.transform, false);
            a.pass.transform.SetParent(c.meterDatos.transform, false);
            foreach (GameObject p in new[] { a.descargaPanel, a.panelInternet, a.panelLogin, a.creditos, c.meterDatos })
                p.SetActive(false);
        });
    }

    // MainMenuScene: the menu's controller, with one picture a course; the planets that Start
    // may show begin hidden, and the meteor prefab carries destruirMeteorito.
    public static MainMenuScript MainMenu()
    {
        new GameObject("meteoritos");
        return SceneBuilder.Build<MainMenuScript>("Controller", m =>
        {
            m.asteroide = Asset(m.asteroide);
            m.asteroide.AddComponent<destruirMeteorito>();
            m.nivelesImages = Enumerable.Range(1, 6).Select(i => SceneBuilder.Blank("nivel" + i)).ToList();
            m.nave.AddComponent<Animator>();
            foreach (GameObject g in new[] { m.lectonautasInteractivo, m.ecrituraCreativa, m.planetasAlumno, m.objLibroMovil }) g.SetActive(false);
        });
    }

    // The meteor is a prefab (an asset outside the scene), not a child of the controller.
    static GameObject Asset(GameObject child)
    {
        UnityEngine.Object.DestroyImmediate(child);
        return Engine.Prefab(new GameObject("asteroide"));
    }
}
