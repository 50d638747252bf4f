/*
 * Drives the letter-tracing viewer and its selector item in a simulated scene, checking what each
 * step shows, plays and loads. The constructor sets the game state every test starts from. Viewer
 * writes the course pictures, registers the hand and collider prefabs under both letter names, and
 * builds the controller with the upper- and lower-case stroke sets. Trace then feeds mouse presses
 * and moves one frame at a time. Each test lets the engine run past the start, and past the demo
 * hand when IsFirstTime holds, before it traces.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FreeDraw;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Letter tracing: the selector's item and the viewer, traced with the mouse through frames.
// Course 2, letter 1. Upper case: stroke 0 down (0,200)->(0,-100) with passes at (0,100) and (0,0),
// then stroke 1 across (-150,50)->(150,50); lower case: one stroke (0,200)->(0,-100) passing (0,100).
// The letter's collider covers x -300..300, y -339..261. Pictures' widths tell which file shows.
public class TracingTests : SceneTest
{
    public TracingTests()
    {
        GameState.Instance.ResourcesPath = dataPath;
        // Level 2 matches the "2/Trazos", "Prefab_2" and "CollidersLetras2" paths that Viewer sets
        // up.
        GameState.Instance.ActiveUserLevel = 2;
        GameState.Instance.ActiveUserIndex = 1;
        GameState.Instance.IsFirstTimeSpec = false;
        Add<Camera>("Main Camera");
    }

    /// <summary>
    /// Pairs the flat coordinate list into points, all tagged with the stroke id; integer division
    /// drops an odd trailing value. For example, Stroke(1, "o1.png", -150, 50, 0, 50, 150, 50)
    /// gives three points: a start, one pass point and an end.
    /// </summary>
    static LineaTrazo Stroke(int id, string img, params float[] xy) => new LineaTrazo
    {
        imagen = img,
        puntos = Enumerable.Range(0, xy.Length / 2).Select(i => new Point(id, xy[2 * i], xy[2 * i + 1])).ToList()
    };

    /// <summary>
    /// Wraps the strokes as the single Trazo of a new asset, so the viewer gets one letter whose
    /// strokes keep the given order.
    /// </summary>
    static TrazosElementoScriptableObject Letters(params LineaTrazo[] strokes)
    {
        var o = ScriptableObject.CreateInstance<TrazosElementoScriptableObject>();
        o.Trazos = new List<Trazo> { new Trazo { lineaDeTrazos = strokes.ToList() } };
        return o;
    }

    static AudioSource Sound(GameObject g)
    {
        AudioSource a = g.AddComponent<AudioSource>();
        // A three-second clip (44100 × 3 samples at 44100 Hz), so isPlaying can be checked just
        // after a hit or a miss.
        a.clip = AudioClip.Create(g.name, 44100 * 3, 1, 44100, false);
        return a;
    }

    TrazosViewerScript Viewer()
    {
        // Widths 6 and 7 tell the upper-case letter picture from the lower-case one; widths 3 and
        // 5 tell the order pictures of strokes 0 and 1 apart.
        foreach ((string f, int w) in new[] { ("trazo_1.png", 6), ("trazo_1_minusc.png", 7), ("ordenes/o0.png", 3), ("ordenes/o1.png", 5) }) Png("2/Trazos/" + f, w);
        GameObject hand = Engine.Prefab(new GameObject("mano"));
        hand.AddComponent<Animator>();
        GameObject letter = Engine.Prefab(new GameObject("letra"));
        // The points the tests trace lie inside the letter bounds given in the header; only
        // (500,100) in the pause test lies outside them.
        letter.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(-3, -3), new Vector2(3, -3), new Vector2(3, 3), new Vector2(-3, 3) };
        // Both case variants share one hand and one collider, so the case changes only which
        // letter picture and which strokes are used.
        foreach (string a in new[] { "trazo_1", "trazo_1_minusc" })
        {
            Resources.Register("Prefab_2/" + a, hand);
            Resources.Register("CollidersLetras2/" + a + "_collider", letter);
        }
        return SceneBuilder.Build<TrazosViewerScript>("Controller", v =>
        {
            v.canvas = Obj("Canvas");
            // These start hidden so the tests can see the viewer show them.
            v.info.SetActive(false); v.exito.SetActive(false); v.ultimoPunto.SetActive(false);
            v.readWriteEnabledImageToDrawOn.AddComponent<BoxCollider2D>();
            Sound(v.acierto); Sound(v.fallo);
            v.particulas.AddComponent<ParticleSystem>();
            v.trazos2 = Letters(Stroke(0, "o0.png", 0, 200, 0, 100, 0, 0, 0, -100), Stroke(1, "o1.png", -150, 50, 0, 50, 150, 50));
            v.trazosMin2 = Letters(Stroke(0, "o0.png", 0, 200, 0, 100, 0, -100));
        });
    }

    // Presses at the first point, moves through the others a frame each, lifts at the last.
    static void Trace(params float[] xy)
    {
        Input.SetMouseButton(0, true);
        for (int i = 0; i < xy.Length; i += 2)
        {
            Input.mousePosition = new Vector3(xy[i], xy[i + 1]);
            // Each position gets its own frame, so the viewer sees every point and not only the
            // last one.
            Engine.Step(0.02f);
        }
        Input.SetMouseButton(0, false);
        // This extra frame lets the viewer act on the release before the caller asserts.
        Engine.Step(0.02f);
    }

    /// <summary>
    /// GameObject.Find returns only active objects, so this is true only while the named object is
    /// active.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name) != null;
    static bool Playing(GameObject g) => g.GetComponent<AudioSource>().isPlaying;

    [Fact]
    public void SelectorItemOpensTheViewerForItsLetter()
    {
        // The item carries trazo 4; it should become the active index and the viewer scene should
        // load after one step.
        PrefabSelectorTrazo item = SceneBuilder.Build<PrefabSelectorTrazo>("item", s => s.trazo = 4);
        item.goToTrazo();
        Engine.Step(0.02f);
        Assert.Equal(4, GameState.Instance.ActiveUserIndex);
        Assert.Equal("VisorTrazosScene", SceneManager.lastLoaded);
    }

    [Fact]
    public void TracingTheStrokesInOrderCompletesEachAndShowsSuccessAfterTheDemo()
    {
        TrazosViewerScript v = Viewer();
        // After 0.1 s the upper-case picture (width 6) and stroke 0's order picture (width 3)
        // show, and only stroke 0's start marker exists.
        Engine.Run(0.1f);
        Assert.Equal(6, v.imagentrazo.sprite.texture.width);
        Assert.Equal(3, v.ordenImage.sprite.texture.width);
        Assert.True(Shown("inicio0"));
        Assert.False(Shown("inicio1"));

        Engine.Run(0.9f); // the demo hand plays first (IsFirstTime), hiding the order picture
        Assert.True(Shown("mano(Clone)"));
        Assert.False(v.ordenImage.gameObject.activeSelf);
        // By 2.2 s in total the demo has ended: the hand is gone, the order picture is back and
        // IsFirstTime is cleared.
        Engine.Run(1.2f);
        Assert.False(Shown("mano(Clone)"));
        Assert.True(v.ordenImage.gameObject.activeSelf);
        Assert.False(GameState.Instance.IsFirstTime);

        Trace(-150, 50, 0, 50, 150, 50); // stroke 1 before stroke 0 does nothing
        Assert.False(Playing(v.acierto));
        Trace(0, 200, 0, 100, 0, 0, 0, -100);
        Assert.True(Playing(v.acierto));
        Assert.True(v.particulas.GetComponent<ParticleSystem>().isPlaying);
        // One more frame lets the viewer move to stroke 1: its inicio, paso and fin markers
        // appear, stroke 0's start goes, and the order picture becomes o1 (width 5).
        Engine.Step(0.02f);
        Assert.False(Shown("inicio0"));
        Assert.True(Shown("inicio1") && Shown("paso1") && Shown("fin1"));
        Assert.Equal(5, v.ordenImage.sprite.texture.width);
        Assert.False(v.exito.activeSelf);

        Trace(-150, 50, 0, 50, 150, 50);
        Assert.True(v.exito.activeSelf);
        // After success the scene reloads between 1.65 s and 1.75 s later; lastLoaded stays null
        // until then.
        Engine.Run(1.65f);
        Assert.Null(SceneManager.lastLoaded);
        Engine.Run(0.1f);
        Assert.Equal("VisorTrazosScene", SceneManager.lastLoaded);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void AStrokeEndedWithoutItsPassPointsFailsAndShowsNoSuccess()
    {
        // Lower case with no demo: the picture is the width-7 file and the case button shows
        // sprMin.
        GameState.Instance.Mayusculas = false;
        GameState.Instance.IsFirstTime = false;
        TrazosViewerScript v = Viewer();
        Engine.Run(2.1f);
        Assert.Equal(7, v.imagentrazo.sprite.texture.width);
        Assert.Same(v.sprMin, v.btnLetra.sprite);
        Assert.False(Shown("mano(Clone)"));

        Trace(0, 200, 0, -100); // skips the pass point at (0,100)
        Assert.True(Playing(v.fallo));
        Assert.False(Playing(v.acierto));
        // A failed stroke also reloads the scene after about 1.7 s, and success never shows.
        Engine.Run(1.7f);
        Assert.False(v.exito.activeSelf);
        Assert.Null(SceneManager.lastLoaded);
        Engine.Run(0.1f);
        Assert.Equal("VisorTrazosScene", SceneManager.lastLoaded);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void LeavingTheLetterOrLiftingPausesTheStrokeWhereItMustResume()
    {
        GameState.Instance.IsFirstTime = false;
        TrazosViewerScript v = Viewer();
        Engine.Run(2.1f);

        Trace(0, 200, 0, 100, 500, 100); // leaves the letter after the first pass point
        // ultimoPunto marks the last pass point reached, here (0,100).
        Assert.True(v.ultimoPunto.activeSelf);
        Assert.True(v.ultimoPunto.transform.position == new Vector3(0, 100, 0));

        Trace(0, 200, 0, 100, 0, 0, 0, -100); // the old start point no longer starts it
        Assert.False(Playing(v.acierto));
        Assert.True(v.ultimoPunto.activeSelf);

        Trace(0, 100, 0, 0); // resumes at the mark, lifts inside at (0,0)
        // Lifting inside the letter also pauses the stroke: the mark moves to the last point
        // reached, (0,0).
        Assert.True(v.ultimoPunto.transform.position == new Vector3(0, 0, 0));
        Assert.True(v.ultimoPunto.activeSelf);
        Assert.False(Playing(v.acierto));

        // Resuming at (0,0) and reaching the end completes the stroke and hides the mark; the next
        // frame brings stroke 1's start.
        Trace(0, 0, 0, -100);
        Assert.True(Playing(v.acierto));
        Assert.False(v.ultimoPunto.activeSelf);
        Engine.Step(0.02f);
        Assert.True(Shown("inicio1"));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void InfoPanelDemoToggleCaseButtonAndBack()
    {
        GameState.Instance.IsFirstTime = false;
        TrazosViewerScript v = Viewer();
        Engine.Run(2.1f);
        Assert.Same(v.sprMay, v.btnLetra.sprite);

        // info is shown and hidden by hand around openInfo and cloaseInfo; the test checks that
        // those calls hide and then restore the order picture and the drawing surface.
        v.info.SetActive(true);
        v.openInfo();
        Engine.Step(0.02f);
        Assert.False(v.ordenImage.gameObject.activeSelf);
        Assert.False(v.readWriteEnabledImageToDrawOn.activeSelf);
        v.info.SetActive(false);
        v.cloaseInfo();
        Engine.Step(0.02f);
        Assert.True(v.ordenImage.gameObject.activeSelf && v.readWriteEnabledImageToDrawOn.activeSelf);

        // The first call creates the hand clone and the second removes it.
        v.toogleAnimacionMano();
        Assert.True(Shown("mano(Clone)"));
        v.toogleAnimacionMano();
        Assert.False(Shown("mano(Clone)"));

        // Toggling the case flips Mayusculas, sets IsFirstTime back to true and reloads the viewer
        // scene; goBAck then loads the selector.
        v.toogleLetras();
        Assert.False(GameState.Instance.Mayusculas);
        Assert.True(GameState.Instance.IsFirstTime);
        Assert.Equal("VisorTrazosScene", SceneManager.lastLoaded);
        v.goBAck();
        Assert.Equal("SelectorTrazoScene", SceneManager.lastLoaded);
        Assert.Empty(Engine.exceptions);
    }
}
