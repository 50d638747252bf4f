/*
 * Every test sets ResourcesPath to its own dataPath in the constructor, so screens read pictures,
 * sounds and videos from files the test wrote there. Each screen is built through SceneBuilder
 * with only the wiring the test needs. It is then advanced with Engine.Step for a frame, or with
 * Engine.Run and RunUntil for timed coroutines, before sprites, active flags, animator bools and
 * opened URLs are checked. The story tests share Pages and Shown to find which of thirteen pages
 * is active, and the dictionary tests share Dictionary and Pic.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Story reader (book + slider + recorder), interactive story, class dictionary.
// Course-pack pictures are blank PNGs whose width tells which file a screen shows.
public class StoryTests : SceneTest
{
    public StoryTests() { GameState.Instance.ResourcesPath = dataPath; }

    /// <summary>
    /// The folder of this source file, resolved at compile time, where palabra.ogg sits.
    /// </summary>
    static string Here([CallerFilePath] string f = "") => Path.GetDirectoryName(f);
    /// <summary>
    /// One second of mono audio at 44100 samples per second.
    /// </summary>
    static AudioClip Clip() => AudioClip.Create("sfx", 44100, 1, 44100, false);

    /// <summary>
    /// Level and language must be set before the controller is built. The "PLACE" Text is found by
    /// name later. The book gets 34 blank pages, p0 to p33.
    /// </summary>
    LectonautasScript Reader(int level, string lang)
    {
        GameState.Instance.ActiveUserLevel = level;
        GameState.Instance.Languaje = lang;
        Add<Text>("PLACE");
        Book book = SceneBuilder.Build<Book>("Book", b => b.bookPages = Enumerable.Range(0, 34).Select(i => SceneBuilder.Blank("p" + i)).ToArray());
        return SceneBuilder.Build<LectonautasScript>("Controller", l =>
        {
            l.lectonauta = book;
            // The thumbnail is parented under muestra, so hiding muestra also hides it in the
            // hierarchy.
            l.imgMini.transform.SetParent(l.muestra.transform, false);
        });
    }

    [Fact]
    public void ReaderSliderShowsThumbnailWhileHeldAndTurnsTheBookToAnOddPage()
    {
        Png("3/Lectonautas/mini/08.jpg", 8);
        LectonautasScript l = Reader(3, "CAT");
        Engine.Step(0.02f);
        Assert.Equal("LECTONAUTES", GameObject.Find("PLACE").GetComponent<Text>().text);
        Assert.Equal("3", l.title.text);
        Assert.Equal("DESTINACIÓ: ALTÒNIA", l.titlLectura.text);
        // With 34 pages the slider runs from 0 to 33.
        Assert.Equal(33, l.slider.maxValue);
        Assert.False(l.muestra.activeSelf);

        l.onDown();
        l.slider.value = 8;
        l.onDrag();
        Engine.Step(0.02f);
        Assert.True(l.imgMini.gameObject.activeInHierarchy);
        Assert.Equal(8, l.imgMini.sprite.texture.width);

        l.onUp();
        Assert.False(l.imgMini.gameObject.activeInHierarchy);
        // Released at 8, the book opens on an odd page, 9, with p8 on the left and p9 on the
        // right.
        Assert.Equal(9, l.lectonauta.currentPage);
        Assert.Equal("p8", l.lectonauta.Left.sprite.name);
        Assert.Equal("p9", l.lectonauta.Right.sprite.name);

        l.openVideo();
        Assert.Equal("file:///" + dataPath + "/3/Lectonautas/cuento.mp4", Application.openedURLs.Single());
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void ReaderRecordsFromTheMicrophoneAndPlaysTheTrimmedClip()
    {
        LectonautasScript l = Reader(1, "ESP");
        Engine.Step(0.02f);
        Assert.Equal("DESTINO: IUA", l.titlLectura.text);
        Assert.Equal(25, l.slider.maxValue);

        l.letsGoRec();
        Assert.True(l.btnStopRec.activeSelf);
        Assert.False(l.btnRec.activeSelf);
        // Three seconds of engine time give a clip of about 3 × 44100 samples, within a
        // 1000-sample margin.
        Engine.Run(3f);
        l.stopRec();
        Assert.True(l.btnRec.activeSelf);
        Assert.False(l.btnStopRec.activeSelf);
        Assert.Equal("playRecordClip", l.goAudioSource.clip.name);
        Assert.InRange(l.goAudioSource.clip.samples, 3 * 44100 - 1000, 3 * 44100 + 1000);
        Assert.True(l.goAudioSource.isPlaying);
        l.letsGoRec();
        l.stopRec(); // stopped at once: nothing recorded yet
        Assert.True(l.btnRec.activeSelf && l.goAudioSource.isPlaying);
    }

    [Fact]
    public void TrimmingSilenceKeepsTheLastSoundAndEmptiesASilentClip()
    {
        // Leading and trailing values below 0.1 in size are dropped, while the inner 0 between
        // sounds stays, giving 0.5, 0, 0.6. A clip with no value that large ends up with zero
        // samples.
        AudioClip c = LectonautasScript.TrimSilence(new List<float> { 0, 0.5f, 0, 0.6f, 0.01f, 0 }, 0.1f, 1, 44100);
        float[] kept = new float[c.samples];
        c.GetData(kept, 0);
        Assert.Equal(new[] { 0.5f, 0, 0.6f }, kept);
        Assert.Equal(0, LectonautasScript.TrimSilence(new List<float> { 0, 0.05f }, 0.1f, 1, 44100).samples);
    }

    static controllerIUA Story() => SceneBuilder.Build<controllerIUA>("Controller", c =>
    {
        // Only the cover starts active. The slider spans two steps per page, from cover 0 to
        // credits 24.
        c.slider.maxValue = 24;
        foreach (GameObject p in Pages(c).Skip(1)) p.SetActive(false);
        c.sonidoInterruptor.clip = Clip();
    });

    /// <summary>
    /// Index 0 is the cover, 1 to 11 are the slides, and 12 is the credits page.
    /// </summary>
    static GameObject[] Pages(controllerIUA c) => new[] { c.portada, c.diapositiva1, c.diapositiva2, c.diapositiva3, c.diapositiva4, c.diapositiva5,
        c.diapositiva6, c.diapositiva7, c.diapositiva8, c.diapositiva9, c.diapositiva10, c.diapositiva11, c.creditos };

    /// <summary>
    /// Single throws unless exactly one page is active, so any overlap between pages fails the
    /// test.
    /// </summary>
    static int Shown(controllerIUA c) => Pages(c).Select((p, i) => (p, i)).Single(x => x.p.activeSelf).i;

    [Fact]
    public void StoryTurnsPagesUnderTheLockFromCoverToCredits()
    {
        controllerIUA c = Story();
        Engine.Step(0.02f);
        c.PagianaDelante();
        Assert.Equal(1, Shown(c));
        Assert.True(c.prevBtn.interactable);
        Assert.Equal(2, c.slider.value);
        // Pressed again at once, the turn is refused while the first one runs, so the slide stays
        // 1.
        c.PagianaDelante();
        Engine.Run(0.8f);
        Assert.Equal(1, c.diapositiva);

        // The thirteenth press at the credits changes nothing, hence Min(p, 12). The backward loop
        // likewise uses Max(p, 0) for presses at the cover.
        for (int p = 2; p <= 13; p++) Turn(c, true, System.Math.Min(p, 12));
        Assert.False(c.nextBtn.interactable);
        Assert.Equal(24, c.slider.value);
        Turn(c, false, 11);
        Assert.True(c.nextBtn.interactable);
        for (int p = 10; p >= -1; p--) Turn(c, false, System.Math.Max(p, 0));
        Assert.False(c.prevBtn.interactable);
        Assert.Empty(Engine.exceptions);
    }

    static void Turn(controllerIUA c, bool next, int shown)
    {
        // A short wait before each press clears the lock from the previous turn. The 0.8 s after
        // it lets the transition finish.
        Engine.Run(0.15f);
        if (next) c.PagianaDelante(); else c.PagianaDetras();
        Engine.Run(0.8f);
        Assert.Equal(shown, Shown(c));
    }

    [Fact]
    public void StoryHotspotsToggleAndAreResetWhenThePageIsLeft()
    {
        controllerIUA c = Story();
        Engine.Step(0.02f);
        c.PagianaDelante();
        c.interruptor();
        c.gato();
        Assert.Equal("interruptorOn", c.Diap1Boton1.sprite.name);
        Assert.Equal("LucesApagadas", c.fondo.sprite.name);
        Assert.Equal("brazo2", c.brazoGato.sprite.name);
        Assert.True(c.AI.activeSelf && c.estrellaRoja2.activeSelf);
        Assert.True(c.animBrazo.GetBool("moverBrazo"));
        Assert.True(c.sonidoInterruptor.isPlaying);

        c.interruptor();
        Assert.Equal("interruptorOff", c.Diap1Boton1.sprite.name);
        Assert.Equal("lucesEncendidas", c.fondo.sprite.name);
        Assert.False(c.AI.activeSelf);

        // The switch is left on and time passes, yet leaving the page resets every hotspot on it.
        c.interruptor();
        Engine.Run(1f);
        c.PagianaDelante();
        Assert.Equal("interruptorOff", c.Diap1Boton1.sprite.name);
        Assert.Equal("GatoOff", c.Diap1Boton2.sprite.name);
        Assert.Equal("brazo1", c.brazoGato.sprite.name);
        Assert.False(c.AI.activeSelf || c.estrellaRoja2.activeSelf);
        Assert.False(c.animBrazo.GetBool("moverBrazo"));
    }

    [Fact]
    public void StorySliderJumpsToAPageWhoseOneShotHotspotResetsAndWhichGoesBackWhenLeft()
    {
        GameState.Instance.ActiveUserLevel = 1;
        Png("1/Lectonautas/mini/10.jpg", 10);
        controllerIUA c = Story();
        ControllerLecturaUnoScript s = SceneBuilder.Build<ControllerLecturaUnoScript>("Slider", u => { u.paretn = c; u.slider = c.slider; });
        Engine.Step(0.02f);

        s.onDown();
        // Slider value 10 maps to page 5 and to thumbnail mini/10.jpg.
        c.slider.value = 10;
        s.onDrag();
        Engine.Step(0.02f);
        Assert.True(s.muestra.activeSelf);
        Assert.Equal(10, s.imgMini.sprite.texture.width);
        s.onUp();
        Engine.Step(0.02f);
        Assert.False(s.muestra.activeSelf);
        Assert.Equal(5, Shown(c));
        // On this page the slider is disabled, and pressing it shows no thumbnail.
        Assert.False(c.slider.interactable);
        s.onDown();
        Assert.False(s.muestra.activeSelf);

        // A second press 0.5 s after the first leaves the hotspot on. After another 0.6 s it has
        // reset by itself and the slider works again.
        c.Ojos();
        Engine.Run(0.5f);
        c.Ojos();
        Assert.Equal("aldeanoOn", c.Diap5Boton1.sprite.name);
        Assert.True(c.animOjos.GetBool("ojos") && c.sorpresaAldeano.GetBool("aldeano"));
        Engine.Run(0.6f);
        Assert.Equal("aldeanoOff", c.Diap5Boton1.sprite.name);
        Assert.False(c.animOjos.GetBool("ojos") || c.sorpresaAldeano.GetBool("aldeano"));
        Assert.True(c.slider.interactable);

        // Leaving a page pushes it back among the hidden pages, under those left before it.
        c.PagianaDelante();
        Assert.True(c.diapositiva5.transform.GetSiblingIndex() < c.diapositiva4.transform.GetSiblingIndex());
        Assert.Empty(Engine.exceptions);
    }

    /// <summary>
    /// Counts holds one digit per letter, the number of words that letter has: A has 6 and C has 8.
    /// </summary>
    const string Letters = "ABCDEFGHIJKLMNÑOPQRSTUVWXYZ", Counts = "668668666668684684863464146";

    DiccionarioClaseScript Dictionary()
    {
        for (int l = 0; l < 27; l++)
            for (int w = 1; w <= Counts[l] - '0'; w++)
                Png($"DiccionarioClase/{l + 1:00}_{w:00}.jpg", (l + 1) * 10 + w);
        CartelaInfoScript card = SceneBuilder.Build<CartelaInfoScript>("cartela");
        return SceneBuilder.Build<DiccionarioClaseScript>("Controller", d =>
        {
            d.cartela = card;
            d.gameObject.AddComponent<AudioSource>();
            d.panelTocho.SetActive(false);
            // Each key carries an Image for its selection sprite and a child Text with its letter.
            d.teclado = Letters.Select(k => { GameObject g = Obj("key" + k, d.gameObject); g.AddComponent<Image>(); Add<Text>("label", g).text = k.ToString(); return g; }).ToList();
        });
    }

    /// <summary>
    /// One frame runs so the new picture is loaded before its width is read.
    /// </summary>
    static int Pic(DiccionarioClaseScript d) { Engine.Step(0.02f); return d.imagen.sprite.texture.width; }

    [Fact]
    public void DictionaryKeysShowTheirLetterWrappingThroughItsWordsOrRandomWords()
    {
        DiccionarioClaseScript d = Dictionary();
        Engine.Step(0.02f);
        Assert.Equal(11, Pic(d));
        Assert.Equal("letrasSel", d.teclado[0].GetComponent<Image>().sprite.name);

        d.tocadaTecla(2);
        Assert.Equal(31, Pic(d));
        Assert.Equal("C", d.letraSeleccionada.text);
        Assert.Equal(new[] { "letraUnsel", "letraUnsel", "letrasSel" }, d.teclado.Take(3).Select(k => k.GetComponent<Image>().sprite.name));
        // prev from C's first word wraps to its last, 38, and next returns to 31.
        d.prevImage();
        Assert.Equal(38, Pic(d));
        d.nextImage();
        Assert.Equal(31, Pic(d));
        d.nextImage();
        Assert.Equal(32, Pic(d));

        // In random mode no key is lit. Each picture's tens digit must still match the letter
        // shown.
        d.mostrarTodasTocado();
        Assert.Equal("todasAc", d.mostrarTOdasImg.sprite.name);
        Assert.All(d.teclado, k => Assert.Equal("letraUnsel", k.GetComponent<Image>().sprite.name));
        for (int i = 0; i < 30; i++)
        {
            if (i % 2 == 0) d.nextImage(); else d.prevImage();
            Assert.Equal(Letters.IndexOf(d.letraSeleccionada.text) + 1, Pic(d) / 10);
        }
        d.mostrarTodasTocado();
        Assert.Equal("A", d.letraSeleccionada.text);
        Assert.Equal("todasIn", d.mostrarTOdasImg.sprite.name);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void DictionaryPictureOpensBigWithItsWordAndPlaysItsSound()
    {
        DiccionarioClaseScript d = Dictionary();
        // C's third word gets a real OGG sound. Its second word gets bytes that are not OGG.
        File.Copy(Path.Combine(Here(), "palabra.ogg"), Path.Combine(dataPath, "DiccionarioClase/03_03.ogg"));
        File.WriteAllBytes(Path.Combine(dataPath, "DiccionarioClase/03_02.ogg"), new byte[64]);
        AudioSource a = d.GetComponent<AudioSource>();
        Engine.Step(0.02f);
        d.tocadaTecla(2);
        d.nextImage();
        d.nextImage();
        Pic(d);

        d.toogleImageTocha();
        Assert.True(d.panelTocho.activeSelf);
        Assert.Same(d.imagen.sprite, d.imgTocha.sprite);
        Assert.Equal("CEBRA", d.textopalabra.text);
        // The sound loads asynchronously, so the test waits up to 60 s of engine time. palabra.ogg
        // decodes to 1600 samples at 8000 Hz.
        Assert.True(Engine.RunUntil(() => a.clip != null, 60f));
        Assert.True(a.isPlaying);
        Assert.Equal((8000, 1600), (a.clip.frequency, a.clip.samples));
        d.toogleImageTocha();
        Assert.False(d.panelTocho.activeSelf);

        // A missing sound leaves the last clip; one that is not OGG gives none.
        d.nextImage();
        Pic(d);
        d.toogleImageTocha();
        Assert.Equal("CHOCOLATE", d.textopalabra.text);
        // A half-second wait with nothing to wait for. C's fourth word has no sound file, and the
        // previous clip stays.
        Engine.RunUntil(() => false, 0.5f);
        Assert.Equal(1600, a.clip.samples);
        d.toogleImageTocha();
        d.prevImage();
        d.prevImage();
        Pic(d);
        d.toogleImageTocha();
        Assert.Equal("CAMIÓN", d.textopalabra.text);
        Assert.True(Engine.RunUntil(() => a.clip == null, 60f));
        Assert.Empty(Engine.exceptions);
    }
}
