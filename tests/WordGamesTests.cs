/*
 * Plays three word games through their public handlers and simulated pointer events: the poster
 * maker, the lift-off card game and the different-sounds matching game. It also checks which
 * course files the matching game's pictures and sounds are read from. Each test writes the
 * pictures a game reads, builds its controller with SceneBuilder, adds the prefabs and clips it
 * needs, and then drives it with engine steps. The lift-off and matching tests play every round
 * and expect the success box, the rocket at x 178 and a return to the games menu.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class WordGamesTests : SceneTest
{
    /// <summary>
    /// Gives each source a half-second clip (22050 samples at 44100 Hz), so isPlaying can be
    /// checked just after a sound starts.
    /// </summary>
    static void Clips(params AudioSource[] s) { foreach (AudioSource a in s) a.clip = AudioClip.Create("s", 22050, 1, 44100, false); }
    /// <summary>
    /// A pointer event at a screen position, for the drag handlers.
    /// </summary>
    static PointerEventData At(float x, float y) => new PointerEventData { position = new Vector2(x, y) };
    public WordGamesTests() { GameState.Instance.ResourcesPath = dataPath; }
    /// <summary>
    /// Waits until the games menu scene is the last one loaded.
    /// </summary>
    static void GamesMenuComes() => Assert.True(Engine.RunUntil(() => SceneManager.lastLoaded == "SelectorJuegosScene", 10));

    [Fact]
    public void PostersLoadPicturesInViewMakeStickersAndPrintTheCapture()
    {
        // Only letter pictures 1 and 2 exist, each 8 × 6.
        for (int i = 1; i < 3; i++) Png(dataPath + "/LETRASNUMEROS/" + i + ".png", 8, 6);
        new GameObject("Canvas");
        CreaCartelesScript c = SceneBuilder.Build<CreaCartelesScript>("Controller", s =>
        {
            SceneBuilder.Fill(s.cartela);
            s.menuColoresFondo.SetActive(false);
            s.pintura.name = "ReadWriteEnabledImageToDrawOn";
            // The test follows this collider: it should be off while a sticker is dragged and on
            // otherwise.
            s.pintura.AddComponent<BoxCollider2D>();
            StikerScript st = SceneBuilder.Build<StikerScript>("StikerPrefab");
            st.gameObject.AddComponent<Image>();
            ArrastrableScript a = Add<ArrastrableScript>("ScrollPrefab");
            a.imagen = a.gameObject.AddComponent<Image>();
            a.parent = s;
            // Each list entry knows its controller and the sticker prefab that createStiker
            // copies.
            a.sitker = Engine.Prefab(st.gameObject);
            s.prefabScroll = Engine.Prefab(a.gameObject);
        });
        BoxCollider2D paint = c.pintura.GetComponent<BoxCollider2D>();
        // Two frames build the list of 38 entries.
        Engine.Step(0.02f); Engine.Step(0.02f);
        ArrastrableScript[] e = c.contentScrollParent.GetComponentsInChildren<ArrastrableScript>();
        Assert.Equal(38, e.Length);
        for (int i = 0; i < e.Length; i++) e[i].transform.localPosition = new Vector3(0, -120 * i, 0); // the list's layout
        Assert.False(c.pintura.activeSelf);
        // Closing the second info panel shows the painting. Only entries in view load their
        // picture, so entry 0 has a sprite and entry 1 does not until the list scrolls.
        c.closeInfo2();
        Engine.Run(0.3f);
        Assert.True(c.pintura.activeSelf && paint.enabled);
        Assert.True(e[0].imagen.sprite != null && e[1].imagen.sprite == null);
        c.contentScrollParent.transform.localPosition = new Vector3(0, 120, 0); // scrolled by one entry
        Engine.Run(0.1f);
        Assert.Equal(Color.white, e[1].imagen.color);

        // The first sticker copies entry 0's sprite.
        e[0].createStiker();
        e[1].createStiker();
        StikerScript k = c.listaStikers.GetComponentsInChildren<StikerScript>()[0];
        Assert.Same(e[0].imagen.sprite, k.GetComponent<Image>().sprite);
        k.onEnter();
        // Starting a drag disables the painting's collider and moves the sticker to sibling index
        // 1.
        k.OnBeginDrag(At(960, 540));
        Assert.False(paint.enabled);
        Assert.Equal(1, k.transform.GetSiblingIndex());
        // A drag of (100,50) on screen moves the sticker by (100,50) locally and shows its
        // options, which hide again after about 2 s.
        k.OnDrag(At(1060, 590));
        k.OnEndDrag(At(1060, 590));
        Assert.Equal(new Vector3(100, 50, 0), k.transform.localPosition);
        Assert.True(paint.enabled && k.options.activeSelf);
        Engine.Run(2.1f);
        Assert.False(k.options.activeSelf);
        // Two steps bigger and one smaller leave a net step up, ending at 105 × 105.
        k.bigger(); k.bigger(); k.smaller();
        Assert.Equal(new Vector2(105, 105), k.imagen.sizeDelta);
        // rotate turns the sticker to 10° and counter-rotates its options to 350°.
        k.rotate();
        Assert.Equal(10f, k.transform.localEulerAngles.z, 3);
        Assert.Equal(350f, k.options.transform.localEulerAngles.z, 3);
        // delete destroys the sticker, which Unity's == then reports as null, and leaves the
        // collider enabled; deleteAll empties listaStikers.
        k.delete();
        Assert.True(k == null && paint.enabled);
        e[0].createStiker();
        c.deleteAll();
        Assert.Equal(0, c.listaStikers.transform.childCount);

        // The colour menu hides the painting. Picking a colour sets both the background and the
        // indicator, closes the menu and re-enables the collider.
        c.ShowMenuColorFndo();
        Assert.False(c.pintura.activeSelf);
        Image red = Add<Image>("rojo");
        red.color = Color.red;
        c.setFOndoColor(red);
        Assert.Equal((Color.red, Color.red), (c.fondoColor.color, c.indicadorFOndoCOlor.color));
        Assert.True(!c.menuColoresFondo.activeSelf && paint.enabled);

        // Switching to items rebuilds the list with 28 entries; the last one reads item_num_28.png
        // from /ITEMS_CARETELES/.
        c.itemsToggle.isOn = true;
        c.selectedOption();
        Engine.Step(0.02f);
        e = c.contentScrollParent.GetComponentsInChildren<ArrastrableScript>();
        Assert.Equal(28, e.Length);
        Assert.Equal("/ITEMS_CARETELES/item_num_28.png", e[27].fileName);

        // print writes the 1048 × 967 capture to foto.png in the data folder and opens it by file
        // URL.
        c.print();
        Engine.Step(0.02f);
        Assert.DoesNotContain("drawn frame", errors.ToString());
        Texture2D foto = new Texture2D(2, 2);
        Assert.True(foto.LoadImage(File.ReadAllBytes(dataPath + "/foto.png")));
        Assert.Equal((1048, 967), (foto.width, foto.height));
        Assert.Equal("file:///" + dataPath + "/foto.png", Application.openedURLs.Last());
        Assert.Empty(Engine.exceptions);
    }

    /// <summary>
    /// A card prefab named by its number; the dealt cards are found later by their clone names.
    /// </summary>
    static GameObject Card(int n)
    {
        prefabCarta p = Add<prefabCarta>("cartaInstanciada" + n);
        p.gameObject.AddComponent<Animator>();
        p.foto = Add<Image>("foto", p.gameObject);
        p.foto.gameObject.AddComponent<CambiarSprite>();
        return Engine.Prefab(p.gameObject);
    }

    [Fact]
    public void LiftOffDealsCardsRevealsLettersAndEndsAfterFourRounds()
    {
        // Seven words made of M and vowels only. Picture w{i} is i + 1 pixels wide, so a card's
        // picture tells its word.
        string[] w = { "MAMI", "MEO", "MIAU", "MOE", "MUA", "AMO", "EMU" };
        GameState.Instance.ActiveUserLevel = 1;
        for (int i = 0; i < 7; i++) Png(dataPath + "/1/nivel_1/w" + i + ".png", i + 1, 3);
        NivelesDespegue data = ScriptableObject.CreateInstance<NivelesDespegue>();
        // One level with four identical rounds, each round holding all seven words.
        data.niveles = new List<nivelDespegue> { new nivelDespegue { rondaDespegue = Enumerable.Range(0, 4).Select(_ => new RondaDespegue
            { palabras = w.Select((p, i) => new plabraDespegue { palabra = p, imgPath = "w" + i + ".png" }).ToList() }).ToList() } };
        instanciarCarta deal = null;
        ControllerDespuegue c = SceneBuilder.Build<ControllerDespuegue>("Controller", s =>
        {
            s.palabras = data;
            s.exito.SetActive(false);
            SceneBuilder.Fill(s.cartela);
            s.palanca.AddComponent<Animator>();
            deal = s.palanca.AddComponent<instanciarCarta>();
            deal.cartaInst1 = Card(1); deal.cartaInst2 = Card(2); deal.cartaInst3 = Card(3); deal.cartaInst4 = Card(4);
            SceneBuilder.Fill(deal);
            s.prefabLetraPalabra = Engine.Prefab(Add<Text>("Letra").gameObject);
            // A keyboard of six keys, each found by its label text.
            s.tecladoBotones = "AEIOUM".Select(l =>
            {
                Button b = Add<Button>("tecla", s.gameObject);
                b.gameObject.AddComponent<Image>();
                Add<Text>("t", b.gameObject).text = l.ToString();
                return b.gameObject;
            }).ToList();
            Clips(s.sonidoAciertoLetra, s.sonidoFalloLetra, s.sonidoAciertoPalabra, s.sonidoPalanca, s.mazoSoundAcertado);
        });
        Button Key(char l) => c.tecladoBotones.Select(b => b.GetComponent<Button>()).First(b => b.GetComponentInChildren<Text>().text == l.ToString());
        // The keys start disabled; play begins after fueraCartela.
        Engine.Step(0.02f);
        Assert.False(Key('A').interactable);
        c.fueraCartela();
        for (int r = 0; r < 4; r++)
        {
            // Each round starts with the lever sound, and progress is the number of rounds done
            // over four.
            Assert.True(Engine.RunUntil(() => c.sonidoPalanca.isPlaying, 20));
            Assert.Equal(r / 4f, c.progreso.fillAmount);
            deal.instanciarprefabCarta(); // the lever animation's event
            for (int n = 1; n <= 4; n++)
            {
                // Four cards per round, turned in reverse deal order: card n of the round is clone
                // 5 − n.
                Assert.True(Engine.RunUntil(() => Key('A').interactable, 20));
                Engine.Step(0.02f);
                // M is shown from the start: its tiles are white and its key disabled, while the
                // other tiles are clear.
                Assert.False(Key('M').interactable);
                Text[] tiles = c.parentPalabra.GetComponentsInChildren<Text>();
                string word = string.Concat(tiles.Select(t => t.text));
                Assert.All(tiles, t => Assert.Equal(t.text == "M" ? Color.white : Color.clear, t.color));
                GameObject card = GameObject.Find("cartaInstanciada" + (5 - n) + "(Clone)");
                Assert.True(card.GetComponent<Animator>().GetBool("voltear"));
                // The turned card shows the spelled word's picture, whose width is the word's
                // index + 1.
                Assert.Equal(Array.IndexOf(w, word) + 1, card.GetComponent<prefabCarta>().foto.sprite.texture.width);
                char[] vowels = word.Distinct().Where(l => l != 'M').ToArray();
                // On the first card, a vowel missing from the word plays the miss sound and
                // disables its key; a vowel in the word plays the hit sound and reveals its tiles.
                if (r == 0 && n == 1)
                {
                    Button miss = Key("AEIOU".First(l => !word.Contains(l)));
                    c.letraTocada(miss.gameObject);
                    Assert.True(c.sonidoFalloLetra.isPlaying && !miss.interactable);
                    c.letraTocada(Key(vowels[0]).gameObject);
                    Assert.True(c.sonidoAciertoLetra.isPlaying);
                    Assert.All(tiles, t => Assert.Equal(t.text == "M" || t.text == vowels[0].ToString(), t.color == Color.white));
                }
                // Keys already used are skipped. Revealing every vowel completes the word, sets
                // acierto on the card and plays the word sound.
                foreach (char l in vowels) if (Key(l).interactable) c.letraTocada(Key(l).gameObject);
                Assert.True(card.GetComponent<Animator>().GetBool("acierto") && c.sonidoAciertoPalabra.isPlaying);
                card.GetComponent<prefabCarta>().destruir(); // the card animation's event
            }
        }
        // After four rounds the success box shows, the rocket stands at x 178 and the games menu
        // loads.
        Assert.True(Engine.RunUntil(() => c.exito.activeSelf, 20));
        Assert.Equal(178f, c.cobete.transform.localPosition.x, 2);
        GamesMenuComes();
        Assert.Empty(Engine.exceptions);
    }

    [Theory]
    [InlineData(1, "AEIOU", 6)]
    [InlineData(2, "PMLS", 7)]
    public void DifferentSoundsMarksMatchesShakesMissesAndEndsAfterFiveRounds(int level, string sounds, int sets)
    {
        // Level 1 uses the five vowels with six pictures each; level 2 uses four consonants with
        // seven pictures each.
        GameState.Instance.ActiveUserLevel = level;
        for (int i = 0; i < sounds.Length; i++)
            for (int k = 1; k <= sets; k++) Png($"{dataPath}/{level}/nombresSonidos/{sounds[i]}{k}.jpg", k, i + 1);
        int n = sounds.Length;
        var ph = new List<ImagenSonidosDiferentesScript>();
        SonidosDiferentesScript c = SceneBuilder.Build<SonidosDiferentesScript>("Controller", s =>
        {
            SceneBuilder.Fill(s.cartela);
            s.arrastrable.AddComponent<Text>();
            s.arrastrable.SetActive(false);
            s.exitoBox.SetActive(false);
            Clips(s.sndAcierto, s.sndFallo, s.sndPop, s.sonioPaseROnda);
            s.letrasArrastrables = new List<GameObject>();
            // One picture slot per sound, 200 apart starting at x −400. Each slot has a draggable
            // sound card inside an Image whose colour is checked.
            for (int i = 0; i < n; i++)
            {
                var p = SceneBuilder.Build<ImagenSonidosDiferentesScript>("foto", null, s.gameObject);
                p.transform.localPosition = new Vector3(-400 + 200 * i, 0, 0);
                ph.Add(p);
                Image card = Add<Image>("tarjeta", s.gameObject);
                s.letrasArrastrables.Add(Add<ArrastrableSonidosDiferentesScript>("sonido", card.gameObject).gameObject);
                s.letrasArrastrables[i].AddComponent<Text>();
            }
            s.placeholdersImages = ph.Select(p => p.gameObject).ToList();
            s.imgs = ph.Select(p => p.parteAcambiar.gameObject).ToList();
        });
        // A full drag that ends at the given point.
        void Drop(GameObject card, Vector3 at)
        {
            var a = card.GetComponent<ArrastrableSonidosDiferentesScript>();
            var d = At(at.x, at.y);
            a.OnBeginDrag(d); a.OnDrag(d); a.OnEndDrag(d);
        }
        // The previous round's sprites, so each round waits until every picture has changed.
        Sprite[] shown = new Sprite[n];
        for (int r = 0; r < 5; r++)
        {
            Assert.True(Engine.RunUntil(() => Enumerable.Range(0, n).All(i => ph[i].letraImg.sprite != shown[i]), 30));
            // The cards are filled once the last picture's sound has loaded.
            Assert.True(Engine.RunUntil(() => c.letrasArrastrables.All(g => !string.IsNullOrEmpty(g.GetComponent<Text>().text)), 30));
            Assert.Equal(r / 5f, c.progreso.fillAmount, 3);
            foreach (var p in ph)
            {
                // letra is the sound followed by the picture number; for example, "A3" is the
                // third A picture.
                Assert.Equal(p.letraControl + p.letraImg.sprite.texture.width, p.letra);
                Assert.Equal(sounds.IndexOf(p.letraControl) + 1, p.letraImg.sprite.texture.height);
                Assert.Same(c.normalSpr, p.parteAcambiar.sprite);
            }
            shown = ph.Select(p => p.letraImg.sprite).ToArray();
            GameObject[] cards = c.letrasArrastrables.ToArray();
            // In round 1, a drop on a wrong picture plays the miss sound and shakes that picture,
            // which is back home within 0.6 s. A drop far away at y 900 only plays the pop and
            // marks nothing.
            if (r == 0)
            {
                var wrong = ph.First(p => p.letraControl != cards[0].GetComponent<Text>().text);
                Vector3 home = wrong.transform.localPosition;
                Drop(cards[0], home);
                Assert.True(c.sndFallo.isPlaying);
                Engine.Step(0.1f);
                Assert.NotEqual(home, wrong.transform.localPosition);
                Engine.Run(0.5f);
                Assert.Equal(home, wrong.transform.localPosition);
                Drop(cards[0], new Vector3(0, 900));
                Assert.True(c.sndPop.isPlaying);
                Assert.All(ph, p => Assert.Same(c.normalSpr, p.parteAcambiar.sprite));
            }
            // Dropping each card on its own picture marks success, stops the card taking raycasts
            // and turns its frame green.
            foreach (GameObject card in cards)
            {
                var p = ph.First(x => x.letraControl == card.GetComponent<Text>().text);
                Drop(card, p.transform.position);
                Assert.Same(c.successSpr, p.parteAcambiar.sprite);
                Assert.False(card.GetComponent<Text>().raycastTarget);
                Assert.Equal(new Color(150 / 255f, 193 / 255f, 31 / 255f), card.GetComponentInParent<Image>().color);
            }
            // Clearing the texts lets the next round's wait see when the new sounds are filled in.
            foreach (GameObject card in cards) card.GetComponent<Text>().text = "";
        }
        Assert.True(Engine.RunUntil(() => c.exitoBox.activeSelf, 5));
        Assert.Equal(178f, c.cobete.transform.localPosition.x, 2);
        GamesMenuComes();
        Assert.Empty(Engine.exceptions);
    }

    // Course 4 reads "- r -" from the plain "r" files, course 5 "ñ" and "ü" from "ny" and "u"; course 3 keeps the mark.
    [Theory]
    [InlineData(3, "- r -2", "- r -2")]
    [InlineData(4, "- r -2", "r2")]
    [InlineData(5, "ñ1", "ny1")]
    [InlineData(5, "güe3", "gue3")]
    public void DifferentSoundsPictureAndSoundNamesFollowTheCourseFiles(int level, string letra, string file)
    {
        // Each case writes only the file under the name the course should read, so a loaded sprite
        // shows which name was used.
        GameState.Instance.ActiveUserLevel = level;
        string dir = $"{dataPath}/{level}/nombresSonidos/";
        Png(dir + file + ".jpg", 3, 3);
        File.WriteAllBytes(dir + file + ".ogg", new byte[] { 1, 2, 3 }); // read, but no valid sound: an empty clip
        var p = SceneBuilder.Build<ImagenSonidosDiferentesScript>("foto", s => s.letra = letra);
        Clips(p.sonido);
        p.StartCoroutine(p.loadData());
        // Done when the picture is loaded and the invalid sound has left the source with no clip.
        Assert.True(Engine.RunUntil(() => p.letraImg.sprite != null && p.sonido.clip == null, 30));
        Assert.Empty(Engine.exceptions);
    }
}
