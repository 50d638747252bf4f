using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GamesTests : SceneTest
{
    /// <summary>
    /// A one-second mono clip: 44100 samples at 44100 Hz.
    /// </summary>
    static AudioClip Clip(string name) => AudioClip.Create(name, 44100, 1, 44100, false);

    [Fact]
    public void MenuInCatalanResetsTheFlagsAndEachButtonLoadsItsGame()
    {
        GameState g = GameState.Instance;
        // The flags are set opposite to what start-up must leave. The selector then clears IsBingo
        // and sets both first-time flags to true.
        g.Languaje = "CAT"; g.ActiveUserLevel = 1; g.IsBingo = true; g.IsFirstTime = g.IsFirstTimeSpec = false;
        Text place = Add<Text>("PLACE");
        SelectorJuegosScript s = SceneBuilder.Build<SelectorJuegosScript>("Controller");
        Engine.Step(0.02f);

        // Order: the PLACE text, the six game labels, then the level title "1".
        Assert.Equal(new[] { "JOCS", "Cartells", "Pluja de lletres", "Sons diferents", "3, 2, 1... enlairament!", "Bingo espacial", "Majúscules i minúscules", "1" },
            new[] { place, s.cartelesTxt, s.letrasTxt, s.sonidosTxt, s.depegueTxt, s.bingoTxt, s.mayminTxt, s.title }.Select(t => t.text));
        Assert.Equal("img3CatSprite imagenNivel1", s.img3Cat.sprite.name + " " + s.imagen.sprite.name);
        Assert.False(g.IsBingo);
        Assert.True(g.IsFirstTime && g.IsFirstTimeSpec);

        s.goToBingo(); s.goToCarteles(); s.goToMayus(); s.goToLluvia(); s.goToDespegue(); s.goToSonidos();
        g.ActiveUserLevel = 2;
        // At level 2 the sounds button loads its Nivel2 scene, where at level 1 it loaded
        // SonidosDiferentesScene.
        s.goToSonidos(); s.goBack();
        Assert.Equal(new[] { "bingoEspacial", "CreateCartelesScene", "MayusculasMinusculas", "LluviaLetrasScene", "DespegueScene",
            "SonidosDiferentesScene", "SonidosDiferentesNivel2Scene", "MainMenuScene" }, SceneManager.loadedScenes);
        Assert.Empty(Engine.exceptions);
    }

    static string Show(string l) => l == "NY" ? "Ñ" : l;

    [Fact]
    public void BingoDrawsEveryLetterOnceReshufflesAndSwitchesToVowels()
    {
        // The ball template: an Image with the white sprite and a child Text for its label.
        GameObject ball = Add<Image>("Image").gameObject;
        ball.GetComponent<Image>().sprite = SceneBuilder.Blank("bolaBlanca");
        Add<Text>("Text", ball);
        bingoController b = SceneBuilder.Build<bingoController>("Controller", x =>
        {
            x.letras = new List<string> { "A", "NY", "B" };
            x.vocales = new List<string> { "A", "E", "I", "O", "U" };
            x.sonidos = x.letras.Select(Clip).ToList();
            x.prefab = Engine.Prefab(ball);
            x.gameObject.AddComponent<AudioSource>();
            SceneBuilder.Fill(x.cartela);
        });
        List<Image> Balls() => b.parentPrefab.GetComponentsInChildren<Image>().ToList();
        // With red set, only balls whose sprite is bolaRoja count, which are the letters already
        // drawn.
        IEnumerable<string> Labels(bool red = false) => Balls().Where(i => !red || i.sprite.name == "bolaRoja").Select(i => i.GetComponentInChildren<Text>().text);
        AudioSource voice = b.GetComponent<AudioSource>();
        Engine.Step(0.02f);
        Assert.True(GameState.Instance.IsBingo);
        // The grid is built at start in letras order, with NY shown as Ñ.
        Assert.Equal(new[] { "A", "Ñ", "B" }, Labels());

        List<string> drawn = new List<string>();
        // This loops over a copy, because drawing past the last letter reorders letras. Each draw
        // takes the next letter in list order.
        foreach (string l in b.letras.ToList())
        {
            b.spawnLetra();
            // 1.2 s after a draw, the letter shows in both cases, its ball is red and its clip is
            // playing.
            Engine.Run(1.2f);
            drawn.Add(Show(l));
            Assert.Equal(Show(l) + Show(l).ToLower(), b.letraMay.text + b.letraMin.text);
            Assert.Equal(drawn.OrderBy(x => x), Labels(true).OrderBy(x => x));
            Assert.True(voice.isPlaying);
            Assert.Equal(l, voice.clip.name);
            b.spawnLetra(); // still locked: nothing is drawn
            // The extra 0.9 s lets the lock pass before the next draw.
            Engine.Run(0.9f);
        }
        // After the last letter: a new order, the grid rebuilt white but for the new first letter.
        b.spawnLetra();
        Engine.Run(1.2f);
        // The reshuffle keeps the same three letters in some order.
        Assert.Equal(new[] { "A", "B", "NY" }, b.letras.OrderBy(x => x));
        Assert.Equal(Show(b.letras[0]), b.letraMay.text);
        Assert.Equal(3, Balls().Count);
        // The rebuilt grid has only the new first letter red.
        Assert.Equal(new[] { b.letraMay.text }, Labels(true));
        Engine.Run(0.9f);

        // Vocales swaps the button sprites and rebuilds the grid with the five vowels, in list
        // order.
        b.Vocales();
        Assert.True(b.animBola.GetBool("cambiarBoton"));
        Assert.Equal("vocalesActivado ABCdesactivado", b.botonVocales.sprite.name + " " + b.botonAbc.sprite.name);
        Assert.Equal(new[] { "A", "E", "I", "O", "U" }, Labels());
        b.spawnLetra();
        Engine.Run(1.2f);
        Assert.Equal(new[] { b.vocales[0] }, Labels(true));
        Assert.Equal(b.vocales[0], b.letraMay.text);
        Engine.Run(0.9f);
        b.botonABCcompleto();
        Assert.Equal("vocalesDesactivado ABCactivado", b.botonVocales.sprite.name + " " + b.botonAbc.sprite.name);
        // Back on the full alphabet the grid is rebuilt with no red ball, so earlier draws are
        // forgotten.
        Assert.Equal(new[] { "A", "Ñ", "B" }, Labels());
        Assert.Empty(Labels(true));

        // goImagenes sets BackGame before loading the picture cards scene.
        b.goImagenes();
        Assert.True(GameState.Instance.BackGame);
        Assert.Equal("TarjetasImagenesScene", SceneManager.lastLoaded);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void StarsAppearOneByOneAndATapFlipsTheCaseAfterAPause()
    {
        GameObject star = Add<Image>("Estrella").gameObject;
        CambiarLetra p = star.AddComponent<CambiarLetra>();
        p.estrella = star.GetComponent<Image>();
        p.texto = Add<Text>("texto", star).gameObject;
        p.estrellaMay = SceneBuilder.Blank("estrellaMay");
        p.estrellaMin = SceneBuilder.Blank("estrellaMin");
        // The two animation prefabs are spawned as children of a star when it flips. Child 0 is
        // its texto.
        p.EstrellaMayAnimacion = Engine.Prefab(new GameObject("MayAnim"));
        p.EstrellaMinAnimacion = Engine.Prefab(new GameObject("MinAnim"));
        Maysuculas m = SceneBuilder.Build<Maysuculas>("Controller", x =>
        {
            x.letras = new List<string> { "A", "B", "C" };
            x.audios = x.letras.Select(Clip).ToList();
            x.prefabLetra = Engine.Prefab(star);
            SceneBuilder.Fill(x.cartela);
        });
        CambiarLetra[] Stars() => m.parentLetras.GetComponentsInChildren<CambiarLetra>();
        string Letter(CambiarLetra c) => c.texto.GetComponent<Text>().text;
        // One star appears per step. The first appears after 0.02 s, the second 0.05 s later, the
        // third after another 0.05 s.
        Engine.Step(0.02f);
        Assert.Single(Stars());
        Engine.Step(0.05f);
        Assert.Equal(2, Stars().Length);
        Engine.Step(0.05f);
        CambiarLetra[] s = Stars();
        Assert.Equal("ABC", string.Concat(s.Select(Letter)));
        // Every star starts hidden, its text off and its alpha 0, until its appear event runs.
        Assert.All(s, c => Assert.False(c.texto.activeSelf || c.estrella.color.a > 0));
        foreach (CambiarLetra c in s) c.MostrarSprite(); // the event that ends the star's appear animation

        // A tap plays the letter's clip, makes the star transparent and spawns MayAnim. While it
        // runs, taps on other stars do nothing.
        s[0].cambioLetra();
        s[1].cambioLetra(); // locked
        Assert.True(m.reproductorDeLetras.isPlaying);
        Assert.Equal("A", m.reproductorDeLetras.clip.name);
        Assert.Equal(0, s[0].estrella.color.a);
        Assert.Equal("MayAnim(Clone)", s[0].transform.GetChild(1).name);
        Engine.Run(0.2f);
        // After 0.2 s the first letter has turned lowercase, with the estrellaMin sprite in orange
        // (1, 0.6, 0). The second star stayed B.
        Assert.Equal("aB", Letter(s[0]) + Letter(s[1]));
        Assert.Equal("estrellaMin", s[0].estrella.sprite.name);
        Assert.Equal(new Color(1, 0.6f, 0, 1), s[0].estrella.color);
        s[1].cambioLetra(); // locked for 0.5 s
        // By 0.5 s after the first tap the lock has passed, so this tap flips the star back to
        // uppercase in green.
        Engine.Run(0.3f);
        s[0].cambioLetra();
        Assert.Equal("A", m.reproductorDeLetras.clip.name);
        Engine.Run(0.2f);
        Assert.Equal("AB", Letter(s[0]) + Letter(s[1]));
        Assert.Equal("estrellaMay", s[0].estrella.sprite.name);
        Assert.Equal(new Color(0, 1, 0, 1), s[0].estrella.color);
        // The MinAnim clone lands at child 2, because the MayAnim clone is still at child 1.
        Assert.Equal("MinAnim(Clone)", s[0].transform.GetChild(2).name);
        Engine.Run(0.3f);

        m.goBack();
        Assert.Equal("SelectorJuegosScene", SceneManager.lastLoaded);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void LetterRainRunsFiveRoundsOfTargetsAmongDecoysThenShowsTheSuccessBox()
    {
        GameState.Instance.ActiveUserLevel = 1;
        GameObject bub = new GameObject("Burbuja");
        BurbujaBanyoScript p = bub.AddComponent<BurbujaBanyoScript>();
        p.minuscula = Add<Text>("minuscula", bub);
        p.mayuscula = Add<Text>("mayuscula", bub);
        p.burbujaExplotada = Obj("burbujaExplotada", bub);
        p.burbujaExplotada.SetActive(false);
        p.aciertoAudio = Add<AudioSource>("aciertoAudio", bub);
        p.falloAudio = Add<AudioSource>("falloAudio", bub);
        p.aciertoAudio.clip = Clip("acierto");
        p.falloAudio.clip = Clip("fallo");
        LluviaLetrasScript l = SceneBuilder.Build<LluviaLetrasScript>("Controller", x =>
        {
            x.burbujaPrefab = Engine.Prefab(bub);
            x.letraAmostrarMay.AddComponent<Text>();
            x.letraAmostrarMin.AddComponent<Text>();
            x.btnLetra.sprite = x.spriteMay;
            x.exitoBox.SetActive(false);
            SceneBuilder.Fill(x.cartela);
        });
        List<BurbujaBanyoScript> Bubbles() => l.parentBolas.GetComponentsInChildren<BurbujaBanyoScript>().ToList();

        // Each round starts 2.5 s after the previous hits. Progress is r/5, and the rocket sits at
        // -179 + 71.4·r, for example -179 in round 0 and 105.4 in round 4.
        for (int r = 0; r < 5; r++)
        {
            Engine.Run(2.5f);
            Assert.Equal(r / 5f, l.progreso.fillAmount, 3);
            Assert.Equal(-179 + r * 71.4f, l.cobete.transform.localPosition.x, 2);
            string target = l.letraAmostrarMin.GetComponent<Text>().text;
            List<BurbujaBanyoScript> all = Bubbles(), hits = all.Where(b => b.letra == target).ToList();
            // Each round has 2 to 4 bubbles with the target letter and 4 to 6 decoys.
            Assert.InRange(hits.Count, 2, 4);
            Assert.InRange(all.Count - hits.Count, 4, 6);
            Assert.All(hits, b => Assert.Equal(target.ToUpper() + target, b.mayuscula.text + b.minuscula.text));
            if (r == 0)
            {
                Vector3 at = all[0].transform.position;
                // After switchSpeed and 0.3 s the first bubble has moved, and the target and every
                // bubble show only the lowercase letter.
                l.switchSpeed();
                Engine.Run(0.3f);
                Assert.NotEqual(at, all[0].transform.position);
                Assert.True(l.letraAmostrarMin.activeSelf && !l.letraAmostrarMay.activeSelf);
                Assert.All(all, b => Assert.True(b.minuscula.gameObject.activeSelf && !b.mayuscula.gameObject.activeSelf));
                BurbujaBanyoScript wrong = all.First(b => b.letra != target);
                // A wrong bubble plays the failure sound and stays.
                wrong.tocado();
                Engine.Run(0.2f);
                Assert.True(wrong.falloAudio.isPlaying && wrong.gameObject.activeSelf);
            }
            foreach (BurbujaBanyoScript h in hits)
            {
                // A right bubble plays the success sound and disappears.
                h.tocado();
                Engine.Run(0.2f);
                Assert.True(h.aciertoAudio.isPlaying && !h.gameObject.activeSelf);
            }
        }
        Assert.Equal(1f, l.progreso.fillAmount);
        // After five rounds: -179 + 5·71.4 = 178, with progress full.
        Assert.Equal(178f, l.cobete.transform.localPosition.x, 2);
        Engine.Run(0.6f);
        // The success box is up 0.6 s after the last hit, with no bubble left. The selector scene
        // loads about 8 s later.
        Assert.True(l.exitoBox.activeSelf);
        Assert.Empty(Bubbles());
        Assert.Null(SceneManager.lastLoaded);
        Engine.Run(8.1f);
        Assert.Equal("SelectorJuegosScene", SceneManager.lastLoaded);
        Assert.Empty(Engine.exceptions);
    }
}
