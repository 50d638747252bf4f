using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The course selector (AgeSelectorScene) against the stand-in licence server and course-files bucket.
public class AgeSelectorTests : SceneTest
{
    /// <summary>
    /// Saved as a Curso value. The licence server refuses it, as the start-up check test shows, so
    /// it never unlocks a course.
    /// </summary>
    const string Stored = "profesor/137917/ana/1234/01-01-2020/31-12-2099";
    readonly string packs;
    readonly LicenceServer licences;
    readonly CourseFilesServer files;

    public AgeSelectorTests()
    {
        packs = Scenes.MakePacks(dataPath + "-packs");
        (licences, files) = Scenes.StartServers(packs);
    }

    public override void Dispose()
    {
        licences.Stop();
        files.Stop();
        // Route reads this variable on every request, so a closed port left here would keep the
        // licence host unreachable in the tests that run after this one.
        Environment.SetEnvironmentVariable("UNITY_HOSTS", null);
        base.Dispose();
        Directory.Delete(packs, true);
    }

    string Data(string path) => Path.Combine(dataPath, path);

    // The scene after its first frame, the shared pack installed unless asked otherwise.
    AgeSelectorScript Scene(bool installed = true)
    {
        // This folder is what marks the shared pack as installed. Without it the scene starts by
        // downloading the pack, as the first test expects.
        if (installed) Directory.CreateDirectory(Data("Carteles_etiquetas"));
        AgeSelectorScript a = Scenes.AgeSelector();
        // One 0.02 s step runs the scene's first frame, so its start-up work is done before the
        // test acts.
        Engine.Step(0.02f);
        return a;
    }

    // Waits for real network work: frames of stand-in time, a short sleep each.
    static bool Net(Func<bool> done) => Engine.RunUntil(done, 120);

    /// <summary>
    /// Range(2, 5) yields 2 to 6, so this checks the keys Curso2 to Curso6. Curso1 is asserted on
    /// its own where needed.
    /// </summary>
    static bool NoCourseUnlocked() => !Enumerable.Range(2, 5).Any(n => PlayerPrefs.HasKey("Curso" + n));

