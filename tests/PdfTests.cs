/*
 * Drives the text-worksheet, picture-card and creative-writing screens through SceneBuilder and
 * Engine steps, then checks what they leave behind: the saved card list, card labels and picture
 * widths, loaded scenes, opened URLs, and the PDFs written under dataPath. The nested Read class
 * parses each PDF with iTextSharp into page sizes, image sizes and shown text with font markers,
 * so one expected string can stand for a whole document. The card tests share Cards, Shown, Saved
 * and Choose. Choose puts a file path on standard input before calling openImage, then steps one
 * frame.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using iTextSharp.text.pdf;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PdfTests : SceneTest
{
    // Reads a PDF back: its pages' sizes, its images' sizes, and the text it shows, with "{font}" where
    // the font changes (glyphs of embedded fonts mapped back through their ToUnicode tables).
    class Read
    {
        /// <summary>
        /// One "WxH" entry per page in page order, and one per image resource found on any page.
        /// </summary>
        public List<string> sizes = new(), images = new();
        /// <summary>
        /// font is null at the start, so the first Tf always adds a marker; shown collects every
        /// string the content streams draw.
        /// </summary>
        public string shown = "", font;

        public Read(string path)
        {
            // Pages are numbered from 1 in PdfReader, hence the inclusive loop bound.
            var r = new PdfReader(path);
            for (int n = 1; n <= r.NumberOfPages; n++)
            {
                // The rotated size is used, so a landscape page reads as 842x595 rather than
                // 595x842.
                var s = r.GetPageSizeWithRotation(n); sizes.Add(s.Width + "x" + s.Height);
                var res = r.GetPageN(n).GetAsDict(PdfName.Resources);
                // Only XObjects listed directly in the page's resources are read. Each contributes
                // its Width and Height in dictionary key order.
                foreach (var d in Dicts(res.GetAsDict(PdfName.Xobject)).Values) images.Add(d.GetAsNumber(PdfName.Width) + "x" + d.GetAsNumber(PdfName.Height));
                // Keys are PdfName texts such as "/F1", the same form a Tf operand prints as, so
                // ops[0] can look them up directly.
                var fonts = Dicts(res.GetAsDict(PdfName.Font));
                var p = new PdfContentParser(new PrTokeniser(r.GetPageContent(n)));
                var ops = new List<PdfObject>();
                var map = new Dictionary<int, char>();
                // Each Parse call fills ops with one operator's operands followed by the operator
                // itself. An empty list marks the end of the stream.
                while (p.Parse(ops).Count > 0)
                {
                    // For Tf the operands are the font resource name and the size, so ops[0] is
                    // the font key.
                    if (ops.Last().ToString() == "Tf")
                    {
                        var f = fonts[ops[0].ToString()];
                        // A subset name such as "/XXXXXX+DejaVuSerif" becomes "DejaVuSerif", and a
                        // plain "/Helvetica" becomes "Helvetica".
                        string name = f.GetAsName(PdfName.Basefont).ToString().Split('+', '/').Last();
                        // A marker is added only when the name differs from the previous font. The
                        // assignment inside the concatenation also updates font.
                        if (name != font) shown += "{" + (font = name) + "}";
                        // Cleared on every font switch, so a font without a ToUnicode stream falls
                        // back to Latin-1 decoding.
                        map.Clear();
                        // Only three-part ranges written as "<a><b><c>" with no spaces match, and
                        // all three are parsed as hex. For example, <0003><0005><0041> maps codes
                        // 3, 4 and 5 to 'A', 'B' and 'C'.
                        if (PdfReader.GetPdfObject(f.Get(PdfName.Tounicode)) is PrStream u)
                            foreach (Match m in Regex.Matches(Encoding.ASCII.GetString(PdfReader.GetStreamBytes(u)), "<(\\w+)><(\\w+)><(\\w+)>"))
                            {
                                int[] g = Enumerable.Range(1, 3).Select(i => Convert.ToInt32(m.Groups[i].Value, 16)).ToArray();
                                for (int c = g[0]; c <= g[1]; c++) map[c] = (char)(g[2] + c - g[0]);
                            }
                    }
                    // TJ arrays are flattened so strings inside kerning arrays are counted, while
                    // their numbers are skipped. With a map, each glyph is two big-endian bytes:
                    // 0x00 0x04 is code 4. A code missing from the map throws and fails the test.
                    foreach (var o in ops.SelectMany(o => o is PdfArray a ? a.ArrayList : new List<PdfObject> { o }))
                        if (o is PdfString t && t.GetOriginalBytes() is byte[] b)
                            shown += map.Count == 0 ? Encoding.Latin1.GetString(b) : string.Concat(Enumerable.Range(0, b.Length / 2).Select(i => map[b[2 * i] << 8 | b[2 * i + 1]]));
                }
            }
        }

        /// <summary>
        /// A missing dictionary gives an empty result. Indirect references are resolved through
        /// GetPdfObject before the cast.
        /// </summary>
        static Dictionary<string, PdfDictionary> Dicts(PdfDictionary d) => d == null ? new() : d.Keys.ToDictionary(k => k.ToString(), k => (PdfDictionary)PdfReader.GetPdfObject(d.Get(k)));
    }

    /// <summary>
    /// Columns: script or print font, size index, line-style index, dotted, title length kept, text
    /// length kept, and italic copies. Row one keeps the whole 25-letter title, 29 of the 36 text
    /// letters, and 11 italic copies of those 29. Print rows with dotted set still expect no
    /// copies.
    /// </summary>
    [Theory]
    [InlineData(true, 0, 0, true, 25, 29, 11)]
    [InlineData(true, 1, 1, false, 22, 22, 0)]
    [InlineData(true, 2, 2, true, 19, 19, 6)]
    [InlineData(false, 0, 1, true, 25, 36, 0)]
    [InlineData(false, 1, 0, false, 22, 22, 0)]
    [InlineData(false, 2, 2, false, 19, 19, 0)]
    public void TextWorksheetWritesTheCutTitleAndTextInItsFontsOverItsLines(bool escolar, int size, int line, bool dotted, int titleLen, int textLen, int copies)
    {
        // Five "Ñandú" give a 25-character title, and nine "papá" give a 36-character text.
        string title = string.Concat(Enumerable.Repeat("Ñandú", 5)), text = string.Concat(Enumerable.Repeat("papá", 9));
        var c = SceneBuilder.Build<CreateFichaScript>("Controller", f =>
        {
            f.titulo.text = title; f.texto.text = text;
            (escolar ? f.escolar : f.imprenta).isOn = true;
            f.tipoPunteada.isOn = dotted;
            // The size and line-style indices pick which toggle to switch on.
            new[] { f.pequenya, f.mediana, f.grande }[size].isOn = true;
            new[] { f.simple, f.doble, f.cuadricula }[line].isOn = true;
        });
        // The built controller runs one frame before createText is called.
        Engine.Step(0.02f);
        c.createText();

        string pdf = dataPath + "/imprimir.pdf";
        var r = new Read(pdf);
        Assert.Equal("595x842", r.sizes[0]);
        text = text[..textLen];
        // Script pages draw title and text in DejaVuSerif with no switch between them. Print pages
        // use Bold for the title and ExtraLight for the text. When copies is above zero, an italic
        // run repeats the cut text copies times.
        Assert.Equal((escolar ? "{DejaVuSerif}" : "{DejaVuSans-Bold}") + title[..titleLen] + (escolar ? "" : "{DejaVuSans-ExtraLight}") + text
            + (copies > 0 ? "{DejaVuSerif-Italic}" + string.Concat(Enumerable.Repeat(text, copies)) : ""), r.shown);
        var lines = iTextSharp.text.Image.GetInstance(Application.streamingAssetsPath + "/HerramientaCaligrafia/" + new[] { "", "1_", "2_" }[line] + "0" + (size + 1) + ".png");
        Assert.Equal(new[] { lines.Width + "x" + lines.Height }, r.images);
        // Exactly one URL is opened, with two slashes after "file:", unlike the card PDFs.
        Assert.Equal("file://" + pdf, Application.openedURLs.Single());
    }

    [Fact]
    public void TextWorksheetShowsTheDottedOptionOnlyForEscolarAndMoves()
    {
        var c = SceneBuilder.Build<CreateFichaScript>("Controller");
        // fontSelected is called by hand after each toggle change, since setting isOn alone is
        // what the test controls.
        c.escolar.isOn = true; c.fontSelected();
        Assert.True(c.tipoPunteada.gameObject.activeSelf);
        c.escolar.isOn = false; c.imprenta.isOn = true; c.fontSelected();
        Assert.False(c.tipoPunteada.gameObject.activeSelf);
        c.goToCreate(); c.goBack();
        Assert.Equal(new[] { "CreateTextScene", "MainMenuScene" }, SceneManager.loadedScenes);
    }

    /// <summary>
    /// Saving happens before the controller is built, so the controller finds these cards. With no
    /// arguments nothing is written, so a save left earlier in the same test is what loads. The
    /// card template needs a child Text named "nombre".
    /// </summary>
    static TarjetasImagenesScript Cards(params (string name, string path)[] saved)
    {
        if (saved.Length > 0) SaveManager.Instance.SaveDataToFile(new SaveData { imagenes = saved.Select(c => new Imagenes { nombre = c.name, path = c.path }).ToList() });
        var card = SceneBuilder.Build<TarjetasImagenesPrefabScript>("tarjeta");
        Add<Text>("nombre", card.gameObject);
        Engine.Prefab(card.gameObject);
        var t = SceneBuilder.Build<TarjetasImagenesScript>("Controller", s =>
        {
            s.prefabImage = card.gameObject;
            s.controllerSeleccion.SetActive(false); s.panelAnytadir.SetActive(false);
        });
        Engine.Step(0.02f); Engine.Step(0.02f);
        return t;
    }

    /// <summary>
    /// Gives "name:width" per card in arrayImagenes order. A card with no sprite prints as "name:"
    /// because the null width adds nothing. Example: "gato:8 sol:".
    /// </summary>
    static string Shown(TarjetasImagenesScript t) => string.Join(" ", t.arrayImagenes.Select(g => g.GetComponentInChildren<Text>().text + ":" +
        g.GetComponent<TarjetasImagenesPrefabScript>().imagen.sprite?.texture.width));

    /// <summary>
    /// Only file names are kept, so an empty path gives "sol:" and a full one gives
    /// "perro:perro.png".
    /// </summary>
    static string Saved() => string.Join(" ", SaveManager.Instance.getSaveData().imagenes.Select(i => i.nombre + ":" + Path.GetFileName(i.path)));

    void Choose(TarjetasImagenesScript t, string path)
    {
        Console.SetIn(new StringReader(path + "\n"));
        t.openImage();
        Engine.Step(0.02f);
    }

    /// <summary>
    /// The chosen picture comes from a subfolder, yet the save must hold a copy at dataPath's root.
    /// A card saved with no picture shows the placeholder and the text panel.
    /// </summary>
    [Fact]
    public void CardsAddedWithAPictureOrTextOnlyAreKeptAndComeBack()
    {
        var t = Cards();
        t.anyadirImage();
        Choose(t, Png(dataPath + "/fotos/gato.png", 8, 6));
        Assert.False(t.txtpanel.activeSelf);
        Assert.Equal(8, t.imgSeleccionada.sprite.texture.width);
        t.nombreFoto.text = "gato"; t.salirGuardar();
        t.anyadirImage();
        Assert.Equal("placeholderSprite", t.imgSeleccionada.sprite.name);
        Assert.True(t.txtpanel.activeSelf);
        t.nombreFoto.text = "sol"; t.salirGuardar();
        Assert.False(t.panelAnytadir.activeSelf);
        Assert.Equal("gato:gato.png sol:", Saved());
        Assert.True(File.Exists(dataPath + "/gato.png"));

        // After a scene reload, Cards() with no arguments rebuilds the screen from the save file
        // alone.
        SceneManager.LoadScene("TarjetasImagenesScene");
        Engine.Step(0.02f);
        Assert.Equal("gato:8 sol:", Shown(Cards()));
    }

    /// <summary>
    /// The edited card moves to the end of the list, so afterwards arrayImagenes[0] is "sol". That
    /// card has no picture, so editing it opens the text panel with the placeholder.
    /// </summary>
    [Fact]
    public void EditingACardKeepsOrReplacesItsOwnPictureOnly()
    {
        var t = Cards(("gato", Png(dataPath + "/gato.png", 8, 6)), ("sol", ""));
        t.tocadaImagen(t.arrayImagenes[0]);
        Engine.Step(0.02f);
        Assert.Equal("gato", t.nombreFoto.text);
        Assert.Equal(8, t.imgSeleccionada.sprite.texture.width);
        Choose(t, Png(dataPath + "/fotos/perro.png", 5, 9));
        t.nombreFoto.text = "perro"; t.salirGuardar();
        Assert.Equal("sol: perro:perro.png", Saved());
        Engine.Step(0.02f);
        Assert.Equal("sol: perro:5", Shown(t));

        t.tocadaImagen(t.arrayImagenes[0]);
        Engine.Step(0.02f);
        Assert.True(t.txtpanel.activeSelf);
        Assert.Equal("placeholderSprite", t.imgSeleccionada.sprite.name);
        t.nombreFoto.text = "sol y luna"; t.salirGuardar();
        Assert.Equal("perro:perro.png sol y luna:", Saved());
    }

    [Fact]
    public void SelectedCardsArePrintedIntoCardsOrBingoOrDeleted()
    {
        string gato = Png(dataPath + "/gato.png", 8, 6);
        // Six cards: one with a picture, four text-only, and one with an empty name and path that
        // adds no printed text.
        var t = Cards(("gato", gato), ("sol", ""), ("luna", ""), ("mar", ""), ("pez", ""), ("", ""));
        t.imprimirSel();
        Assert.Equal("Seleccione las imágenes a imprimir", t.textoEdicion.text);
        t.arrayImagenes.ForEach(t.tocadaImagen);
        Engine.Step(0.02f);
        Assert.True(t.btnOk.activeSelf);
        t.doSeleccion();
        var r = new Read(dataPath + "/TarjetasImagenes.pdf");
        // All six cards fill two landscape pages. Their names appear in Helvetica, and the 8x6
        // picture is among the images.
        Assert.Equal(new[] { "842x595", "842x595" }, r.sizes);
        Assert.Equal("{Helvetica}gatosollunamarpez", r.shown);
        Assert.Contains("8x6", r.images);
        Assert.Equal("file:///" + dataPath + "/TarjetasImagenes.pdf", Application.openedURLs.Last());

        // With IsBingo set, the print goes to bingo.pdf. Here only cards 0 and 5 are chosen, so
        // "gato" is the only text.
        GameState.Instance.IsBingo = true;
        t.imprimirSel();
        t.tocadaImagen(t.arrayImagenes[0]); t.tocadaImagen(t.arrayImagenes[5]);
        t.doSeleccion();
        r = new Read(dataPath + "/bingo.pdf");
        Assert.Equal("{Helvetica}gato", r.shown);
        Assert.Contains("8x6", r.images);
        Assert.Equal("file:///" + dataPath + "/bingo.pdf", Application.openedURLs.Last());

        t.borrarSel();
        Assert.Equal("Seleccione las imágenes a borrar", t.textoEdicion.text);
        // Card 2 is tapped twice, which unselects it, so only card 1 ("sol") is deleted from both
        // the screen and the save.
        t.tocadaImagen(t.arrayImagenes[1]); t.tocadaImagen(t.arrayImagenes[2]); t.tocadaImagen(t.arrayImagenes[2]);
        t.doSeleccion();
        Engine.Step(0.02f);
        Assert.False(t.btnOk.activeSelf);
        Assert.Equal("gato:8 luna: mar: pez: :", Shown(t));
        Assert.Equal("gato:gato.png luna: mar: pez: :", Saved());
    }

    [Theory]
    [InlineData(true, "bingoEspacial")]
    [InlineData(false, "MainMenuScene")]
    public void CardsGoBackToTheBingoOrTheMenu(bool backGame, string scene)
    {
        // BackGame alone decides which scene goBack loads.
        GameState.Instance.BackGame = backGame;
        Cards().goBack();
        Assert.Equal(scene, SceneManager.lastLoaded);
    }

    /// <summary>
    /// Each key is a GameObject named "tecla"+k with a child Text "letra" holding k. The three
    /// toggle buttons start on letraUnsel.
    /// </summary>
    static EscrituraCreativaScene Writing(params string[] keys)
    {
        var cartela = SceneBuilder.Build<CartelaInfoScript>("cartela");
        var e = SceneBuilder.Build<EscrituraCreativaScene>("Controller", s =>
        {
            s.cartela = cartela;
            s.teclado = keys.Select(k => { var key = Obj("tecla" + k); Add<Text>("letra", key).text = k; return key; }).ToList();
            s.tbnMayus.sprite = s.lockmayusBtn.sprite = s.acentoBtn.sprite = s.letraUnsel;
        });
        Engine.Step(0.02f);
        return e;
    }

    [Fact]
    public void KeyboardWritesWithShiftCapsLockAccentsAndDeletes()
    {
        var e = Writing("A", "E", "M");
        GameObject a = e.teclado[0], E = e.teclado[1], m = e.teclado[2];
        string Keys() => string.Concat(e.teclado.Select(k => k.GetComponentInChildren<Text>().text));
        // Keys built with capitals show in lower case once the screen starts.
        Assert.Equal("aem", Keys());
        // The accent is one-shot: it turns the next "a" into "á" and its button sprite returns to
        // letraUnsel.
        e.wrtting(m); e.acentoTocado(e.acentoBtn); e.wrtting(a);
        Assert.Equal("letraUnsel", e.acentoBtn.sprite.name);
        e.swichMayus(e.tbnMayus);
        Assert.Equal("AEM", Keys());
        // Shift lasts one letter, giving "Ma". Caps lock plus an accent then gives "É". The second
        // accent is spent on "m", which stays "M", so the following "E" is plain.
        e.wrtting(m); e.wrtting(a);
        e.blockMayus(e.lockmayusBtn); e.swichMayus(e.tbnMayus);
        e.acentoTocado(e.acentoBtn); e.wrtting(E); e.acentoTocado(e.acentoBtn); e.wrtting(m); e.wrtting(E);
        Assert.Equal("AEM", Keys());
        e.blockMayus(e.lockmayusBtn); e.wrtting(a);
        Assert.Equal("máMaÉMEa", e.textoEscrito.text);
        // Two deletions remove "Ea" from "máMaÉMEa". The keys are back in lower case afterwards,
        // even with a shift press between the two deletions.
        e.borrar(); e.swichMayus(e.tbnMayus); e.borrar();
        Assert.Equal("aem", Keys());
        // A whole word is appended at once, here as "REY" with shift pressed.
        e.swichMayus(e.tbnMayus); e.wrtting("rey");
        Assert.Equal("máMaÉMREY", e.textoEscrito.text);
        e.borrarTodo();
        Assert.Equal("", e.textoEscrito.text);
        // The first "SOL" takes 160 characters to 163, and the second is not added.
        e.textoEscrito.text = new string('x', 160);
        e.wrtting("SOL"); e.wrtting("SOL");
        Assert.Equal(163, e.textoEscrito.text.Length);
    }

    [Fact]
    public void WordsAndPicturesSwitchAndPicturesWrapWithNextAndPrev()
    {
        GameState.Instance.ResourcesPath = dataPath;
        // Pictures 1, 2 and 11 are sized by their number. Their order is numeric, not by file
        // name: next from 1 goes to 2, and prev from 1 wraps to 11.
        foreach (int i in new[] { 1, 2, 11 }) Png(dataPath + "/Escritura/" + i + ".jpg", i, 1);
        var e = Writing();
        // Each of the four word labels holds only upper-case letters, Ñ included.
        Assert.Matches("^[A-ZÑ]+ [A-ZÑ]+ [A-ZÑ]+ [A-ZÑ]+$", string.Join(" ", new[] { e.pal1, e.pal2, e.pal3, e.pal4 }.Select(p => p.text)));
        Assert.False(e.imageSel.gameObject.activeSelf);
        var seen = new List<int>();
        e.toogleOption();
        foreach (Action move in new Action[] { () => { }, e.next, e.prev, e.prev, e.next })
        {
            move(); Engine.Step(0.02f);
            seen.Add(e.imageSel.sprite.texture.width);
        }
        Assert.Equal(new[] { 1, 2, 1, 11, 1 }, seen);
        Assert.False(e.palabras.activeSelf);
        Assert.Equal("imageSpr", e.imgBtn.sprite.name);
        e.toogleOption();
        Assert.True(e.palabras.activeSelf);
        Assert.False(e.imageSel.gameObject.activeSelf);
        Assert.Equal("textSpr", e.imgBtn.sprite.name);
    }

    [Fact]
    public void PrintCapturesTheTwoAreasIntoAPdfAndOpensIt()
    {
        var e = Writing();
        e.print();
        Engine.Step(0.02f);
        // Nothing written through Debug.LogError may mention a drawn frame.
        Assert.DoesNotContain("drawn frame", errors.ToString());
        var r = new Read(dataPath + "/imprimir.pdf");
        Assert.Equal(new[] { "595x842" }, r.sizes);
        // The two captured areas land as images of these sizes on a single portrait page. They are
        // sorted because their resource order is not fixed here.
        Assert.Equal(new[] { "1123x135", "680x237" }, r.images.OrderBy(i => i));
        Assert.Equal("file:///" + dataPath + "/imprimir.pdf", Application.openedURLs.Single());
        Assert.Empty(Engine.exceptions);
    }
}
