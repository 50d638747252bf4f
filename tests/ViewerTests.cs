/*
 * Checks the worksheet selector and viewer, the phonological viewer, the mobile book and the
 * animated gestures screen, each built with SceneBuilder and run on the engine's simulated time.
 * Selector sets level and language, places a mini prefab and builds a selector with two course
 * lists in which index level − 1 picks the course. It also wires each skill toggle to tocadoOption
 * with its 1-based position. The other tests set GameState and write the pictures a screen reads
 * before building that screen. Each test ends by requiring that the engine recorded no exceptions.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Worksheets browser and viewer, phonological viewer, mobile book, animated gestures.
// Course-pack pictures are blank PNGs whose width tells which file a screen shows.
public class ViewerTests : SceneTest
{
    public ViewerTests() { GameState.Instance.ResourcesPath = dataPath; }

    /// <summary>
    /// The width of the shown picture, which tells which file it came from.
    /// </summary>
    static int W(Image i) => i.sprite.texture.width;
    /// <summary>
    /// True while the object's button can be pressed; the tests use it to check prev and next at
    /// the ends.
    /// </summary>
    static bool On(GameObject g) => g.GetComponent<Button>().interactable;
    static void Buttons(params GameObject[] gs) { foreach (GameObject g in gs) g.AddComponent<Button>(); }

    /// <summary>
    /// Each pair becomes a worksheet with that index and type, kept in the given order.
    /// </summary>
    static FichaFichaSciptableObject Course(params (int, TypeFicha)[] f)
    {
        FichaFichaSciptableObject o = ScriptableObject.CreateInstance<FichaFichaSciptableObject>();
        o.fichas = f.Select(x => new Ficha { index = x.Item1, myTypeFicha = x.Item2 }).ToList();
        return o;
    }

    FichaFichaSelectorScript Selector(int level, string lang)
    {
        GameState.Instance.ActiveUserLevel = level;
        GameState.Instance.Languaje = lang;
        Add<Text>("PLACE");
        PlaceholderMiniFichaFichaScript mini = SceneBuilder.Build<PlaceholderMiniFichaFichaScript>("mini");
        Object.DestroyImmediate(mini.parent.gameObject); // the prefab's parent is set by the selector
        Engine.Prefab(mini.gameObject);
        // An empty course fills the list slots this test does not read.
        var empty = Course();
        return SceneBuilder.Build<FichaFichaSelectorScript>("Controller", s =>
        {
            s.prefabMini = mini.gameObject;
            s.desSelected = new Font(); s.fontSelected = new Font();
            // Slot 1 serves level 2 and holds three worksheets; the middle one is a discrimination
            // sheet.
            s.listaFichas = new List<FichaFichaSciptableObject> { empty, Course((1, TypeFicha.presentacion), (2, TypeFicha.discriminacion), (3, TypeFicha.presentacion)), empty };
            // In the Catalan list, slot 2 serves level 3 and holds worksheets 4 and 5.
            s.listaFichasCat = new List<FichaFichaSciptableObject> { empty, empty, Course((4, TypeFicha.escritura), (5, TypeFicha.grafo)) };
            Toggle[] t = { s.todas, s.letra, s.visual, s.auditivo, s.grafo, s.lectura, s.escritura };
            // Toggle i reports option i + 1, so todas is 1 and escritura is 7. o is copied on each
            // pass because the lambda would otherwise capture the single loop variable i and
            // report 8 for every toggle.
            for (int i = 0; i < t.Length; i++) { int o = i + 1; t[i].gameObject.AddComponent<Text>(); t[i].onValueChanged.AddListener(_ => s.tocadoOption(o)); }
        });
    }

    [Fact]
    public void SelectorBuildsColouredThumbnailsFiltersBySkillAndOpensTheShownOnes()
    {
        // Thumbnails 01 to 03 are 11, 12 and 13 pixels wide.
        for (int i = 1; i <= 3; i++) Png("2/Fichas/0" + i + "_min.jpg", 10 + i);
        FichaFichaSelectorScript s = Selector(2, "ESP");
        // Thumbnails are built over several frames, so the test waits until all three exist.
        Assert.True(Engine.RunUntil(() => s.listaFichasPintadas?.Count == 3, 1));
        Assert.True(s.todas.isOn);
        var minis = s.listaFichasPintadas.Select(g => g.GetComponent<PlaceholderMiniFichaFichaScript>()).ToList();
        Assert.Equal(new[] { "1", "2", "3" }, minis.Select(m => m.number.text));
        Assert.Equal(new[] { 11, 12, 13 }, minis.Select(m => W(m.miniFicha)));
        // The discrimination sheet gets a red background with a matching triangle; a presentation
        // sheet's triangle is light blue.
        Assert.Equal(new Color(231f / 255f, 51f / 255f, 49f / 255f), minis[1].fondo.color);
        Assert.Equal(minis[1].fondo.color, minis[1].triangulo.color);
        Assert.Equal(new Color(65f / 255f, 192f / 255f, 240f / 255f), minis[0].triangulo.color);

        // Choosing a skill clears todas, gives its label fontSelected and hides the sheets that do
        // not match; with letra the two presentation sheets stay.
        s.letra.isOn = true;
        Engine.Step(0.02f);
        Assert.False(s.todas.isOn);
        Assert.Same(s.fontSelected, s.letra.GetComponent<Text>().font);
        Assert.Equal(new[] { true, false, true }, s.listaFichasPintadas.Select(g => g.activeSelf));
        // Clearing the only chosen skill turns todas back on and shows every sheet.
        s.letra.isOn = false;
        Engine.Step(0.02f);
        Assert.True(s.todas.isOn);
        Assert.All(s.listaFichasPintadas, g => Assert.True(g.activeSelf));
        // Switching on all six skills ends with todas on and the skills off.
        foreach (Toggle t in new[] { s.letra, s.visual, s.auditivo, s.grafo, s.lectura, s.escritura }) t.isOn = true;
        Assert.True(s.todas.isOn && !s.letra.isOn && !s.escritura.isOn);

        s.letra.isOn = true;
        Engine.Step(0.02f);
        // Opening the third sheet stores its index 2 and the indexes of the sheets still shown, 0
        // and 2, which the viewer pages through.
        minis[2].goToFicha();
        Assert.Equal(2, GameState.Instance.ActiveUserIndex);
        Assert.Equal(new[] { 0, 2 }, GameState.Instance.Indexes);
        Assert.Equal("FichaFichaScene", SceneManager.lastLoaded);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void SelectorInCatalanReadsTheCatalanListAndCourseThreeNumbersFromTwo()
    {
        // Only sheet 5's thumbnail exists, 5 pixels wide; sheet 6 has none.
        Png("3/Fichas/05_min.jpg", 5);
        FichaFichaSelectorScript s = Selector(3, "CAT");
        Assert.True(Engine.RunUntil(() => s.listaFichasPintadas?.Count == 2, 1));
        Assert.Equal("Totes les fitxes", s.todasTxt.text);
        Assert.Equal("FITXA A FITXA", GameObject.Find("PLACE").GetComponent<Text>().text);
        var minis = s.listaFichasPintadas.Select(g => g.GetComponent<PlaceholderMiniFichaFichaScript>()).ToList();
        // The stored indexes 4 and 5 appear as "5" and "6".
        Assert.Equal(new[] { "5", "6" }, minis.Select(m => m.number.text));
        Assert.Equal(5, W(minis[0].miniFicha));
        // A missing thumbnail leaves the sprite null without raising an exception.
        Assert.Null(minis[1].miniFicha.sprite);
        // The writing sheet gets a green background.
        Assert.Equal(new Color(0, 158f / 255f, 85f / 255f), minis[0].fondo.color);
        // With grafo chosen only the grafo sheet is shown, so Indexes holds just 5.
        s.grafo.isOn = true;
        Engine.Step(0.02f);
        minis[1].goToFicha();
        Assert.Equal(new[] { 5 }, GameState.Instance.Indexes);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void ViewerPagesOnlyThroughTheShownWorksheets()
    {
        GameState.Instance.ActiveUserLevel = 2;
        // The shown indexes are 0, 2 and 5, and the viewer starts on 2, whose picture is file 03
        // (width 3).
        GameState.Instance.Indexes = new List<int> { 0, 2, 5 };
        GameState.Instance.ActiveUserIndex = 2;
        // Files 01, 03, 04 and 06 exist; 04 is not among the shown indexes, so paging must skip
        // it.
        foreach (int i in new[] { 1, 3, 4, 6 }) Png("2/Fichas/0" + i + ".jpg", i);
        VisorFichaFicha v = SceneBuilder.Build<VisorFichaFicha>("Controller", x => Buttons(x.prev, x.next));
        Engine.Run(0.1f);
        Assert.Equal("2", v.title.text);
        Assert.Equal(3, W(v.ficha));
        Assert.True(On(v.prev) && On(v.next));
        Sprite before = v.ficha.sprite;
        // Next moves to index 5 (file 06, width 6) and disables next. The before == null assert
        // shows that the old sprite was destroyed, since Unity's == reports destroyed objects as
        // null.
        v.goNext(); Engine.Run(0.1f);
        Assert.Equal(6, W(v.ficha));
        Assert.True(before == null && before.texture == null);
        Assert.False(On(v.next));
        // Next on the last sheet keeps it.
        v.goNext(); Engine.Run(0.1f);
        Assert.Equal(6, W(v.ficha));
        // Two steps back reach index 0, the first shown sheet, where prev is disabled and next is
        // enabled.
        v.goPrev(); v.goPrev(); Engine.Run(0.1f);
        Assert.Equal(1, W(v.ficha));
        Assert.False(On(v.prev));
        Assert.True(On(v.next));
        v.goBack();
        Assert.Equal("FichaFichaSelectorScene", SceneManager.lastLoaded);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void PhonologicalViewerStepsEightImagesWithTheFrameFollowingTheImageAndCatalanCard()
    {
        GameState.Instance.ActiveUserLevel = 2;
        GameState.Instance.Languaje = "CAT";
        Add<Text>("PLACE");
        // Picture i is 10i × 5i pixels; for example, 2.png is 20 × 10.
        for (int i = 1; i <= 8; i++) Png("2/Coincidencia/" + i + ".png", 10 * i, 5 * i);
        CoincidenciaFonologicaScript c = SceneBuilder.Build<CoincidenciaFonologicaScript>("Controller", x =>
        {
            Buttons(x.prev, x.next);
            // The info panels start hidden; in Catalan only info2 appears, and the card uses
            // sprite2 and the Catalan prompt.
            foreach (GameObject g in new[] { x.info1, x.info2, x.info3 }) g.SetActive(false);
        });
        Engine.Run(0.3f);
        Assert.True(c.info2.activeSelf);
        Assert.False(c.info1.activeSelf);
        Assert.Equal("sprite2", c.panel2.sprite.name);
        Assert.Equal(Vector3.one, c.cartela2.transform.localScale);
        Assert.Equal("PRACTICA LES SEQÜÈNCIES.", c.practicaTxt.text);
        Assert.Equal("1/8", c.indexLbl.text);
        // img2 holds the next picture, grown by 2 × 7. At step 1 it shows 2.png (20 × 10) as 22 ×
        // 17. At step 2 img1 shows 2.png at 20 × 10 and img2 shows 3.png (30 × 15) as 32 × 22.
        Assert.Equal(new Vector2(22, 17), c.img2.rectTransform.sizeDelta);
        Assert.False(On(c.prev));

        c.goNext(); Engine.Run(0.1f);
        Assert.Equal("2/8", c.indexLbl.text);
        Assert.Equal(new Vector2(20, 10), c.img1.rectTransform.sizeDelta);
        Assert.Equal(new Vector2(32, 22), c.img2.rectTransform.sizeDelta);
        // Six more steps reach 8/8, where img1 shows 8.png (width 80) and next is disabled; seven
        // steps back return to 1/8.
        for (int i = 0; i < 6; i++) c.goNext();
        Engine.Run(0.1f);
        Assert.Equal("8/8", c.indexLbl.text);
        Assert.Equal(80, W(c.img1));
        Assert.False(On(c.next));
        for (int i = 0; i < 7; i++) c.goPrev();
        Engine.Run(0.1f);
        Assert.Equal("1/8", c.indexLbl.text);
        Assert.False(On(c.prev));
        Assert.True(On(c.next));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void MobileBookStepsEachStripAndWrapsAtBothEnds()
    {
        GameState.Instance.ActiveUserLevel = 4;
        // Frame i of strip s is i × s pixels, so the width tells the frame and the height tells
        // the strip.
        for (int s = 1; s <= 5; s++) for (int i = 1; i <= 19; i++) Png("4/LibroMovil/0" + s + "_" + i.ToString("00") + ".png", i, s);
        // The card background starts hidden; the asserts expect it to be shown after start.
        LibroMovilScript l = SceneBuilder.Build<LibroMovilScript>("Controller", x => { SceneBuilder.Fill(x.cartela); x.cartela.fondo.SetActive(false); });
        Engine.Run(0.1f);
        Image[] img = { l.img1, l.img2, l.img3, l.img4, l.img5 };
        // Every strip starts on frame 01; img5 is 1 × 5.
        Assert.Equal(new[] { 1, 1, 1, 1, 1 }, img.Select(W));
        Assert.Equal(new Vector2(1, 5), l.img5.rectTransform.sizeDelta);
        Assert.True(l.cartela.fondo.activeSelf);
        // downBtn on frame 1 wraps each strip to frame 19.
        for (int s = 1; s <= 5; s++) l.downBtn(s);
        Engine.Run(0.1f);
        Assert.All(img, i => Assert.Equal(19, W(i)));
        // upBtn on 19 wraps to 1. Then strip 3 steps up once, strip 4 twice, and strip 5 wraps
        // down to 19, which gives 1, 1, 2, 3, 19.
        for (int s = 1; s <= 5; s++) l.upBtn(s);
        l.upBtn(3); l.upBtn(4); l.upBtn(4); l.downBtn(5);
        Engine.Run(0.1f);
        Assert.Equal(new[] { 1, 1, 2, 3, 19 }, img.Select(W));
        l.goBack();
        Assert.Equal("MainMenuScene", SceneManager.lastLoaded);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void GesturesPlayTheirFrameChainAtBothSpeedsWithSoundsAndDots()
    {
        GameState.Instance.ActiveUserLevel = 1;
        // Frame k of gesture g is 10g + k pixels wide; for example, gesture 5 frame 4 is 54.
        for (int g = 1; g <= 10; g++) for (int k = 1; k <= 4; k++) Png("GestosAnimados/" + g + "_" + k + ".png", 10 * g + k);
        // Only gesture 5 gets these files. It is the gesture seen cycling through all four frames,
        // while gesture 1 alternates two frames and gesture 7 leaves img3 empty.
        File.WriteAllText(Path.Combine(dataPath, "GestosAnimados/5_3.itbook"), "");
        File.WriteAllText(Path.Combine(dataPath, "GestosAnimados/5_4.itbook"), "");
        // Each clip lasts 10 s (100000 samples at 10000 Hz) and is named so the tests can tell
        // which one is loaded.
        AudioClip Clip(string n) => AudioClip.Create(n, 100000, 1, 10000, false);
        GestosAnimadosScript s = SceneBuilder.Build<GestosAnimadosScript>("Controller", x =>
        {
            Buttons(x.prev, x.next);
            SceneBuilder.Fill(x.cartela);
            // Ten dots, one per gesture; the current gesture's dot is white and the rest are
            // clear.
            x.carrousel = Enumerable.Range(0, 10).Select(i => Add<Image>("dot" + i, x.gameObject)).ToList();
            x.btnSpeed.sprite = x.vel1;
            (x.five, x.fiveSecond, x.seven, x.sevenSecnd, x.ten) = (Clip("5a"), Clip("5b"), Clip("7a"), Clip("7b"), Clip("10"));
        });
        GameObject[] f = { s.img1.gameObject, s.img2.gameObject, s.img3.gameObject, s.img4.gameObject };
        // The 1-based number of the first active frame image, or 0 when none is active.
        int Shown() => System.Array.FindIndex(f, g => g.activeSelf) + 1;
        Assert.True(Engine.RunUntil(() => s.img2.sprite != null, 1));
        Assert.Equal("1/10", s.indexlbl.text);
        Assert.Equal(Color.white, s.carrousel[0].color);
        Assert.Equal(Color.clear, s.carrousel[1].color);
        Assert.False(On(s.prev));
        Assert.Null(s.snd1.clip);
        Assert.Null(s.img3.sprite);
        // Records which frame shows after each of five steps of the given length.
        int[] Chain(float step) { var r = new List<int>(); for (int i = 0; i < 5; i++) { Engine.Run(step); r.Add(Shown()); } return r.ToArray(); }
        // Running 0.7 s first puts each sample mid-interval: at normal speed the frame changes
        // every 1.5 s, and after switchSpeed every 0.75 s, with a 0.35 s offset.
        Engine.Run(0.7f);
        Assert.Equal(new[] { 2, 1, 2, 1, 2 }, Chain(1.5f));

        // Index 4 is gesture 5. It starts on frame 1 with clip 5a, and after the frame chain the
        // second source plays 5b.
        s.goToGesto(4);
        Assert.True(Engine.RunUntil(() => s.snd1.isPlaying, 1));
        Assert.Equal(54, W(s.img4));
        Assert.Equal(Color.white, s.carrousel[4].color);
        Assert.Equal(Color.clear, s.carrousel[0].color);
        Assert.Equal(1, Shown());
        Assert.True(s.snd1.isPlaying);
        Assert.Equal("5a", s.snd1.clip.name);
        Engine.Run(0.7f);
        Assert.Equal(new[] { 2, 3, 4, 1, 2 }, Chain(1.5f));
        Assert.False(s.snd1.isPlaying);
        Assert.True(s.snd2.isPlaying && s.snd2.clip.name == "5b");
        // switchSpeed swaps the button to vel2, returns to frame 1 and halves the frame time.
        s.switchSpeed();
        Assert.Equal(s.vel2, s.btnSpeed.sprite);
        Assert.Equal(1, Shown());
        Engine.Run(0.35f);
        Assert.Equal(new[] { 2, 3, 4, 1, 2 }, Chain(0.75f));

        // Gesture 7 loads its two clips in the reverse order to gesture 5. Gesture 10 has one
        // clip, leaves snd2 empty and disables next.
        s.goToGesto(6);
        Engine.Run(0.2f);
        Assert.Equal(("7b", "7a"), (s.snd1.clip.name, s.snd2.clip.name));
        Assert.Null(s.img3.sprite);
        s.goToGesto(9);
        Engine.Run(0.2f);
        Assert.Equal(("10/10", "10"), (s.indexlbl.text, s.snd1.clip.name));
        Assert.Null(s.snd2.clip);
        Assert.False(On(s.next));
        // Gesture 9 leaves snd1 without a clip.
        s.goPrev();
        Engine.Run(0.2f);
        Assert.Equal("9/10", s.indexlbl.text);
        Assert.True(On(s.next) && On(s.prev));
        Assert.Null(s.snd1.clip);
        s.goBack();
        Assert.Equal("MainMenuScene", SceneManager.lastLoaded);
        Assert.Empty(Engine.exceptions);
    }
}