    [Fact]
    public void FirstStartFetchesTheSharedPackThenACourseDownloadsAndIsEntered()
    {
        // With no shared pack, the panel hides the planets and shows "DESCARREGANT" until the pack
        // is unpacked. After unpacking, auxiliar.zip is gone.
        AgeSelectorScript a = Scene(installed: false);
        Assert.True(a.descargaPanel.activeSelf);
        Assert.False(a.planetas.activeSelf);
        Assert.Equal("DESCARREGANT", a.descargandoTxt.text);
        Assert.True(Net(() => !a.descargaPanel.activeSelf));
        Assert.True(File.Exists(Data("Carteles_etiquetas/item_etiq_1.png")));
        Assert.False(File.Exists(Data("auxiliar.zip")));

        a.goToAge(2);
        Assert.True(a.descargaPanel.activeSelf);
        var shown = new List<string>();
        // Each frame's percent text is recorded, because once the download ends the text reads
        // "Instalando". A percent value can only be caught mid-transfer.
        Assert.True(Net(() => { shown.Add(a.descargaPercent.text); return !a.descargaPanel.activeSelf; }));
        Assert.Contains(shown, t => t.EndsWith("%"));
        Assert.Equal("Instalando", a.descargaPercent.text);
        Assert.True(a.planetas.activeSelf);
        Assert.True(File.Exists(Data("2/Coincidencia/1.png")));
        Assert.False(File.Exists(Data("2.zip")));

        // A second tap on a course that is already downloaded enters it. The ship animates, the
        // level becomes 2, and MainMenuScene loads between 1.2 s and 1.4 s later.
        a.goToAge(2);
        Assert.True(a.animNave.GetBool("SeleccionarPlaneta"));
        Assert.Equal(2, GameState.Instance.ActiveUserLevel);
        Engine.Run(1.2f);
        Assert.Null(SceneManager.lastLoaded);
        Engine.Run(0.2f);
        Assert.Equal("MainMenuScene", SceneManager.lastLoaded);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void AFailedDownloadGivesThePlanetsBackAndALaterTapTriesAgain()
    {
        // With this zip missing on the server, the download of course 4 fails.
        File.Delete(Path.Combine(packs, "4_CAT.zip"));
        AgeSelectorScript a = Scene();
        a.goToAge(4);
        Assert.False(a.planetas.activeSelf);
        Assert.True(Net(() => !a.descargaPanel.activeSelf));
        Assert.True(a.planetas.activeSelf);
        // The failed course leaves no folder behind, and the next tap opens the download panel
        // again.
        Assert.False(Directory.Exists(Data("4")));
        a.goToAge(4);
        Assert.True(a.descargaPanel.activeSelf);
    }

    [Fact]
    public void OfflineShowsTheInternetPanelAndLeavesLaterTapsWorking()
    {
        AgeSelectorScript a = Scene();
        // With no reachability, a tap shows the internet panel and starts no download.
        Application.internetReachability = NetworkReachability.NotReachable;
        a.goToAge(2);
        Assert.True(a.panelInternet.activeSelf);
        Assert.False(a.planetas.activeSelf || a.descargaPanel.activeSelf);

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        a.goToAge(2);
        Assert.True(a.descargaPanel.activeSelf);
    }

    [Theory]
    [InlineData("CAT", true, "Error de connexió: alguna cosa no funciona amb les credencials.")]
    [InlineData("ESP", true, "Fallo de conexión, algo no funciona con tus credenciales.")]
    [InlineData("ESP", false, "Fallo de conexión, algo no funciona con tu conexión de internet. Parece ser su login de usuario.")]
    public void ALoginRefusedOrUnreachableSaysWhyThenClosesAndUnlocksNothing(string language, bool reachable, string message)
    {
        if (!reachable)
        {
            var closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            Environment.SetEnvironmentVariable("UNITY_HOSTS", Scenes.LicenceHost + "=" + closed.LocalEndpoint);
            closed.Stop();
        }
        AgeSelectorScript a = Scene();
        ControlLicenciasScript c = a.GetComponent<ControlLicenciasScript>();
        GameState.Instance.Languaje = language;
        a.panelLogin.SetActive(true);
        c.abrirCartela();
        Assert.True(c.meterDatos.activeSelf);
        a.user.text = "ana";
        a.pass.text = "1234";
        c.checkCuser();
        // checkCuser hides the credential fields at once, before any answer arrives.
        Assert.False(c.meterDatos.activeSelf);

        Assert.True(Net(() => c.accionHaciendo.text == message));
        // The reason stays on screen for more than 2.1 s and the login panel closes by 2.2 s.
        Engine.Run(2.1f);
        Assert.True(a.panelLogin.activeSelf);
        Engine.Run(0.1f);
        Assert.False(a.panelLogin.activeSelf);
        Assert.True(a.planetas.activeSelf);
        Assert.False(PlayerPrefs.HasKey("Curso1"));
        Assert.True(NoCourseUnlocked());
    }

    [Fact]
    public void AStoredLicenceIsCheckedAgainOnStartAndRefused()
    {
        // Stored before the scene starts, so start-up finds the licence and checks it again
        // ("Comprovant").
        PlayerPrefs.SetString("Curso1", Stored);
        AgeSelectorScript a = Scene();
        ControlLicenciasScript c = a.GetComponent<ControlLicenciasScript>();
        Assert.True(a.panelLogin.activeSelf);
        Assert.False(a.planetas.activeSelf);
        Assert.Equal("Comprovant", c.textoComprobandoLicencia.text);

        Assert.True(Net(() => c.accionHaciendo.text.Contains("credencials")));
        Engine.Run(2.2f);
        Assert.False(a.panelLogin.activeSelf);
        Assert.True(a.planetas.activeSelf);
        // A refused licence keeps its stored string and unlocks no course.
        Assert.Equal(Stored, PlayerPrefs.GetString("Curso1"));
        Assert.True(NoCourseUnlocked());
    }

    [Fact]
    public void LogOutAndItsButtonForgetTheStoredLicences()
    {
        AgeSelectorScript a = Scene();
        ControlLicenciasScript c = a.GetComponent<ControlLicenciasScript>();
        // Set after start-up, so no check runs. logOut removes the key and turns CheckLicence off.
        PlayerPrefs.SetString("Curso1", Stored);
        a.logOut();
        Assert.False(PlayerPrefs.HasKey("Curso1"));
        Assert.False(GameState.Instance.CheckLicence);

        PlayerPrefs.SetString("Curso2", Stored);
        a.panelLogin.SetActive(true);
        // The button removes the keys at once and shows "Cerrando sesión". The login panel closes
        // later, which Net waits for.
        c.logOutButton();
        Assert.Equal("Cerrando sesión", c.textoComprobandoLicencia.text);
        Assert.False(PlayerPrefs.HasKey("Curso2"));
        Assert.True(Net(() => !a.panelLogin.activeSelf));
        Assert.True(a.planetas.activeSelf);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void TheFifthVersionPressWipesLicencesAndCoursesAndQuits()
    {
        Directory.CreateDirectory(Data("2"));
        AgeSelectorScript a = Scene();
        PlayerPrefs.SetString("Curso2", Stored);
        // Four presses change nothing. The fifth deletes the course folders, the shared pack and
        // the Curso keys, then asks to quit.
        for (int i = 0; i < 4; i++) a.versionPressed();
        Assert.False(Application.quitRequested);
        Assert.True(Directory.Exists(Data("2")));

        a.versionPressed();
        Assert.True(Application.quitRequested);
        Assert.False(Directory.Exists(Data("2")) || Directory.Exists(Data("Carteles_etiquetas")));
        Assert.False(PlayerPrefs.HasKey("Curso2"));
    }

    [Fact]
    public void CreditsShowTheirOptionsOpenTheGuideAndLeadToOtherScenesOrQuit()
    {
        AgeSelectorScript a = Scene();
        // op2 is moved first to show that opening the credits puts it at (-2.7, 12.5) and that
        // within 1 s it is back at (3, -1).
        a.op2.transform.localPosition = new Vector3(3, -1, 0);
        a.toogleCreditos();
        Assert.True(a.creditos.activeSelf);
        Assert.False(a.planetas.activeSelf);
        Assert.Equal(new Vector3(-2.7f, 12.5f, 0), a.op2.transform.localPosition);
        Engine.Run(1f);
        Assert.Equal(new Vector3(3, -1, 0), a.op2.transform.localPosition);

        a.showGuia();
        Assert.False(a.creditos.activeSelf);
        Assert.True(a.planetas.activeSelf);
        string url = Assert.Single(Application.openedURLs);
        Assert.EndsWith("/StreamingAssets/guia.pdf", url);
        Assert.True(File.Exists(Uri.UnescapeDataString(url.Substring("file:///".Length))));

        a.goToCreditos();
        a.goRequisitos();
        // loadedScenes keeps every load in order.
        Assert.Equal(new[] { "CreditosScene", "RequisitosScene" }, SceneManager.loadedScenes);
        a.close();
        Assert.True(Application.quitRequested);
        Assert.Empty(Engine.exceptions);
    }
}
