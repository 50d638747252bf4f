using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuPiecesTests : SceneTest
{
    static MainMenuScript Menu()
    {
        MainMenuScript menu = Scenes.MainMenu();
        Engine.Step(0.02f);
        return menu;
    }

    /// <summary>
    /// Every spawned meteor becomes a child of the meteoritos object.
    /// </summary>
    static int Meteors() => GameObject.Find("meteoritos").transform.childCount;

    [Fact]
    public void CourseOneInSpanishForTheTeacherShowsTheVowelsAndGoesToTheInteractiveLectonautas()
    {
        GameState.Instance.ActiveUserLevel = 1;
        MainMenuScript m = Menu();

        Assert.Equal("A, E, I, O, U, Y \n(sonido vocálico)", m.titulo.text);
        Assert.Equal("nivel1", m.imgMostrar.sprite.name);
        // Course 1 for the teacher shows the interactive lectonautas, phonological matching,
        // tracing and the four teacher tools. The student planets stay hidden.
        Assert.True(m.lectonautasInteractivo.activeSelf && m.coincidenciaFono.activeSelf && m.trazoDeLetrasObj.activeSelf);
        Assert.False(m.lectoNautas.activeSelf || m.objLibroMovil.activeSelf || m.ecrituraCreativa.activeSelf || m.planetasAlumno.activeSelf);
        Assert.True(m.targetasImagenes.activeSelf && m.diccionarioClase.activeSelf && m.fotocopiables.activeSelf && m.generadorTextos.activeSelf);

        m.goLectonautas();
        // The scene loads within 1.35 s of the tap.
        Engine.Run(1.35f);
        Assert.Equal("LectonautasInteractivasScene", SceneManager.lastLoaded);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void CourseSixInCatalanForAStudentShowsCreativeWritingAndHidesTracingAndTeacherTools()
    {
        GameState.Instance.Languaje = "CAT";
        GameState.Instance.ActiveUserLevel = 6;
        // As a student at course 6, tracing, phonological matching and the teacher tools are
        // hidden, and creative writing and the student planets are shown.
        GameState.Instance.IsAlumno = true;
        MainMenuScript m = Menu();

        Assert.Equal("Grups \n consonàntics", m.titulo.text);
        Assert.Equal("NIVELL", m.nivel1Txt.text);
        Assert.Equal("Traços de lletres", m.trazosTxt.text);
        Assert.Equal("nivel6", m.imgMostrar.sprite.name);
        Assert.True(m.ecrituraCreativa.activeSelf && m.lectoNautas.activeSelf && m.planetasAlumno.activeSelf);
        Assert.False(m.trazoDeLetrasObj.activeSelf || m.coincidenciaFono.activeSelf || m.objLibroMovil.activeSelf || m.lectonautasInteractivo.activeSelf);
        Assert.False(m.targetasImagenes.activeSelf || m.diccionarioClase.activeSelf || m.fotocopiables.activeSelf || m.generadorTextos.activeSelf);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void MeteorsSpawnAfterOneSecondThenEveryFiveToNineAndTheirAnimationEventDestroysOne()
    {
        GameState.Instance.ActiveUserLevel = 2;
        Menu();
        // The first meteor arrives at exactly 1 s: none at 0.96 s, one at 1.00 s.
        Engine.Run(0.96f);
        Assert.Equal(0, Meteors());
        Engine.Run(0.04f);
        Assert.Equal(1, Meteors());
        Assert.Equal("asteroide(Clone)", GameObject.Find("meteoritos").transform.GetChild(0).name);
        // The second meteor arrives more than 4.96 s and at most 9 s after the first, checked at
        // 5.96 s and 10 s of total time.
        Engine.Run(4.96f);
        Assert.Equal(1, Meteors());
        Engine.Run(4.04f);
        Assert.Equal(2, Meteors());

        // The meteor's animation event calls destruir by name.
        destruirMeteorito d = GameObject.Find("meteoritos").GetComponentsInChildren<destruirMeteorito>()[0];
        // destruir is non-public, so it is called by reflection the way an animation event would
        // call it.
        typeof(destruirMeteorito).GetMethod("destruir", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(d, null);
        Engine.Step(0.02f);
        Assert.Equal(1, Meteors());
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void EachPlanetButtonSelectsThePlanetOnTheShipAndLoadsItsSceneAfterItsFlight()
    {
        var buttons = new (Action<MainMenuScript> press, string scene)[]
        {
            (m => m.goFichas(), "FichaFichaSelectorScene"), (m => m.goFotocopiables(), "FotocopiablesScene"),
            (m => m.goCrearTexto(), "CreateTextScene"), (m => m.goGestosAnimados(), "GestosAnimadosScene"),
            (m => m.goJuegos(), "SelectorJuegosScene"), (m => m.goTrazos(), "SelectorTrazoScene"),
            (m => m.goFonologica(), "CoincidenciaFonologicaScene"), (m => m.goLectonautas(), "LectonautasScene"),
            (m => m.goLibroMobil(), "LibroMovilScene"), (m => m.goDiccionarioClase(), "DiccionarioClaseScene"),
            (m => m.goTargetasImagenes(), "TarjetasImagenesScene"), (m => m.goEscrituraCreativa(), "EscrituraCreativaScene"),
        };
        GameState.Instance.ActiveUserLevel = 2;
        foreach (var (press, scene) in buttons)
        {
            MainMenuScript m = Menu();
            press(m);
            Assert.True(m.animNave.GetBool("SeleccionarPlaneta"), scene);
            // Each planet's scene loads between 1.26 s and 1.32 s after its button.
            Engine.Run(1.26f);
            Assert.NotEqual(scene, SceneManager.lastLoaded);
            Engine.Run(0.06f);
            Assert.Equal(scene, SceneManager.lastLoaded);
            Engine.Step(0.02f);
        }
        // Back from the menu goes to the course selector.
        Menu().goBack();
        Assert.Equal("AgeSelectorScene", SceneManager.lastLoaded);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void TheDogsAndCatsIdleLoopsRunOnceTheirAnimationEventStartsThem()
    {
        GameState.Instance.ActiveUserLevel = 2;
        MainMenuScript m = Menu();
        // Each call picks one of the two eye parameters to set.
        m.ElegirAnimacionPerro();
        m.ElegirAnimacionGato();
        foreach (Animator a in new[] { m.animPerro, m.animGato })
            Assert.True(a.GetBool("moverOjos") || a.GetBool("cerrarOjos"));

        // Fresh animators show that the loop chooses again within 1 to 4 seconds.
        m.animPerro = Add<Animator>("perro2");
        m.animGato = Add<Animator>("gato2");
        Engine.Run(4.1f);
        foreach (Animator a in new[] { m.animPerro, m.animGato })
            Assert.True(a.GetBool("moverOjos") || a.GetBool("cerrarOjos"));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void UpperBarTakesTheCourseColourAndCatalanLabelAndItsButtonsAndTheInfoAndSheetsBackButtonsWork()
    {
        GameState.Instance.Languaje = "CAT";
        GameState.Instance.ActiveUserLevel = 2;
        Text nivel = Add<Text>("NIVEL");
        UpperBarScript bar = SceneBuilder.Build<UpperBarScript>("UpperBar", b => b.gameObject.AddComponent<Image>());
        Engine.Step(0.02f);
        // Course 2's colour is (10, 107, 145) out of 255. The Text named NIVEL gets the Catalan
        // "NIVELL".
        Assert.Equal(new Color(10 / 255f, 107 / 255f, 145 / 255f), bar.GetComponent<Image>().color);
        Assert.Equal("NIVELL", nivel.text);

        InfoControllerScript info = SceneBuilder.Build<InfoControllerScript>("Info");
        LaminasSelectorScript laminas = SceneBuilder.Build<LaminasSelectorScript>("Laminas");
        var presses = new (Action press, string scene)[]
        {
            (bar.goToHome, "MainMenuScene"), (bar.goToAgeSelector, "AgeSelectorScene"),
            (info.goBack, "AgeSelectorScene"), (laminas.goBack, "MainMenuScene"),
        };
        // lastLoaded is checked after each press, so each button's own scene is seen.
        foreach (var (press, scene) in presses)
        {
            press();
            Assert.Equal(scene, SceneManager.lastLoaded);
        }
        bar.close();
        Assert.True(Application.quitRequested);
        // Cleared so that the info card's close is seen on its own.
        Application.quitRequested = false;
        info.close();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void PhotocopiablesShowTheCoursesSheetsAndEachButtonOpensItsPdf()
    {
        GameState.Instance.ActiveUserLevel = 3;
        FotocopiablesScript f = SceneBuilder.Build<FotocopiablesScript>("Controller", s =>
        {
            foreach (string kind in new[] { "letras", "rimas", "persons", "refuerzo" })
                typeof(FotocopiablesScript).GetField(kind).SetValue(s, Enumerable.Range(1, 6).Select(i => SceneBuilder.Blank(kind + i)).ToList());
        });
        Engine.Step(0.02f);
        Assert.Equal("3", f.title.text);
        // Course 3 takes the third sprite (letras3, rimas3, refuerzo3) but persons always uses its
        // first.
        Assert.Equal(new[] { "letras3", "rimas3", "persons1", "refuerzo3" }, new[] { f.litraIMG, f.rimaImg, f.personImg, f.refuerzoImg }.Select(i => i.sprite.name));

        f.showLetras(); f.showRiams(); f.showPersonajes(); f.showRefuerzo();
        string[] pdfs = { "letras_3.pdf", "rimas_3.pdf", "personajes.pdf", "refuerzo_3.pdf" };
        Assert.Equal(pdfs.Select(p => Path.Combine(dataPath, "fotocopiables", p)),
            Application.openedURLs.Select(u => "/" + u.Substring("file:".Length).TrimStart('/')));
        f.goBack();
        Assert.Equal("MainMenuScene", SceneManager.lastLoaded);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void InfoCardGrowsOverItsBackgroundAndHidesItOnlyOnceItHasShrunk()
    {
        CartelaInfoScript c = SceneBuilder.Build<CartelaInfoScript>("Info", s => s.fondo.SetActive(false));
        Engine.Step(0.02f);
        // Showing turns the background on at once and grows the card from zero. It is partway at
        // 0.12 s and full size by 0.26 s.
        c.showCartelaCartela();
        Assert.True(c.fondo.activeSelf);
        Assert.Equal(Vector3.zero, c.cartela.transform.localScale);
        Engine.Run(0.12f);
        Assert.InRange(c.cartela.transform.localScale.x, 0.1f, 0.9f);
        Engine.Run(0.14f);
        Assert.Equal(Vector3.one, c.cartela.transform.localScale);

        c.closeCartela();
        // While shrinking, the background stays on. It goes off only when the scale reaches zero,
        // between 0.2 s and 0.26 s after closing.
        Engine.Run(0.2f);
        Assert.True(c.fondo.activeSelf);
        Assert.InRange(c.cartela.transform.localScale.x, 0.01f, 0.5f);
        Engine.Run(0.06f);
        Assert.False(c.fondo.activeSelf);
        Assert.Equal(Vector3.zero, c.cartela.transform.localScale);
    }

    [Fact]
    public void MuteButtonSwapsItsIconAndSilencesTheGameAndANewSceneTurnsTheSoundBackOn()
    {
        sonido s = SceneBuilder.Build<sonido>("Sonido");
        Engine.Step(0.02f);
        // Each press swaps the icon and sets the listener volume to 0 or 1.
        s.Activarsonido();
        Assert.Equal("mute", s.imagenaudio.sprite.name);
        Assert.Equal(0f, AudioListener.volume);
        s.Activarsonido();
        Assert.Equal("unmute", s.imagenaudio.sprite.name);
        Assert.Equal(1f, AudioListener.volume);

        s.Activarsonido();
        // Left muted, a newly built mute button turns the static volumen back to true and the
        // volume back to 1.
        SceneBuilder.Build<sonido>("Sonido");
        Engine.Step(0.02f);
        Assert.True(sonido.volumen);
        Assert.Equal(1f, AudioListener.volume);
    }

    [Fact]
    public void SuccessStarsSayWellDoneInCatalanAndTheirAnimationEventsPlaySoundsAndStartTheShip()
    {
        GameState.Instance.Languaje = "CAT";
        animacionestrellas a = SceneBuilder.Build<animacionestrellas>("Estrellas", s =>
        {
            s.estrellas.clip = AudioClip.Create("estrellas", 44100, 1, 44100, false);
            s.bien.clip = AudioClip.Create("bien", 44100, 1, 44100, false);
        });
        Engine.Step(0.02f);
        // The Catalan text is set on the first frame. The other calls stand for the star
        // animation's events.
        Assert.Equal("ENHORABONA!", a.muyBien.text);
        a.sonidoestrella();
        Assert.True(a.estrellas.isPlaying);
        a.bieen();
        Assert.True(a.bien.isPlaying);
        a.animacionNave();
        Assert.True(a.nave.GetBool("empezarAnimacion"));

        GameObject button = Obj("Boton");
        button.SetActive(false);
        Collider col = button.AddComponent<Collider>();
        button.AddComponent<ColliderButtonInteraction>();
        // The component is added while the object is inactive, and by the time the object is
        // active it has made the collider a trigger.
        button.SetActive(true);
        Assert.True(col.isTrigger);
    }
}
