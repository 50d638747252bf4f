/*
 * Runs a slide presentation with page index 0 for the cover (portada), 1 to 11 for the slides
 * (diapositiva1 to diapositiva11) and 12 for the credits (creditos); each slide has up to four
 * hotspot buttons that toggle sprites, animator parameters and sounds. Page buttons call
 * PagianaDelante or PagianaDetras, which lock input for 0.9 s, step the index and hand off to
 * elegirDiapositiva. elegirDiapositiva brings the chosen page to the front, sends the others back,
 * switches slides off after 0.6 s and resets their toggled hotspots. Update runs a seven-second
 * clock and, through eight time/timer slots shared by every page, starts each character's blink
 * animation once per cycle at a random second. Scene objects come from the public fields, and the
 * private bool flags record which hotspot effects are on.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// One instance owns the page index, the blink clock, the page-turn lock and the hotspot flags, and
/// the scene's UI buttons call its public methods directly.
/// </summary>
public class controllerIUA : MonoBehaviour
{

    /// <summary>
    /// Progress slider: elegirDiapositiva writes twice the page index into it, so the cover gives
    /// 0, slide 5 gives 10 and the credits page gives 24.
    /// </summary>
    public Slider slider;

    /// <summary>
    /// Page buttons. prevBtn is made non-interactable only on the cover and re-enabled on any other
    /// page. nextBtn is disabled only on the credits page and re-enabled on the cover and on slides
    /// 10 and 11, so stepping back from the credits to slide 11 turns it on again.
    /// </summary>
    public Button prevBtn;
    public Button nextBtn;

    //diapositivas
    public GameObject portada;
    /// <summary>
    /// Slide panels for pages 1 to 11. The current one is moved to sibling index 18 so it draws
    /// above the others; a slide being left is moved to index 5 and only switched off 0.6 s later
    /// by its desactivarDiap coroutine.
    /// </summary>
    public GameObject diapositiva1;
    public GameObject diapositiva2;
    public GameObject diapositiva3;
    public GameObject diapositiva4;
    public GameObject diapositiva5;
    public GameObject diapositiva6;
    public GameObject diapositiva7;
    public GameObject diapositiva8;
    public GameObject diapositiva9;
    public GameObject diapositiva10;
    public GameObject diapositiva11;

    /// <summary>
    /// Page 12. Unlike the slides, it is switched on and off at once, with no delayed coroutine.
    /// </summary>
    public GameObject creditos;

    //botones de la diapositiva 1

    public Image Diap1Boton1;
    /// <summary>
    /// Slide 1 button images: Boton1 shows the interruptor sprites, Boton2 the Gato sprites, Boton3
    /// the planeta sprites and Boton4 the Reloj sprites. Each is swapped by its toggle method and
    /// forced back to its Off sprite when the slide is left.
    /// </summary>
    public Image Diap1Boton2;
    public Image Diap1Boton3;
    public Image Diap1Boton4;

    //botones diapositiva 2
    public Image Diap2Boton1;
    /// <summary>
    /// Slide 2 buttons: Boton1 nave, Boton2 coches, Boton3 perro, Boton4 Gato, swapped by nave,
    /// coches, perroCabeza and gatoAsustado.
    /// </summary>
    public Image Diap2Boton2;
    public Image Diap2Boton3;
    public Image Diap2Boton4;

    //botones diapositiva 3
    public Image Diap3Boton1;
    /// <summary>
    /// Slide 3 buttons: Boton1 cartel, Boton2 Gato for gato3, Boton3 perro for perrro3, Boton4
    /// aldeano sprites for Andres.
    /// </summary>
    public Image Diap3Boton2;
    public Image Diap3Boton3;
    public Image Diap3Boton4;

    //botones diapositiva 4

    public Image Diap4Boton1;
    /// <summary>
    /// Slide 4 buttons: Boton1 sol, Boton2 aldeano sprites for paco, Boton3 perro for perro4,
    /// Boton4 Gato for gato4; the numbering does not follow the method order.
    /// </summary>
    public Image Diap4Boton2;
    public Image Diap4Boton3;
    public Image Diap4Boton4;

    //botones diapositiva 5

    public Image Diap5Boton1;
    /// <summary>
    /// Slide 5 buttons: Boton1 aldeano sprites for Ojos, Boton2 Gato for gato5, Boton3 perro for
    /// perro5, Boton4 mano for Brazos.
    /// </summary>
    public Image Diap5Boton2;
    public Image Diap5Boton3;
    public Image Diap5Boton4;

    //botones diapositiva 6

    public Image Diap6Boton1;
    /// <summary>
    /// Slide 6 buttons: Boton1 bombilla, Boton2 Gato, Boton3 perro, Boton4 aldeano, driven by
    /// Bombilla, Gato6, Perro6 and Aldeano6.
    /// </summary>
    public Image Diap6Boton2;
    public Image Diap6Boton3;
    public Image Diap6Boton4;

    //botones diapositiva 7

    public Image Diap7Boton1;
    /// <summary>
    /// Slide 7 has three buttons: Boton1 perro, Boton2 Gato, Boton3 aldeano.
    /// </summary>
    public Image Diap7Boton2;
    public Image Diap7Boton3;

    //botones diapositiva 8

    public Image Diap8Boton1;
    /// <summary>
    /// Slide 8 has three buttons: Boton1 Gato for the one-shot Gato8, Boton2 perro, Boton3 aldeano.
    /// </summary>
    public Image Diap8Boton2;
    public Image Diap8Boton3;

    //botones diapositiva 9

    public Image Diap9Boton1;
    /// <summary>
    /// Slide 9 buttons: Boton1 bombilla, Boton2 flor for the one-shot Flor, Boton3 cepillo, Boton4
    /// trenza.
    /// </summary>
    public Image Diap9Boton2;
    public Image Diap9Boton3;
    public Image Diap9Boton4;

    //diapositiva 10

    public Image Diap10Boton1;
    /// <summary>
    /// Slide 10 buttons: Boton1 pancarta, Boton2 abrazo for the one-shot Abrazo, Boton3 Gato,
    /// Boton4 cartel.
    /// </summary>
    public Image Diap10Boton2;
    public Image Diap10Boton3;
    public Image Diap10Boton4;

    //diapositiva 11

    public Image Diap11Boton1;
    /// <summary>
    /// Slide 11 buttons: Boton1 pancarta, Boton2 nave, Boton3 perro, Boton4 Gato.
    /// </summary>
    public Image Diap11Boton2;
    public Image Diap11Boton3;
    public Image Diap11Boton4;

    //sprite del hotspot1
    public Sprite interruptorOn;
    /// <summary>
    /// On/Off sprite pairs for the hotspot buttons, shared between slides: GatoOn/GatoOff serve the
    /// Gato buttons of ten slides and perroOn/perroOff those of eight, so replacing one sprite
    /// changes every slide that uses it.
    /// </summary>
    public Sprite interruptorOff;
    public Sprite GatoOn;
    public Sprite GatoOff;
    public Sprite planetaOn;
    public Sprite planetaOff;
    public Sprite RelojOn;
    public Sprite RelojOff;

    //sprite hotspot 2
    public Sprite naveOn;
    /// <summary>
    /// naveOn/naveOff are used on slide 2 and slide 11; cochesOn pairs with CochesOff despite the
    /// different capitals.
    /// </summary>
    public Sprite naveOff;
    public Sprite cochesOn;
    public Sprite CochesOff;
    public Sprite perroOn;
    public Sprite perroOff;

    //sprite diapositiva 3

    public Sprite cartelOn;
    /// <summary>
    /// The cartel pair also serves slide 10's Boton4.
    /// </summary>
    public Sprite cartelOff;

    //diapositiva 4

    public Sprite aldeanoOn;
    /// <summary>
    /// The aldeano pair is used on slides 3 to 8, including slide 4's paco button and slide 5's
    /// Ojos button.
    /// </summary>
    public Sprite aldeanoOff;
    public Sprite solOn;
    public Sprite solOff;

    //diapositiva 5

    public Sprite manoOn;
    /// <summary>
    /// Used only for Diap5Boton4 by Brazos.
    /// </summary>
    public Sprite manoOff;

    //diapositiva 6

    public Sprite bombillaOn;
    /// <summary>
    /// The bombilla pair also serves slide 9's Boton1.
    /// </summary>
    public Sprite bombillaOff;

    //diapositiva 9

    public Sprite florOn;
    /// <summary>
    /// Sprite pairs for slide 9's flor, cepillo and trenza buttons.
    /// </summary>
    public Sprite florOff;
    public Sprite cepilloOn;
    public Sprite cepilloOff;
    public Sprite trenzaOn;
    public Sprite trenzaOff;

    //diapositiva 10
    public Sprite pancartaOn;
    /// <summary>
    /// The pancarta pair is also used on slide 11; abrazo is slide 10's one-shot button.
    /// </summary>
    public Sprite pancartaOff;
    public Sprite abrazoOn;
    public Sprite abrazoOff;

    /// <summary>
    /// On/off state for each hotspot, one bool per button, all false at start. Each button method
    /// reads its flag to choose a branch and flips it; elegirDiapositiva clears a slide's flags
    /// when that slide is left, so it reopens with its effects off. Gato5, ojos and gato8 are
    /// cleared only by timed coroutines, while flor and abrazo are cleared both ways.
    /// </summary>
    private bool Interruptor;
    private bool Gato;
    private bool Planeta;
    private bool Reloj;

    private bool naveDiap2;
    private bool Coches;
    private bool perro2;
    private bool gato2;

    private bool activarCartel;

    /// <summary>
    /// Slide 3 flags for gato3, perrro3 and Andres; the cartel flag for that slide is activarCartel
    /// above.
    /// </summary>
    private bool colaGato;
    private bool perroSalto;
    private bool andres;

    /// <summary>
    /// Slide 4 flags: anochecer for sol and Paco for paco; Gato4 and Perro4 below belong to gato4
    /// and perro4.
    /// </summary>
    private bool anochecer;
    private bool Paco;

    private bool Gato4;
    private bool Perro4;

    /// <summary>
    /// Slide 5 flags. Gato5 and ojos act as locks for one-shot buttons, not as toggles; Perro5 and
    /// brazos are ordinary toggles.
    /// </summary>
    private bool Gato5;
    private bool Perro5;
    private bool ojos;
    private bool brazos;

    private bool perro6;
    private bool gato6;
    private bool bombilla;
    private bool aldeanos6;

    private bool Gato7;
    private bool Perro7;
    private bool Aldeano7;

    /// <summary>
    /// gato8 locks the one-shot Gato8 until ColaGato clears it.
    /// </summary>
    private bool gato8;
    private bool perro8;
    private bool aldeanos8;

    /// <summary>
    /// flor locks the one-shot Flor until desactivarBotonFlor clears it.
    /// </summary>
    private bool bombilla9;
    private bool flor;
    private bool cepillo;
    private bool trenza;

    /// <summary>
    /// abrazo locks the one-shot Abrazo until Noabrazo clears it.
    /// </summary>
    private bool pancarta;
    private bool abrazo;
    private bool gato10;
    private bool cartel10;

    private bool pancarta11;
    private bool gato11;
    private bool perro11;
    private bool nave11;

    //diapositiva 2

    public Sprite lucesEncendidas;
    /// <summary>
    /// Background sprites for fondo on slide 1: LucesApagadas while the interruptor is on,
    /// lucesEncendidas otherwise and whenever slide 1 is reset.
    /// </summary>
    public Sprite LucesApagadas;

    //diapositiva 1

    public Sprite brazo1;
    /// <summary>
    /// brazoGato shows brazo2 while the interruptor is on and brazo1 otherwise; slide 1 also sets
    /// brazo1 whenever it is entered or left.
    /// </summary>
    public Sprite brazo2;
    public Image fondo;
    public Image brazoGato;

    /// <summary>
    /// Objects shown only while slide 1's interruptor is on: six stars plus Aiua and AI.
    /// interruptor and the slide 1 reset switch these eight together.
    /// </summary>
    public GameObject estrellaAmarilla1;
    public GameObject estrellaRoja1;
    public GameObject EstrellaAzul1;
    public GameObject estrellaAmarilla2;
    public GameObject estrellaRoja2;
    public GameObject EstrellaAzul2;
    public GameObject brazo;
    public GameObject Aiua;
    public GameObject AI;

    /// <summary>
    /// Animator used by Ojos on slide 5: its "aldeano" bool goes true on a press and back to false
    /// after 1.05 s.
    /// </summary>
    public Animator sorpresaAldeano;

    //animaciones

    public Animator animBrazo;
    /// <summary>
    /// Animators for the hotspot effects. Each button method sets one or more bool parameters on
    /// them ("estrella", "girar", "perro", "gato" and so on) to match its flag, and
    /// elegirDiapositiva sets them false when a slide is left; the names passed must match
    /// parameters in the assigned controllers.
    /// </summary>
    public Animator animManecilla1;
    public Animator animManecilla2;
    public Animator animestrAmarilla1;
    public Animator animestrAmarilla2;
    public Animator animEstrAzul1;
    public Animator animEstrAzul2;
    public Animator animEstrRoja1;
    public Animator animEstrRoja2;
    public Animator animgato;
    public Animator animPerro;
    public Animator animPantalla;
    public Animator animNave;
    public Animator animCoche1;
    public Animator animGatoDiap2;
    public Animator animPerroDiap2;
    public Animator animIuuu;
    public Animator animCartelLetras;
    public Animator animCartelFondo;
    public Animator animGato3;
    public Animator animPerro3;
    public Animator animAndres;
    public Animator animPaco;
    public Animator animGato4;
    public Animator animPerro4;
    public Animator animSol;
    public Animator animPerro5;
    public Animator animGato5;
    public Animator animOjos;
    public Animator animBrazos;
    public Animator animaldeano1;
    public Animator animaldeano2;
    public Animator animPerro6;
    public Animator animGato6;
    public Animator animBombilla;
    public Animator animAldeano6;
    public Animator animGato7;
    public Animator animPerro7;
    public Animator animAldeano7;
    public Animator animPerro8;
    public Animator animGato8;
    public Animator animAldeano8;
    public Animator animBombilla9;
    public Animator animFlor;
    public Animator animTrenza;
    public Animator animcepillo;
    public Animator animPancarta;
    public Animator animAbrazo;
    public Animator animGato10;
    public Animator animCartel10;
    public Animator animPancarta11;
    public Animator animNave11;
    public Animator animGato11;
    public Animator animPerro11;

    //tiempo aleatorio

    public Animator animparpadeoNave2;
    /// <summary>
    /// Blink animators. Update plays a named state on the ones for the current page once per
    /// seven-second cycle and sets a trigger on them on other frames; the parpadeo coroutines
    /// further down play the same states.
    /// </summary>
    public Animator animparpadeoNave3;
    public Animator animparpadeoNave10;
    public Animator animparpadeoNave11;
    public Animator animParpadeoPerro2Diap2;
    public Animator animParpadeoGatoDiap2;
    public Animator animParpadeoPerro1Diap2;
    public Animator parpadeoPerro3;
    public Animator parpadeoGato3;
    public Animator parpadeoAndres;
    public Animator parpadeoPerro4;
    public Animator parpadeoGato4;
    public Animator parpadeoPaco1;
    public Animator parpadeoPaco2;
    public Animator parpadeoGato5;
    public Animator parpadeoPerro5;
    public Animator animAldeano15;
    public Animator animAldeano25;
    public Animator animAldeano35;
    public Animator animAldeano45;
    public Animator animAldeano55;
    public Animator animAldeano65;
    public Animator parpadeoGato6;
    public Animator parpadeoPerro6;
    public Animator animAldeano16;
    public Animator animAldeano26;
    public Animator animAldeano36;
    public Animator animAldeano46;
    public Animator animAldeano56;
    public Animator parpadeoGato7;
    public Animator parpadeoPerro7;
    public Animator animAldeano17;
    public Animator animAldeano27;
    public Animator animAldeano37;
    public Animator animAldeano47;
    public Animator parpadeoGato8;
    public Animator parpadeoPerro8;
    public Animator parpadeoGato9;
    public Animator animAldeano19;
    public Animator animAldeano29;
    public Animator animAldeano39;
    public Animator parpadeoGato10;
    public Animator animAldeano110;
    public Animator animAldeano210;
    public Animator animAldeano310;
    public Animator parpadeoGato11;
    public Animator parpadeoPerro11;



    //sonidos
    public AudioSource sonidoInterruptor;
    /// <summary>
    /// Sounds: sonidoInterruptor on every switch press in either direction, sirena with slide 2's
    /// nave, ladrido when slide 4's perro goes on, sonidoBombilla and sonidoBombilla2 when the
    /// bulbs on slides 6 and 9 go on, boing for slide 8's Gato, risa with trenza, and motor with
    /// slide 11's nave. Only sirena and motor are stopped when their slide is left.
    /// </summary>
    public AudioSource sirena;
    public AudioSource ladrido;
    public AudioSource sonidoBombilla;
    public AudioSource boing;
    public AudioSource sonidoBombilla2;
    public AudioSource risa;
    public AudioSource motor;

    // diapositivas

    public int diapositiva;

    /// <summary>
    /// Seconds since the blink clock last restarted. Update adds Time.deltaTime each frame and sets
    /// it back to 0 once its whole-second part reaches 7.
    /// </summary>
    private float timecontroller;

    /// <summary>
    /// Target second for each blink slot in the current cycle. All start at 0, so a slot still at 0
    /// fires when the clock passes second 0 on a page that uses it; after firing, a slot draws a
    /// new target from 3 to 6. The slots are shared by every page: slot 1 is Gato on most slides
    /// but Paco on slide 4.
    /// </summary>
    private int time1;
    private int time2;
    private int time3;
    private int time4;
    private int time5;
    private int time6;
    private int time7;
    private int time8;

    /// <summary>
    /// Per-slot latch: set when a slot fires so it plays only once during that whole second, which
    /// spans many frames; cleared when the clock second passes the slot's target.
    /// </summary>
    private bool timer1;
    private bool timer2;
    private bool timer3;
    private bool timer4;
    private bool timer5;
    private bool timer6;
    private bool timer7;
    private bool timer8;

    /// <summary>
    /// Page-turn lock. PagianaDelante and PagianaDetras set it, unblock clears it 0.9 s later, and
    /// while it is true further page requests return without doing anything.
    /// </summary>
    public bool block;
    /// <summary>
    /// Only the index is set here; no panel is shown or hidden until elegirDiapositiva runs on the
    /// first page turn, so the first screen is whatever the scene already shows.
    /// </summary>
    void Start()
    {
        diapositiva = 0;
    }
    /// <summary>
    /// Leaves the presentation by loading the scene named "MainMenuScene", which has to be in the
    /// build's scene list for the load to succeed.
    /// </summary>
    public void goBack()
    {
        SceneManager.LoadScene("MainMenuScene");
    }
    //diapositiva1
    public IEnumerator activarDiap1()
    {
        // Switches the slide on after a zero-length wait. elegirDiapositiva starts the activar
        // coroutines for slides 2 to 11 but sets slide 1 active directly.
        yield return new WaitForSeconds(0);
        diapositiva1.SetActive(true);

    }
    public IEnumerator desactivarDiap1()
    {
        // The 0.6 s wait keeps a slide being left active, behind the incoming page at index 18,
        // before switching it off. The 0.9 s page-turn lock is longer, so this deactivation
        // finishes before another turn could bring the same slide back.
        yield return new WaitForSeconds(0.6f);
        diapositiva1.SetActive(false);
    }

    //diapositiva2
    public IEnumerator activarDiap2()
    {
        yield return new WaitForSeconds(0);
        diapositiva2.SetActive(true);


    }
    public IEnumerator desactivarDiap2()
    {
        yield return new WaitForSeconds(0.6f);
        diapositiva2.SetActive(false);
    }

    //diapositiva 3
    public IEnumerator activarDiap3()
    {
        yield return new WaitForSeconds(0);
        diapositiva3.SetActive(true);
    }
    public IEnumerator desactivarDiap3()
    {
        yield return new WaitForSeconds(0.6f);
        diapositiva3.SetActive(false);
    }

    //diapositiva 4

    public IEnumerator activarDiap4()
    {
        yield return new WaitForSeconds(0);
        diapositiva4.SetActive(true);
        
    }
    public IEnumerator desactivarDiap4()
    {
        yield return new WaitForSeconds(0.6f);
        diapositiva4.SetActive(false);
     
    }
    //diapositiva 5

    public IEnumerator activarDiap5()
    {
        yield return new WaitForSeconds(0);
        diapositiva5.SetActive(true);
    }

    public IEnumerator desactivarDiap5()
    {
        yield return new WaitForSeconds(0.6f);
        diapositiva5.SetActive(false);
    }

    //diapositiva 6

    public IEnumerator activarDiap6()
    {
        yield return new WaitForSeconds(0);
        diapositiva6.SetActive(true);
    }
    public IEnumerator desactivarDiap6()
    {
        // Slide 6 also fires its perro's "cambiarPagina" trigger before the wait;
        // elegirDiapositiva sets the same trigger just before starting this coroutine.
        animPerro6.SetTrigger("cambiarPagina");
        yield return new WaitForSeconds(0.6f);
        diapositiva6.SetActive(false);
    }

    //diapositiva 7

    public IEnumerator activarDiap7()
    {
        yield return new WaitForSeconds(0);
        diapositiva7.SetActive(true);
    }
    public IEnumerator desactivarDiap7()
    {
        yield return new WaitForSeconds(0.6f);
        diapositiva7.SetActive(false);
    }

    //diapositiva 8

    public IEnumerator activarDiap8()
    {
        yield return new WaitForSeconds(0);
        diapositiva8.SetActive(true);
    }
    public IEnumerator desactivarDiap8()
    {
        yield return new WaitForSeconds(0.6f);
        diapositiva8.SetActive(false);
    }
    //diapositiva 9

    public IEnumerator activarDiap9()
    {
        yield return new WaitForSeconds(0);
        diapositiva9.SetActive(true);
    }
    public IEnumerator desactivarDiap9()
    {
        yield return new WaitForSeconds(0.6f);
        diapositiva9.SetActive(false);
    }

    //diapositiva 10

    public IEnumerator activarDiap10()
    {
        yield return new WaitForSeconds(0);
        diapositiva10.SetActive(true);
    }
    public IEnumerator desactivarDiap10()
    {
        yield return new WaitForSeconds(0.6f);
        diapositiva10.SetActive(false);
    }


    public IEnumerator activarDiap11()
    {
        yield return new WaitForSeconds(0);
        diapositiva11.SetActive(true);
    }

    public IEnumerator desactivarDiap11()
    {
        yield return new WaitForSeconds(0.6f);
        diapositiva11.SetActive(false);
    }

    /// <summary>
    /// Runs the blink schedule for the current page only. The clock counts whole seconds 0 to 6 and
    /// restarts at 7; slot N fires once per cycle when the second equals timeN and then draws a new
    /// timeN for the next cycle. Pages 0 and 12 have no branch, so on them the clock runs without
    /// firing anything.
    /// </summary>
    private void Update()
    {
        // Frame time is added before truncation, so a frame that crosses a second boundary is
        // counted in the new second.
        timecontroller += Time.deltaTime;
        // Truncates to whole seconds: 4.83 s gives 4. Because the clock is reset at 7, the value
        // never reaches 60 and the modulo leaves it unchanged.
        int timecontroller2 = (int)timecontroller % 60;

        // Worked cycle for slot 1: with time1 = 4, Gato blinks on the first frame of second 4,
        // timer1 latches and time1 becomes, say, 6. At second 5 the check 5 > 6 fails, at second 6
        // the slot is still latched, and on the frame that reaches 7 the latch clears (7 > 6) just
        // before the clock restarts, so the next blink comes at second 6 of the next cycle. Had
        // the new value been 3, 4 > 3 would clear the latch on the same frame.
        if (diapositiva == 1) // DIAPOSITIVA 1
        {
            //gato
            if (timecontroller2 == time1 && timer1 == false)
            {
                // Latch first, since the equality holds on every frame of that second and would
                // otherwise fire repeatedly.
                timer1 = true;
                // The 0 passed here is the layer index, not a start time.
                animgato.PlayInFixedTime("parpadeoGato", 0);
                // Integer Random.Range excludes its upper bound, so the next target is 3, 4, 5 or
                // 6, always inside the 0 to 6 cycle.
                time1 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                // On every frame that does not start a blink, the "parpadeoGato" trigger is set on
                // the same animator instead; what it does depends on that animator's state
                // machine.
                animgato.SetTrigger("parpadeoGato");
            }
            //perro
            if (timecontroller2 == time2 && timer2 == false)
            {
                timer2 = true;
                animPerro.Play("parpadeoPerro");
                time2 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                animPerro.SetTrigger("parpadeoPerro");
            }
            //control tiempo 1
            if (timecontroller2 > time1)
            {
                // Re-arm once the clock has moved past this slot's current target, as traced for
                // slot 1 above.
                timer1 = false;
            }
            //control tiempo 2
            if (timecontroller2 > time2)
            {
                timer2 = false;
            }
        }
        else if (diapositiva == 2) // DIAPOSITIVA 2
        {
            //Gato
            if (timecontroller2 == time1 && timer1 == false)
            {
                // Slide 2 uses four slots: Gato, two perro heads and the nave, each with its own
                // state name; the triggers are "parpadeoGato", "parpadeoPerro" and "parpadeo".
                timer1 = true;
                animParpadeoGatoDiap2.PlayInFixedTime("parpadeoGatoDiap2", 0);
                time1 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                animParpadeoGatoDiap2.SetTrigger("parpadeoGato");
            }
            //Perro 1
            if (timecontroller2 == time2 && timer2 == false)
            {
                timer2 = true;
                animParpadeoPerro1Diap2.Play("parpadeoPerroCabeza1");
                time2 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                animParpadeoPerro1Diap2.SetTrigger("parpadeoPerro");
            }
            //Perro 2
            if (timecontroller2 == time3 && timer3 == false)
            {
                timer3 = true;
                animParpadeoPerro2Diap2.Play("parpadeoPerroCabeza2");
                time3 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                animParpadeoPerro2Diap2.SetTrigger("parpadeoPerro");
            }
            //Nave
            if (timecontroller2 == time4 && timer4 == false)
            {
                timer4 = true;
                animparpadeoNave2.Play("parpadeoNave2");
                time4 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                animparpadeoNave2.SetTrigger("parpadeo");
            }
            //controles
            if (timecontroller2 > time1)
            {
                timer1 = false;
            }
            if (timecontroller2 > time2)
            {
                timer2 = false;
            }
            if (timecontroller2 > time3)
            {
                timer3 = false;
            }
            if (timecontroller2 > time4)
            {
                timer4 = false;
            }
        }
        else if (diapositiva == 3) // DIAPOSITIVA 3
        {
            //Gato
            if (timecontroller2 == time1 && timer1 == false)
            {
                // Slide 3 uses four slots (Gato, perro, Andres and nave), all with the "parpadeo"
                // trigger between blinks.
                timer1 = true;
                parpadeoGato3.Play("parpadeoGato3");
                time1 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                parpadeoGato3.SetTrigger("parpadeo");
            }
            //Perro 
            if (timecontroller2 == time2 && timer2 == false)
            {
                timer2 = true;
                parpadeoPerro3.Play("parpadeoPerro3");
                time2 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                parpadeoPerro3.SetTrigger("parpadeo");
            }
            //andres
            if (timecontroller2 == time3 && timer3 == false)
            {
                timer3 = true;
                parpadeoAndres.Play("parpadeoAndres");
                time3 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                parpadeoAndres.SetTrigger("parpadeo");
            }
            //Nave
            if (timecontroller2 == time4 && timer4 == false)
            {
                timer4 = true;
                animparpadeoNave3.Play("parpadeoNave3");
                time4 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                animparpadeoNave3.SetTrigger("parpadeo");
            }
            //controles
            if (timecontroller2 > time1)
            {
                timer1 = false;
            }
            if (timecontroller2 > time2)
            {
                timer2 = false;
            }
            if (timecontroller2 > time3)
            {
                timer3 = false;
            }
            if (timecontroller2 > time4)
            {
                timer4 = false;
            }
        }
        else if (diapositiva == 4) // DIAPOSITIVA 4
        {
            //Paco
            if (timecontroller2 == time1 && timer1 == false)
            {
                // Slide 4: the Paco slot has no else branch, so no trigger is set between its
                // blinks, and its animator is enabled only while this page is shown. On this page
                // slot 2 is perro and slot 3 is Gato.
                timer1 = true;
                parpadeoPaco1.PlayInFixedTime("parpadeoPaco",0);
                time1 = UnityEngine.Random.Range(3, 7);

            }
          
            //Perro 

            if (timecontroller2 == time2 && timer2 == false)
            {
                timer2 = true;
                parpadeoPerro4.Play("parpadeoPerro4");
                time2 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                parpadeoPerro4.SetTrigger("parpadeo");
            }

            //Gato

            if (timecontroller2 == time3 && timer3 == false)
            {
                timer3 = true;
                parpadeoGato4.Play("parpadeogato4");
                time3 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                parpadeoGato4.SetTrigger("parpadeo");
            }


            //controles
            if (timecontroller2 > time1)
            {
                timer1 = false;
            }
            if (timecontroller2 > time2)
            {
                timer2 = false;
            }
            if (timecontroller2 > time3)
            {
                timer3 = false;
            }

        }
        else if (diapositiva == 5) // DIAPOSITIVA 5
        {
            //Gato
            if (timecontroller2 == time1 && timer1 == false)
            {
                // Slide 5 is the only page that uses all eight slots: Gato, perro and six aldeano
                // animators in slots 3 to 8.
                timer1 = true;
                parpadeoGato5.Play("parpadeoGato5");
                time1 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                parpadeoGato5.SetTrigger("parpadeo");
            }
            //Perro 
            if (timecontroller2 == time2 && timer2 == false)
            {
                timer2 = true;
                parpadeoPerro5.Play("parpadeoPerro5");
                time2 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                parpadeoPerro5.SetTrigger("parpadeo");
            }

            //aldeano 1
            if (timecontroller2 == time3 && timer3 == false)
            {
                timer3 = true;
                animAldeano15.Play("parpadeoAldeano1");
                time3 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                animAldeano15.SetTrigger("parpadeo");
            }

            //aldeano 2
            if (timecontroller2 == time4 && timer4 == false)
            {
                timer4 = true;
                animAldeano25.Play("parpadeoAldeano2");
                time4 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                animAldeano25.SetTrigger("parpadeo");
            }

            //aldeano 3
            if (timecontroller2 == time5 && timer5 == false)
            {
                timer5 = true;
                animAldeano35.Play("parpadeoAldeano3");
                time5 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                animAldeano35.SetTrigger("parpadeo");
            }

            //aldeano 4
            if (timecontroller2 == time6 && timer6 == false)
            {
                timer6 = true;
                animAldeano45.Play("parpadeoAldeano4");
                time6 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                animAldeano45.SetTrigger("parpadeo");
            }

            //aldeano 5
            if (timecontroller2 == time7 && timer7 == false)
            {
                timer7 = true;
                animAldeano55.Play("parpadeoAldeano5");
                time7 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                animAldeano55.SetTrigger("parpadeo");
            }

            //aldeano 6
            if (timecontroller2 == time8 && timer8 == false)
            {
                timer8 = true;
                animAldeano65.Play("parpadeoAldeano6");
                time8 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                animAldeano65.SetTrigger("parpadeo");
            }

            //controles
            if (timecontroller2 > time1)
            {
                timer1 = false;
            }
            if (timecontroller2 > time2)
            {
                timer2 = false;
            }
            if (timecontroller2 > time3)
            {
                timer3 = false;
            }
            if (timecontroller2 > time4)
            {
                timer4 = false;
            }
            if (timecontroller2 > time5)
            {
                timer5 = false;
            }
            if (timecontroller2 > time6)
            {
                timer6 = false;
            }
            if (timecontroller2 > time7)
            {
                timer7 = false;
            }
            if (timecontroller2 > time8)
            {
                timer8 = false;
            }
        }
        else if (diapositiva == 6) // DIAPOSITIVA 6
        {
            //Gato
            if (timecontroller2 == time1 && timer1 == false)
            {
                // Slide 6 uses seven slots: Gato, perro and five aldeano animators whose states
                // are named "aldeano1" to "aldeano5".
                timer1 = true;
                parpadeoGato6.Play("parpadeoGato6");
                time1 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                parpadeoGato6.SetTrigger("parpadeo");
            }
            //Perro 
            if (timecontroller2 == time2 && timer2 == false)
            {
                timer2 = true;
                parpadeoPerro6.Play("parpadeoPerro6");
                time2 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                parpadeoPerro6.SetTrigger("parpadeo");
            }

            //aldeano 1
            if (timecontroller2 == time3 && timer3 == false)
            {
                timer3 = true;
                animAldeano16.Play("aldeano1");
                time3 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                animAldeano16.SetTrigger("parpadeo");
            }

            //aldeano 2
            if (timecontroller2 == time4 && timer4 == false)
            {
                timer4 = true;
                animAldeano26.Play("aldeano2");
                time4 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                animAldeano26.SetTrigger("parpadeo");
            }

            //aldeano 3
            if (timecontroller2 == time5 && timer5 == false)
            {
                timer5 = true;
                animAldeano36.Play("aldeano3");
                time5 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                animAldeano36.SetTrigger("parpadeo");
            }

            //aldeano 4
            if (timecontroller2 == time6 && timer6 == false)
            {
                timer6 = true;
                animAldeano46.Play("aldeano4");
                time6 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                animAldeano46.SetTrigger("parpadeo");
            }

            //aldeano 5

            if (timecontroller2 == time7 && timer7 == false)
            {
                timer7 = true;
                animAldeano56.Play("aldeano5");
                time7 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                animAldeano56.SetTrigger("parpadeo");
            }

            // controles
            if (timecontroller2 > time1)
            {
                timer1 = false;
            }
            if (timecontroller2 > time2)
            {
                timer2 = false;
            }
            if (timecontroller2 > time3)
            {
                timer3 = false;
            }
            if (timecontroller2 > time4)
            {
                timer4 = false;
            }
            if (timecontroller2 > time5)
            {
                timer5 = false;
            }
            if (timecontroller2 > time6)
            {
                timer6 = false;
            }
            if (timecontroller2 > time7)
            {
                timer7 = false;
            }
        }
        else if(diapositiva == 7) // DIAPOSITIVA 7
        {
            
            //Gato
            if (timecontroller2 == time1 && timer1 == false)
            {
                // Slide 7 uses six slots: Gato, perro and four aldeano animators.
                timer1 = true;
                parpadeoGato7.Play("parpadeogato7");
                time1 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                parpadeoGato7.SetTrigger("parpadeo");
            }

            //Perro 
            if (timecontroller2 == time2 && timer2 == false)
            {
                timer2 = true;
                parpadeoPerro7.Play("parpadeoperro7");
                time2 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                parpadeoPerro7.SetTrigger("parpadeo");
            }

            //aldeano 1
            if (timecontroller2 == time3 && timer3 == false)
            {
                timer3 = true;
                animAldeano17.Play("parpadeo1");
                time3 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                animAldeano17.SetTrigger("parpadeo");
            }

            //aldeano 2
            if (timecontroller2 == time4 && timer4 == false)
            {
                timer4 = true;
                animAldeano27.Play("parpadeo2");
                time4 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                animAldeano27.SetTrigger("parpadeo");
            }

            //aldeano 3
            if (timecontroller2 == time5 && timer5 == false)
            {
                timer5 = true;
                animAldeano37.Play("parpadeo3");
                time5 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                animAldeano37.SetTrigger("parpadeo");
            }

            //aldeano 4

            if (timecontroller2 == time6 && timer6 == false)
            {
                timer6 = true;
                animAldeano47.Play("parpadeo4");
                time6 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                animAldeano47.SetTrigger("parpadeo");
            }

            // controlre

            if (timecontroller2 > time1)
            {
                timer1 = false;
            }
            if (timecontroller2 > time2)
            {
                timer2 = false;
            }
            if (timecontroller2 > time3)
            {
                timer3 = false;
            }
            if (timecontroller2 > time4)
            {
                timer4 = false;
            }
            if (timecontroller2 > time5)
            {
                timer5 = false;
            }
            if (timecontroller2 > time6)
            {
                timer6 = false;
            }
        }
        else if(diapositiva == 8 ) //DIAPOSITIVA 8
        {
            //gato
            if (timecontroller2 == time1 && timer1 == false)
            {
                // Slide 8 blinks only Gato and perro; the other slots keep their last targets and
                // latches until another page uses them.
                timer1 = true;
                parpadeoGato8.Play("parpadeoGato8");
                time1 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                parpadeoGato8.SetTrigger("parpadeo");
            }
            //Perro 
            if (timecontroller2 == time2 && timer2 == false)
            {
                timer2 = true;
                parpadeoPerro8.Play("parpadeoperro8");
                time2 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                parpadeoPerro8.SetTrigger("parpadeo");
            }

            //controles

            if (timecontroller2 > time1)
            {
                timer1 = false;
            }
            if (timecontroller2 > time2)
            {
                timer2 = false;
            }
            
        }
        else if (diapositiva == 9) // diapositiva 9
        {
            //Gato
            if (timecontroller2 == time1 && timer1 == false)
            {
                // Slide 9 has no perro slot: slot 1 is Gato and slots 2 to 4 are aldeano
                // animators.
                timer1 = true;
                parpadeoGato9.Play("parpadeoGato9");
                time1 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                parpadeoGato9.SetTrigger("parpadeo");
            }

            //aldeano 1
            if (timecontroller2 == time2 && timer2 == false)
            {
                timer2 = true;
                animAldeano19.Play("parpadoAldeano1");
                time2 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                animAldeano19.SetTrigger("parpadeo");
            }

            //aldeano 2
            if (timecontroller2 == time3 && timer3 == false)
            {
                timer3 = true;
                animAldeano29.Play("parpadoAldeano2");
                time3 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                animAldeano29.SetTrigger("parpadeo");
            }

            //aldeano 3
            if (timecontroller2 == time4 && timer4 == false)
            {
                timer4 = true;
                animAldeano39.Play("parpadoAldeano3");
                time4 = UnityEngine.Random.Range(3, 7);
            }
            else
            {
                animAldeano39.SetTrigger("parpadeo");
            }

            // controles
            if (timecontroller2 > time1)
            {
                timer1 = false;
            }
            if (timecontroller2 > time2)
            {
                timer2 = false;
            }
            if (timecontroller2 > time3)
            {
                timer3 = false;
            }
            if (timecontroller2 > time4)
            {
                timer4 = false;
            }
        }
        else if (diapositiva == 10) // diapositiva 10
        {
            //Gato
            if (timecontroller2 == time1 && timer1 == false)
            {
                // Slide 10 uses five slots: Gato, nave and three aldeano animators.
                timer1 = true;
                parpadeoGato10.Play("parpadeogato10");
                time1 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                parpadeoGato10.SetTrigger("parpadeo");
            }

            //Nave
            if (timecontroller2 == time2 && timer2 == false)
            {
                timer2 = true;
                animparpadeoNave10.Play("parpadeoNave10");
                time2 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                animparpadeoNave10.SetTrigger("parpadeo");
            }

            //aldeano 1
            if (timecontroller2 == time3 && timer3 == false)
            {
                timer3 = true;
                animAldeano110.Play("aldeano1parpadeo");
                time3 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                animAldeano110.SetTrigger("parpadeo");
            }

            //aldeano 2
            if (timecontroller2 == time4 && timer4 == false)
            {
                timer4 = true;
                animAldeano210.Play("aldeano2parpadeo");
                time4 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                animAldeano210.SetTrigger("parpadeo");
            }

            //aldeano 3
            if (timecontroller2 == time5 && timer5 == false)
            {
                timer5 = true;
                animAldeano310.Play("aldeano3parpadeo");
                time5 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                animAldeano310.SetTrigger("parpadeo");
            }

            //controles

            if (timecontroller2 > time1)
            {
                timer1 = false;
            }
            if (timecontroller2 > time2)
            {
                timer2 = false;
            }
            if (timecontroller2 > time3)
            {
                timer3 = false;
            }
            if (timecontroller2 > time4)
            {
                timer4 = false;
            }
            if (timecontroller2 > time5)
            {
                timer5 = false;
            }

        }
        else if (diapositiva == 11)
        {
            //Gato
            if (timecontroller2 == time1 && timer1 == false)
            {
                // Slide 11 uses three slots: Gato, perro and nave.
                timer1 = true;
                parpadeoGato11.Play("parpadeogato11");
                time1 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                parpadeoGato11.SetTrigger("parpadeo");
            }

            //perro
            if (timecontroller2 == time2 && timer2 == false)
            {
                timer2 = true;
                parpadeoPerro11.Play("parpadeoperro11");
                time2 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                parpadeoPerro11.SetTrigger("parpadeo");
            }

            //nave
            if (timecontroller2 == time3 && timer3 == false)
            {
                timer3 = true;
                animparpadeoNave11.Play("parpadeoNave11");
                time3 = UnityEngine.Random.Range(3, 7);

            }
            else
            {
                animparpadeoNave11.SetTrigger("parpadeo");
            }

            //controles
            if (timecontroller2 > time1)
            {
                timer1 = false;
            }
            if (timecontroller2 > time2)
            {
                timer2 = false;
            }
            if (timecontroller2 > time3)
            {
                timer3 = false;
            }
        }

        // Restarts the cycle for every page after the branches above have used this frame's
        // second, so a slot with target 6 still gets the frame at second 7 to clear its latch.
        if (timecontroller2 >= 7)
        {
            // Both the truncated and the raw clock go back to 0; the fraction carried past 7.0 is
            // dropped, so each cycle lasts slightly over 7 s.
            timecontroller2 = 0;
            timecontroller = 0;
        }

    }
    //diapositivas
    public void elegirDiapositiva()
    {
      
        // Shows page diapositiva and hides the rest. Every call runs either the activate or the
        // deactivate branch for each page, so leaving a slide runs its reset code even when it was
        // already hidden. Clamping first keeps the index in range: 13 from stepping past the
        // credits becomes 12, and -1 from stepping back on the cover becomes 0.
        diapositiva = Mathf.Clamp(diapositiva, 0, 12);

        // Progress is twice the page index: 0 on the cover, 22 on slide 11, 24 on the credits.
        slider.value = diapositiva * 2;

        if (diapositiva == 0)
        {
            portada.SetActive(true);
            // Index 18 moves the page late in its parent's child order, and Unity UI draws later
            // siblings on top, so the current page covers the others.
            portada.transform.SetSiblingIndex(18);

            // The cover is the first page, so back is disabled there.
            prevBtn.interactable = false;
            nextBtn.interactable = true;
        }
        else
        {
            prevBtn.interactable = true;
            // The cover is hidden at once, without the delayed switch-off used for slides.
            portada.SetActive(false);
        }
        if (diapositiva == 1) // ACTIVAR DIAPOSITIVA 1
        {
            // Slide 1 is activated directly rather than through activarDiap1.
            diapositiva1.SetActive(true);
            diapositiva1.transform.SetSiblingIndex(18);

            // Puts the arm back to brazo1 on entry; interruptor swaps it to brazo2 while the
            // lights are off.
            brazoGato.sprite = brazo1;

        }
        else //DESACTIVAR DIAPOSITIVA 1
        {
            // Slide 1 is not the current page: send it behind, switch it off after 0.6 s and
            // return each of its four hotspots to off without playing any sound.
            diapositiva1.transform.SetSiblingIndex(5);
            StartCoroutine(desactivarDiap1());

            StopCoroutine(parpadeoPerro());
            StopCoroutine(parpadeoGato());

            //codigo de reinicio del boton
            Diap1Boton1.sprite = interruptorOff;

            // Same state changes as interruptor's off branch minus the click, so the slide reopens
            // with the lights on.
            fondo.sprite = lucesEncendidas;

            estrellaAmarilla1.SetActive(false);
            EstrellaAzul1.SetActive(false);
            estrellaRoja1.SetActive(false);
            estrellaAmarilla2.SetActive(false);
            estrellaRoja2.SetActive(false);
            EstrellaAzul2.SetActive(false);
            Aiua.SetActive(false);
            AI.SetActive(false);

            brazoGato.sprite = brazo1;

            Interruptor = false;

            Diap1Boton2.sprite = GatoOff;
            // Resets the gato hotspot's arm animation.
            animBrazo.SetBool("moverBrazo", false);

            Gato = false;

            Diap1Boton3.sprite = planetaOff;

            // Resets planeta: the six star animators and the screen animator.
            animEstrRoja1.SetBool("estrella", false);
            animEstrRoja2.SetBool("estrella", false);
            animEstrAzul1.SetBool("estrella", false);
            animEstrAzul2.SetBool("estrella", false);
            animestrAmarilla1.SetBool("estrella", false);
            animestrAmarilla2.SetBool("estrella", false);
            animPantalla.SetBool("planeta",false);
            Planeta = false;

            Diap1Boton4.sprite = RelojOff;
            // Resets reloj: both clock hands stop turning.
            animManecilla1.SetBool("girar", false);
            animManecilla2.SetBool("girar", false);
            Reloj = false;
        }
        if (diapositiva == 2) // ACTIVAR DIAPOSITIVA 2
        {
            // Slide 2 is brought to the front at once and activated by its coroutine after a
            // zero-length wait.
            StartCoroutine(activarDiap2());
            diapositiva2.transform.SetSiblingIndex(18);
        }
        else //DESACTIVAR DIAPOSITIVA 2
        {
            // Slide 2 is not current: its nave, coches, perro and Gato hotspots are set back to
            // off.
            diapositiva2.transform.SetSiblingIndex(5);
            StartCoroutine(desactivarDiap2());
            StopCoroutine(parpadeoGatoDiap2());
            StopCoroutine(parpadeo2PerroDiap2());
            StopCoroutine(parpadeo1PerroDiap2());


            animIuuu.SetBool("desaparecer", false);
            animNave.SetBool("tocarBoton", false);
            Diap2Boton1.sprite = naveOff;
            // sirena is stopped here exactly as in nave's off branch.
            sirena.Stop();
            naveDiap2 = false;

            
            Diap2Boton2.sprite = CochesOff;
            animCoche1.SetBool("coche", false);
            Coches = false;

            Diap2Boton3.sprite = perroOff;
            animPerroDiap2.SetBool("tocarBoton", false);
            perro2 = false;

            Diap2Boton4.sprite = GatoOff;
            animGatoDiap2.SetBool("tocarBoton", false);
            gato2 = false;

        }
        if (diapositiva == 3) // ACTIVAR DIAPOSITIVA 3
        {
            diapositiva3.transform.SetSiblingIndex(18);
            StartCoroutine(activarDiap3());
           
        }
        else //DESACTIVAR DIAPOSITIVA 3
        {
            diapositiva3.transform.SetSiblingIndex(5);
            StartCoroutine(desactivarDiap3());


            StopCoroutine(parpadeoGatoDiapositiva3());
            StopCoroutine(parpadeo2PerroDiapositiva3());
            StopCoroutine(ParpadeoAndres());
            // Slide 3 reset; the cartel background and letters animators also get playbackTime -1
            // before their bool is cleared.
            Diap3Boton1.sprite = cartelOff;
            animCartelFondo.playbackTime = -1;
            animCartelFondo.SetBool("cartel", false);
            animCartelLetras.playbackTime = -1;
            animCartelLetras.SetBool("cartel", false);
            activarCartel = false;

            Diap3Boton2.sprite = GatoOff;
            animGato3.SetBool("gato", false);
            colaGato = false;

            

            Diap3Boton3.sprite = perroOff;
            animPerro3.SetBool("perro", false);
            perroSalto = false;

            Diap3Boton4.sprite = aldeanoOff;
            animAndres.SetBool("andres", false);
            andres = false;

        }
        if (diapositiva == 4) // ACTIVAR DIAPOSITIVA 4
        {
            // Entering slide 4 enables the Paco blink animator and draws fresh targets for slots 1
            // to 3. With targets 5, 3 and 6, perro blinks first at second 3, then Paco at 5 and
            // Gato at 6.
            parpadeoPaco1.enabled = true;

            time1 = UnityEngine.Random.Range(3, 7);
            time2 = UnityEngine.Random.Range(3, 7);
            time3 = UnityEngine.Random.Range(3, 7);

            StartCoroutine(activarDiap4());
            diapositiva4.transform.SetSiblingIndex(18);
        }
        else  //DESACTIVAR DIAPOSITIVA 4
        {
            diapositiva4.transform.SetSiblingIndex(5);

            // Slide 4 is not current: Paco's rotation, Gato, perro and sol are turned off.
            animPaco.SetBool("girar", false);
            Paco = false;

            Diap4Boton2.sprite = aldeanoOff;
            animGato4.SetBool("gato", false);

            Gato4 = false;
            Diap4Boton4.sprite = GatoOff;
            
            animPerro4.SetBool("perro", false);

            Perro4 = false;
            Diap4Boton3.sprite = perroOff;

            Diap4Boton1.sprite = solOff;
            animSol.SetBool("anochecer", false);
            // The sol animator additionally gets the "cambiarpagina" trigger after its bool is
            // cleared.
            animSol.SetTrigger("cambiarpagina");
            anochecer = false;

            StartCoroutine(desactivarDiap4());

                                       
            StopCoroutine(parpadeoGatoDiapositiva4());
            StopCoroutine(parpadeo2PerroDiapositiva4());
            StopCoroutine(ParpadeoPaco1());
            // The Paco blink animator is disabled while the page is away, so it stops updating
            // until slide 4 enables it again.
            parpadeoPaco1.enabled = false;

        }
        if (diapositiva == 5) // ACTIVAR DIAPOSITIVN 5
        {
            StartCoroutine(activarDiap5());
            diapositiva5.transform.SetSiblingIndex(18);
        }
        else //DESACTIVAR DIAPOSITIVA 5
        {
            
            diapositiva5.transform.SetSiblingIndex(5);
            // Slide 5 is not current: only perro and the arms are reset here; the gato5 and Ojos
            // buttons clear themselves through botonGato and caraAldeanos.
            Diap5Boton3.sprite = perroOff;
            // The perro's "cambiarPagina" trigger is set before its bool is cleared.
            animPerro5.SetTrigger("cambiarPagina");
            animPerro5.SetBool("perro", false);
            Perro5 = false;

            Diap5Boton4.sprite = manoOff;
            animBrazos.SetBool("brazo", false);
            brazos = false;
            animaldeano1.SetBool("aldeano", false);
            animaldeano2.SetBool("aldeano", false);
            
            StartCoroutine(desactivarDiap5());
            StopCoroutine(ParpadeoPaco1());
            StopCoroutine(parpadeoGatoDiapositiva5());
            StopCoroutine(parpadeo2PerroDiapositiva5());
        }
        if (diapositiva == 6) // ACTIVAR DIAPOSITIVA 6
        {
           
            StartCoroutine(activarDiap6());
            diapositiva6.transform.SetSiblingIndex(18);

        }
        else  //DESACTIVAR DIAPOSITIVA 6
        {
            // Slide 6 is not current: perro, Gato, bombilla and the aldeano group are reset before
            // the delayed switch-off.
            diapositiva6.transform.SetSiblingIndex(5);
            Diap6Boton3.sprite = perroOff;
            animPerro6.SetTrigger("cambiarPagina");
            animPerro6.SetBool("perro", false);
            perro6 = false;

            Diap6Boton2.sprite = GatoOff;
            animGato6.SetBool("gato", false);

            gato6 = false;
            Diap6Boton1.sprite = bombillaOff;

            animBombilla.SetBool("bombilla", false);
            bombilla = false;

            Diap6Boton4.sprite = aldeanoOff; 
            animAldeano6.SetBool("aldeanos", false);
            aldeanos6 = false;

            StartCoroutine(desactivarDiap6());
            StopCoroutine(parpadeoGatoDiapositiva6());
            StopCoroutine(parpadeo2PerroDiapositiva6());
        }
        if (diapositiva == 7) // ACTIVAR DIAPOSITIVA 7
        {
            StartCoroutine(activarDiap7());
            diapositiva7.transform.SetSiblingIndex(18);
        }
        else  //DESACTIVAR DIAPOSITIVA 7
        {
            // Slide 7 is not current: its three hotspots are reset.
            diapositiva7.transform.SetSiblingIndex(5);
            Diap7Boton1.sprite = perroOff;

            animPerro7.SetBool("perro", false);
            Perro7 = false;

            Diap7Boton2.sprite = GatoOff;

            animGato7.SetBool("gato", false);
            Gato7 = false;

            Diap7Boton3.sprite = aldeanoOff;

            animAldeano7.SetBool("aldeanos", false);
            Aldeano7 = false;

            StartCoroutine(desactivarDiap7());
            StopCoroutine(parpadeoGatoDiapositiva7());
            StopCoroutine(parpadeo2PerroDiapositiva7());
        }
        if (diapositiva == 8)  // ACTIVAR DIAPOSITIVA 8
        {
            StartCoroutine(activarDiap8());
            diapositiva8.transform.SetSiblingIndex(18);
        }
        else //DESACTIVAR DIAPOSITIVA 8
        {
            diapositiva8.transform.SetSiblingIndex(5);
            // Slide 8 is not current: perro and aldeano are reset; the Gato button clears itself
            // through ColaGato 1.35 s after a press.
            Diap8Boton2.sprite = perroOff;

            animPerro8.SetBool("perro", false);
            perro8 = false;

            Diap8Boton3.sprite = aldeanoOff;

            animAldeano8.SetBool("aldeanos", false);
            aldeanos8 = false;

            StartCoroutine(desactivarDiap8());
            StopCoroutine(parpadeoGatoDiapositiva8());
            StopCoroutine(parpadeo2PerroDiapositiva8());
        }
        if (diapositiva == 9) // ACTIVAR DIAPOSITIVA 9
        {
            StartCoroutine(activarDiap9());
            diapositiva9.transform.SetSiblingIndex(18);
        }
        else //DESACTIVAR DIAPOSITIVA 9
        {
            diapositiva9.transform.SetSiblingIndex(5);
            // Slide 9 is not current: all four hotspots are reset, including flor even while
            // desactivarBotonFlor is still waiting; that coroutine later writes the same off
            // values.
            Diap9Boton1.sprite = bombillaOff;

            animBombilla9.SetBool("bombilla", false);
            bombilla9 = false;

            Diap9Boton2.sprite = florOff;

            animFlor.SetBool("flor", false);
            flor = false;

            Diap9Boton3.sprite = cepilloOff;

            animcepillo.SetBool("cepillo", false);
            cepillo = false;

            Diap9Boton4.sprite = trenzaOff;
            animTrenza.SetBool("trenza", false);
            trenza = false;

            StartCoroutine(desactivarDiap9());
            StopCoroutine(parpadeoGatoDiapositiva9());
        }
        if (diapositiva == 10) // ACTIVAR DIAPOSITIVA 10
        {
            // nextBtn is enabled on slides 10 and 11 so it works again after coming back from the
            // credits page, where it is disabled.
            nextBtn.interactable = true;
            StartCoroutine(activarDiap10());
            diapositiva10.transform.SetSiblingIndex(18);
        }
        else //DESACTIVAR DIAPOSITIVA 10
        {
            diapositiva10.transform.SetSiblingIndex(5);
            // Slide 10 is not current: all four hotspots are reset; a pending Noabrazo later
            // writes the same off values for abrazo.
            Diap10Boton1.sprite = pancartaOff;

            animPancarta.SetBool("pancarta", false);
            pancarta = false;

            Diap10Boton2.sprite = abrazoOff;

            animAbrazo.SetBool("abrazo", false);
            abrazo = false;

            Diap10Boton3.sprite = GatoOff;

            animGato10.SetBool("gato", false);
            gato10 = false;

            Diap10Boton4.sprite = cartelOff;

            animCartel10.SetBool("cartel", false);
            cartel10 = false;

            StartCoroutine(desactivarDiap10());
            StopCoroutine(parpadeoGatoDiapositiva10());
        }
        if (diapositiva == 11) // ACTIVAR DIAPOSITIVA 11
        {
            diapositiva11.transform.SetSiblingIndex(18);

            nextBtn.interactable = true;
            StartCoroutine(activarDiap11());
        }
        else //DESACTIVAR DIAPOSITIVA 11
        {
            diapositiva11.transform.SetSiblingIndex(5);
            Diap11Boton1.sprite = pancartaOff;

            animPancarta11.SetBool("pancarta", false);
            pancarta11 = false;

            Diap11Boton2.sprite = naveOff;

            // The motor sound is stopped along with slide 11's nave, matching Nave11's off branch.
            motor.Stop();
            nave11 = false;
            animNave11.SetBool("nave", false);

            Diap11Boton4.sprite = GatoOff;
            animGato11.SetBool("gato", false);
            gato11 = false;

            Diap11Boton3.sprite = perroOff;
            animPerro11.SetBool("perro", false);
            perro11 = false;


            StartCoroutine(desactivarDiap11());
            StopCoroutine(parpadeoGatoDiapositiva11());
            StopCoroutine(parpadeo2PerroDiapositiva11());
        }
        if (diapositiva == 12)
        {
            // Last page: next is disabled so the button cannot push the index past 12.
            nextBtn.interactable = false;
            creditos.SetActive(true);
            creditos.transform.SetSiblingIndex(18);
        }
        else
        {

            // The credits page is hidden at once and sent back to index 5.
            creditos.SetActive(false);
            creditos.transform.SetSiblingIndex(5);
        }
    }
    public void PagianaDelante()
    {

        // Next-page handler. The lock is checked and set before anything else, so extra clicks
        // within the next 0.9 s are dropped.
        if (block)
        {
            return;
        }
        block = true;

        // The unlock starts before the page changes; its 0.9 s is longer than the 0.6 s slide
        // switch-off delay.
        StartCoroutine(unblock());
        // No bounds check here; elegirDiapositiva clamps, so a press on the credits page stays at
        // 12.
        diapositiva++;
        elegirDiapositiva();
    }
    public void PagianaDetras()
    {
        // Previous-page handler, mirroring PagianaDelante; on the cover the -1 is clamped back to
        // 0.
        if (block)
        {
            return;
        }
        block = true;

        StartCoroutine(unblock());
        diapositiva--;
        elegirDiapositiva();
    }
    public IEnumerator unblock()
    {
        // Clears the page-turn lock after 0.9 s so the next PagianaDelante or PagianaDetras call
        // is accepted.
        yield return new WaitForSeconds(0.9f);
        block = false;
    }
    //botones diapositiva 1
    public void interruptor()
    {
        // Slide 1 light switch. Each press flips Interruptor and plays the click in both
        // directions. On: the button shows interruptorOn, the background becomes LucesApagadas,
        // the eight star and text objects appear and the arm becomes brazo2; off reverses each of
        // these.
        if (Interruptor == false)
        {
            Diap1Boton1.sprite = interruptorOn;

            fondo.sprite = LucesApagadas;

            estrellaAmarilla1.SetActive(true);
            EstrellaAzul1.SetActive(true);
            estrellaRoja1.SetActive(true);
            estrellaAmarilla2.SetActive(true);
            estrellaRoja2.SetActive(true);
            EstrellaAzul2.SetActive(true);
            Aiua.SetActive(true);
            AI.SetActive(true);
            brazoGato.sprite = brazo2;
            Interruptor = true;
            sonidoInterruptor.Play();
        }
        else
        {
            //codigo de reinicio del boton
            Diap1Boton1.sprite = interruptorOff;

            fondo.sprite = lucesEncendidas;

            estrellaAmarilla1.SetActive(false);
            EstrellaAzul1.SetActive(false);
            estrellaRoja1.SetActive(false);
            estrellaAmarilla2.SetActive(false);
            estrellaRoja2.SetActive(false);
            EstrellaAzul2.SetActive(false);
            Aiua.SetActive(false);
            AI.SetActive(false);

            brazoGato.sprite = brazo1;

            Interruptor = false;

            sonidoInterruptor.Play();
        }
    }
    public void gato()
    {
        // Toggles slide 1's arm animation ("moverBrazo") together with the Gato button sprite.
        if (Gato == false)
        {
            Diap1Boton2.sprite = GatoOn;
            animBrazo.SetBool("moverBrazo", true);

            Gato = true;
        }
        else
        {
            Diap1Boton2.sprite = GatoOff;
            animBrazo.SetBool("moverBrazo", false);

            Gato = false;
        }
    }
    public void planeta()
    {
        // Drives seven animators at once: the six stars' "estrella" and the screen's "planeta",
        // all set to the same value as the new flag.
        if (Planeta == false)
        {
            Diap1Boton3.sprite = planetaOn;

            animEstrRoja1.SetBool("estrella", true);
            animEstrRoja2.SetBool("estrella", true);
            animEstrAzul1.SetBool("estrella", true);
            animEstrAzul2.SetBool("estrella", true);
            animestrAmarilla1.SetBool("estrella", true);
            animestrAmarilla2.SetBool("estrella", true);
            animPantalla.SetBool("planeta", true);
            Planeta = true;
        }
        else
        {
            Diap1Boton3.sprite = planetaOff;

            animEstrRoja1.SetBool("estrella", false);
            animEstrRoja2.SetBool("estrella", false);
            animEstrAzul1.SetBool("estrella", false);
            animEstrAzul2.SetBool("estrella", false);
            animestrAmarilla1.SetBool("estrella", false);
            animestrAmarilla2.SetBool("estrella", false);
            animPantalla.SetBool("planeta", false);
            Planeta = false;
        }
    }
    public void reloj()
    {
        // Toggles both clock hands' "girar" bool together with the Reloj button sprite.
        if (Reloj == false)
        {
            Diap1Boton4.sprite = RelojOn;
            animManecilla1.SetBool("girar", true);
            animManecilla2.SetBool("girar", true);
            Reloj = true;
        }
        else
        {
            Diap1Boton4.sprite = RelojOff;
            animManecilla1.SetBool("girar", false);
            animManecilla2.SetBool("girar", false);
            Reloj = false;
        }
    }
    public IEnumerator parpadeoPerro()
    {
        // Waits 3 to 6 whole seconds (integer Random.Range excludes 7; the int becomes the float
        // wait), plays the perro blink, then starts a fresh copy of itself, so once started it
        // repeats with a new random delay each round.
        yield return new WaitForSeconds(UnityEngine.Random.Range(3, 7));
        animPerro.Play("parpadeoPerro");

        StartCoroutine(parpadeoPerro());
    }
    public IEnumerator parpadeoGato()
    {
        // Same self-restarting pattern for the Gato blink on slide 1.
        yield return new WaitForSeconds(UnityEngine.Random.Range(3, 7));
        animgato.Play("parpadeoGato");

        StartCoroutine(parpadeoGato());
    }

    //botones diapositiva 2
    public void nave()
    {
        // Slide 2 nave: on sets animIuuu's "desaparecer" and the nave's "tocarBoton" together and
        // starts sirena; off clears both and stops it.
        if (naveDiap2 == false)
        {
            animIuuu.SetBool("desaparecer", true);
            animNave.SetBool("tocarBoton", true);
            sirena.Play();
            Diap2Boton1.sprite = naveOn;
            naveDiap2 = true;
        }
        else
        {
            animIuuu.SetBool("desaparecer", false);
            animNave.SetBool("tocarBoton", false);
            Diap2Boton1.sprite = naveOff;
            sirena.Stop();
            naveDiap2 = false;
        }
    }
    public void coches()
    {
        // Toggles the car animation ("coche") and the coches button sprite.
        if (Coches == false)
        {
            Diap2Boton2.sprite = cochesOn;
            animCoche1.SetBool("coche", true);
            Coches = true;
        }
        else
        {
            Diap2Boton2.sprite = CochesOff;
            animCoche1.SetBool("coche", false);
            Coches = false;
        }

    }
    public void perroCabeza()
    {
        // Toggles the perro's "tocarBoton" bool on slide 2.
        if (perro2 == false)
        {
             Diap2Boton3.sprite = perroOn;
            animPerroDiap2.SetBool("tocarBoton", true);
            perro2 = true;
        }
        else
        {
             Diap2Boton3.sprite = perroOff;
            animPerroDiap2.SetBool("tocarBoton", false);
            perro2 = false;
        }
    }
    public void gatoAsustado()
    {
        // Toggles the Gato's "tocarBoton" bool on slide 2.
        if (gato2 == false)
        {

            Diap2Boton4.sprite = GatoOn;
            animGatoDiap2.SetBool("tocarBoton", true);
            gato2 = true;
        }
        else
        {
            Diap2Boton4.sprite = GatoOff;
            animGatoDiap2.SetBool("tocarBoton", false);
            gato2 = false;
        }
    }
    
    // PARPADEOS DIAPOSITIVA 2
    public IEnumerator parpadeo1PerroDiap2()
    {
        // Self-restarting blink for the first perro head on slide 2, with a 3 to 6 s delay each
        // round.
        yield return new WaitForSeconds(UnityEngine.Random.Range(3, 7));
        animParpadeoPerro1Diap2.Play("parpadeoPerroCabeza1");

        StartCoroutine(parpadeo1PerroDiap2());
    }
    public IEnumerator parpadeo2PerroDiap2()
    {
        // Same pattern for the second perro head.
        yield return new WaitForSeconds(UnityEngine.Random.Range(3, 7));
        animParpadeoPerro2Diap2.Play("parpadeoPerroCabeza2");

        StartCoroutine(parpadeo2PerroDiap2());
    }
    public IEnumerator parpadeoGatoDiap2()
    {
        // Same pattern for the slide 2 Gato.
        yield return new WaitForSeconds(UnityEngine.Random.Range(3, 7));
        animParpadeoGatoDiap2.Play("parpadeoGatoDiap2");

        StartCoroutine(parpadeoGatoDiap2());
    }
    //botones diapositiva 3

    //cartel

    public void cartel()
    {
        // Slide 3 cartel: on sets "cartel" on both the background and the letters animators.
        if (activarCartel == false)
        {
            Diap3Boton1.sprite = cartelOn;
            animCartelFondo.SetBool("cartel", true);
            animCartelLetras.SetBool("cartel", true);
            activarCartel = true;
        }
        else
        {
            Diap3Boton1.sprite = cartelOff;
            animCartelFondo.SetBool("cartel", false);
            // The off branch also sets each animator's playbackTime to 0 after clearing its bool.
            animCartelFondo.playbackTime = 0;
            animCartelLetras.SetBool("cartel", false);
            animCartelLetras.playbackTime = 0;
            activarCartel = false;
        }
    }
    public void gato3()
    {
        // Toggles the Gato's "gato" bool on slide 3.
        if (colaGato == false)
        {
            Diap3Boton2.sprite = GatoOn;
            animGato3.SetBool("gato", true);
            colaGato = true;
        }
        else
        {
            Diap3Boton2.sprite = GatoOff;
            animGato3.SetBool("gato", false);
            colaGato = false;
        }
    }
    public void perrro3()
    {

        // Toggles the perro's "perro" bool on slide 3.
        if (perroSalto == false)
        {
            Diap3Boton3.sprite = perroOn;
            animPerro3.SetBool("perro", true);
            perroSalto = true;
          
        }
        else
        {
            Diap3Boton3.sprite = perroOff;
            animPerro3.SetBool("perro", false);
            perroSalto = false;
        }
    }
    public void Andres()
    {
        // Toggles the "andres" bool, with the aldeano sprites on the button.
        if (andres == false)
        {
            Diap3Boton4.sprite = aldeanoOn;
            animAndres.SetBool("andres", true);
            andres = true;
        }
        else
        {
            Diap3Boton4.sprite = aldeanoOff;
            animAndres.SetBool("andres", false);
            andres = false;
        }
    }
    public IEnumerator parpadeoGatoDiapositiva3()
    {
        // Self-restarting blink coroutines for slide 3's Gato, perro and Andres, each waiting 3 to
        // 6 s between plays.
        yield return new WaitForSeconds(UnityEngine.Random.Range(3, 7));
        parpadeoGato3.Play("parpadeoGato3");

        StartCoroutine(parpadeoGatoDiapositiva3());
    }
    public IEnumerator parpadeo2PerroDiapositiva3()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(3, 7));
        parpadeoPerro3.Play("parpadeoPerro3");

        StartCoroutine(parpadeo2PerroDiapositiva3());
    }
    public IEnumerator ParpadeoAndres()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(3, 7));
        parpadeoAndres.Play("parpadeoAndres");

        StartCoroutine(ParpadeoAndres());
    }
    //botones diapositiva 4

    public void paco()
    {

        // Slide 4: toggles Paco's "girar" bool and its aldeano-sprite button, and stops or starts
        // the ParpadeoPaco1 coroutine in step with it.
        if (Paco == false)
        {

            animPaco.SetBool("girar", true);
            Paco = true;
            Diap4Boton2.sprite = aldeanoOn;
            StopCoroutine(ParpadeoPaco1());
        }
        else
        {
            
            animPaco.SetBool("girar", false);
            Paco = false;
            Diap4Boton2.sprite = aldeanoOff;
            StartCoroutine(ParpadeoPaco1());
        }
    }
    public void gato4()
    {
        // Toggles the Gato's "gato" bool on slide 4.
        if (Gato4 == false)
        {
            animGato4.SetBool("gato", true);
            Gato4 = true;
            Diap4Boton4.sprite = GatoOn;
        }
        else
        {
            animGato4.SetBool("gato", false);
            Gato4 = false;
            Diap4Boton4.sprite = GatoOff;
        }

    }
    public void perro4()
    {
        // Toggles the perro's "perro" bool on slide 4.
        if (Perro4 == false)
        {
            animPerro4.SetBool("perro", true);
            Perro4 = true;
            // ladrido plays only when the perro turns on; nothing stops it on the way off.
            ladrido.Play();
            Diap4Boton3.sprite = perroOn;
        }
        else
        {
            animPerro4.SetBool("perro", false);
            Perro4 = false;
            Diap4Boton3.sprite = perroOff;
        }
    }
    public void sol()
    {

        // Toggles the sol's "anochecer" bool and the sol button sprite.
        if (anochecer == false)
        {
            animSol.SetBool("anochecer", true);
            anochecer = true;
            Diap4Boton1.sprite = solOn;
        }
        else
        {
            Diap4Boton1.sprite = solOff;
            animSol.SetBool("anochecer", false);
            anochecer = false;
        }
    }
    public IEnumerator parpadeoGatoDiapositiva4()
    {
        // Self-restarting blink coroutines for slide 4's Gato and perro.
        yield return new WaitForSeconds(UnityEngine.Random.Range(3, 7));
        parpadeoGato4.Play("parpadeogato4");

        StartCoroutine(parpadeoGatoDiapositiva4());
    }
    public IEnumerator parpadeo2PerroDiapositiva4()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(3, 7));
        parpadeoPerro4.Play("parpadeoPerro4");

        StartCoroutine(parpadeo2PerroDiapositiva4());
    }
    public IEnumerator ParpadeoPaco1()
    {
        yield break;
    }

    //diapositiva 5

    public void gato5()
    {
        // One-shot: with no else branch, presses while Gato5 is true do nothing, and botonGato
        // clears it 1 s later. Presses at 0 s and 0.5 s give one animation; a press at 1.2 s
        // starts another.
        if (Gato5 == false)
        {
            Diap5Boton2.sprite = GatoOn;
            animGato5.SetBool("gato", true);
            Gato5 = true;
            StartCoroutine(botonGato());
        }
    }
    public IEnumerator botonGato()
    {
        // Ends the gato5 one-shot: Off sprite, "gato" false and the lock released.
        yield return new WaitForSeconds(1f);
        Diap5Boton2.sprite = GatoOff;
        animGato5.SetBool("gato", false);
        Gato5 = false;
    }
    public void perro5()
    {
        // Toggles the perro's "perro" bool on slide 5.
        if (Perro5 == false)
        {
            Diap5Boton3.sprite = perroOn;
            animPerro5.SetBool("perro", true);
            Perro5 = true;
        }
        else
        {
            Diap5Boton3.sprite = perroOff;
            animPerro5.SetBool("perro", false);
            Perro5 = false;
        }
    }
    public void Ojos()
    {
        // One-shot button. Presses are ignored until caraAldeanos resets everything after 1.05 s.
        if (ojos == false)
        {
            Diap5Boton1.sprite = aldeanoOn;
            animOjos.SetBool("ojos", true);
            // The surprise animator and the eyes animator start together; caraAldeanos clears both
            // at the same moment.
            sorpresaAldeano.SetBool("aldeano", true);
            ojos = true;
            StartCoroutine(caraAldeanos());
        }
    }
    public IEnumerator caraAldeanos()
    {
        // Ends the Ojos one-shot after 1.05 s.
        yield return new WaitForSeconds(1.05f);
        Diap5Boton1.sprite = aldeanoOff;
        sorpresaAldeano.SetBool("aldeano", false);
        animOjos.SetBool("ojos", false);
        ojos = false;
    }
    public void Brazos()
    {
        // Slide 5 arms: drives three animators together, the arms' "brazo" and two aldeano
        // animators' "aldeano".
        if (brazos == false)
        {
            Diap5Boton4.sprite = manoOn;
            animBrazos.SetBool("brazo", true);
            animaldeano1.SetBool("aldeano", true);
            animaldeano2.SetBool("aldeano", true);
            brazos = true;
        }
        else
        {
            Diap5Boton4.sprite = manoOff;
            animBrazos.SetBool("brazo", false);
            animaldeano1.SetBool("aldeano", false);
            animaldeano2.SetBool("aldeano", false);
            brazos = false;
        }
    }
    public IEnumerator parpadeoGatoDiapositiva5()
    {
        // Self-restarting blink coroutines for slide 5's Gato and perro.
        yield return new WaitForSeconds(UnityEngine.Random.Range(3,7));
        parpadeoGato5.Play("parpadeoGato5");

        StartCoroutine(parpadeoGatoDiapositiva5());
    }
    public IEnumerator parpadeo2PerroDiapositiva5()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(3, 7));
        parpadeoPerro5.Play("parpadeoPerro5");

        StartCoroutine(parpadeo2PerroDiapositiva5());
    }
    //diapositiva 6

    public void Perro6()
    {
        // Toggles the perro's "perro" bool on slide 6.
        if (perro6 == false)
        {
            Diap6Boton3.sprite = perroOn;
            animPerro6.SetBool("perro", true);
            perro6 = true;
        }
        else
        {
            Diap6Boton3.sprite = perroOff;
            animPerro6.SetBool("perro", false);
            perro6 = false;
        }
    }
    public void Gato6()
    {
        // Toggles the Gato's "gato" bool on slide 6.
        if (gato6 == false)
        {
            Diap6Boton2.sprite = GatoOn;
            animGato6.SetBool("gato", true);
            gato6 = true;
        }
        else
        {
            Diap6Boton2.sprite = GatoOff;
            animGato6.SetBool("gato", false);
            gato6 = false;
        }
    }
    public void Bombilla()
    {
        // Toggles the bulb; sonidoBombilla plays only when it turns on.
        if(bombilla == false)
        {
            Diap6Boton1.sprite = bombillaOn;
            animBombilla.SetBool("bombilla", true);
            bombilla = true;
            sonidoBombilla.Play();
        }
        else
        {
            Diap6Boton1.sprite = bombillaOff;
            animBombilla.SetBool("bombilla", false);
            bombilla = false;
        }
    }
    public void Aldeano6()
    {
        // Toggles the aldeano group's "aldeanos" bool on slide 6.
        if(aldeanos6 == false)
        {
            Diap6Boton4.sprite = aldeanoOn;
            animAldeano6.SetBool("aldeanos", true);
            aldeanos6 = true;            
        }
        else
        {
            Diap6Boton4.sprite = aldeanoOff;
            animAldeano6.SetBool("aldeanos", false);
            aldeanos6 = false;
        }
    }
    public IEnumerator parpadeoGatoDiapositiva6()
    {
        // Self-restarting blink coroutines for slide 6's Gato and perro.
        yield return new WaitForSeconds(UnityEngine.Random.Range(3, 7));
        parpadeoGato6.Play("parpadeoGato6");

        StartCoroutine(parpadeoGatoDiapositiva6());
    }
    public IEnumerator parpadeo2PerroDiapositiva6()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(3, 7));
        parpadeoPerro6.Play("parpadeoPerro6");

        StartCoroutine(parpadeo2PerroDiapositiva6());
    }
    //diapositiva 7

    public void perro7()
    {
        // Toggles the perro's "perro" bool on slide 7.
        if(Perro7 == false)
        {
            Diap7Boton1.sprite = perroOn;
            animPerro7.SetBool("perro", true);
            Perro7 = true;
        }
        else
        {
            Diap7Boton1.sprite = perroOff;
            animPerro7.SetBool("perro", false);
            Perro7 = false;
        }
    }
    public void gato7()
    {
        // Toggles the Gato's "gato" bool on slide 7.
        if(Gato7 == false)
        {
            Diap7Boton2.sprite = GatoOn;
            animGato7.SetBool("gato", true);
            Gato7 = true;
        }
        else
        {
            Diap7Boton2.sprite = GatoOff;
            animGato7.SetBool("gato", false);
            Gato7 = false;
        }
    }
    public void aldeano7()
    {
        // Toggles the aldeano group's "aldeanos" bool on slide 7.
        if(Aldeano7 == false)
        {
            Diap7Boton3.sprite = aldeanoOn;
            animAldeano7.SetBool("aldeanos", true);
            Aldeano7 = true;          
        }
        else
        {
            Diap7Boton3.sprite = aldeanoOff;
            animAldeano7.SetBool("aldeanos", false);
            Aldeano7 = false;
        }
    }
    public IEnumerator parpadeoGatoDiapositiva7()
    {
        // Self-restarting blink coroutines for slide 7's Gato and perro.
        yield return new WaitForSeconds(UnityEngine.Random.Range(3, 7));
        parpadeoGato7.Play("parpadeogato7");

        StartCoroutine(parpadeoGatoDiapositiva7());
    }
    public IEnumerator parpadeo2PerroDiapositiva7()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(3, 7));
        parpadeoPerro7.Play("parpadeoperro7");

        StartCoroutine(parpadeo2PerroDiapositiva7());
    }
    //diapositiva 8

    public void Gato8()
    {
        // One-shot: presses are ignored while gato8 is true; each accepted press plays boing and
        // ColaGato ends the animation 1.35 s later.
        if (gato8 == false)
        {
            Diap8Boton1.sprite = GatoOn;
            animGato8.SetBool("gato", true);
            gato8 = true;
            boing.Play();
            StartCoroutine(ColaGato());
        }
    }
    public IEnumerator ColaGato()
    {
        // Ends the Gato8 one-shot and releases its lock.
        yield return new WaitForSeconds(1.35f);
        Diap8Boton1.sprite = GatoOff;
        animGato8.SetBool("gato", false);
        gato8 = false;
    }
    public void Perro8()
    {
        // Toggles the perro's "perro" bool on slide 8.
        if(perro8 == false)
        {
            Diap8Boton2.sprite = perroOn;
            animPerro8.SetBool("perro", true);
            perro8 = true;
        }
        else
        {
            Diap8Boton2.sprite = perroOff;
            animPerro8.SetBool("perro", false);
            perro8 = false;
        }
    }
    public void Aldeano8()
    {
        // Toggles the aldeano group's "aldeanos" bool on slide 8.
        if (aldeanos8 == false)
        {
            Diap8Boton3.sprite = aldeanoOn;
            animAldeano8.SetBool("aldeanos", true);
            aldeanos8 = true;
        }
        else
        {
            Diap8Boton3.sprite = aldeanoOff;
            animAldeano8.SetBool("aldeanos", false);
            aldeanos8 = false;
        }
    }
    public IEnumerator parpadeoGatoDiapositiva8()
    {
        // Self-restarting blink coroutines for slide 8's Gato and perro.
        yield return new WaitForSeconds(UnityEngine.Random.Range(3, 7));
        parpadeoGato8.Play("parpadeoGato8");

        StartCoroutine(parpadeoGatoDiapositiva8());
    }
    public IEnumerator parpadeo2PerroDiapositiva8()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(3, 7));
        parpadeoPerro8.Play("parpadeoperro8");

        StartCoroutine(parpadeo2PerroDiapositiva8());
    }
    //diapositiva 9

    public void Bombilla9()
    {
        // Toggles slide 9's bulb; sonidoBombilla2 plays only when it turns on.
        if(bombilla9 == false)
        {
            Diap9Boton1.sprite = bombillaOn;
            animBombilla9.SetBool("bombilla", true);
            bombilla9 = true;
            sonidoBombilla2.Play();
        }
        else
        {
            Diap9Boton1.sprite = bombillaOff;
            animBombilla9.SetBool("bombilla", false);
            bombilla9 = false;
        }
    }
    public void Flor()
    {
        // One-shot: ignored while flor is true; desactivarBotonFlor releases it after 1.8 s.
        if(flor == false)
        {
            Diap9Boton2.sprite = florOn;
            animFlor.SetBool("flor", true);
            flor = true;

            StartCoroutine(desactivarBotonFlor());
        }
    }
    public IEnumerator desactivarBotonFlor()
    {
        // Ends the Flor one-shot: Off sprite, "flor" false and the lock released.
        yield return new WaitForSeconds(1.8f);
        Diap9Boton2.sprite = florOff;
        animFlor.SetBool("flor", false);
        flor = false;
    }
    public void Cepillo ()
    {
        // Toggles the "cepillo" bool and the cepillo button sprite.
        if( cepillo == false)
        {
            Diap9Boton3.sprite = cepilloOn;
            animcepillo.SetBool("cepillo", true);
            cepillo = true;
        }
        else
        {
            Diap9Boton3.sprite = cepilloOff;
            animcepillo.SetBool("cepillo", false);
            cepillo = false;
        }
    }
    public void Trenza()
    {
        // Toggles the "trenza" bool; risa plays only when it turns on.
        if(trenza == false)
        {
            Diap9Boton4.sprite = trenzaOn;
            animTrenza.SetBool("trenza", true);
            trenza = true;
            risa.Play();
        }
        else
        {
            Diap9Boton4.sprite = trenzaOff;
            animTrenza.SetBool("trenza", false);
            trenza = false;
        }
    }
    public IEnumerator parpadeoGatoDiapositiva9()
    {
        // Self-restarting blink for slide 9's Gato.
        yield return new WaitForSeconds(UnityEngine.Random.Range(3, 7));
        parpadeoGato9.Play("parpadeoGato9");

        StartCoroutine(parpadeoGatoDiapositiva9());
    }
    //diapositiva 10
    public void Pancarta()
    {
        // Toggles the "pancarta" bool on slide 10.
        if(pancarta == false)
        {
            Diap10Boton1.sprite = pancartaOn;
            animPancarta.SetBool("pancarta", true);
            pancarta = true;
        }
        else
        {
            Diap10Boton1.sprite = pancartaOff;
            animPancarta.SetBool("pancarta", false);
            pancarta = false;
        }
    }
    public void Abrazo()
    {
        // One-shot: ignored while abrazo is true; Noabrazo releases it 3.25 s after the press.
        if(abrazo == false)
        {
            Diap10Boton2.sprite = abrazoOn;
            animAbrazo.SetBool("abrazo", true);
            abrazo= true;
            StartCoroutine(Noabrazo());
        }
    }
    public IEnumerator Noabrazo()
    {
        // Ends the Abrazo one-shot after 3.25 s.
        yield return new WaitForSeconds(3.25f);
        Diap10Boton2.sprite = abrazoOff;
        animAbrazo.SetBool("abrazo", false);
        abrazo = false;
    }
    public void Gato10()
    {
        // Toggles the Gato's "gato" bool on slide 10.
        if(gato10 == false)
        {
            Diap10Boton3.sprite = GatoOn;
            animGato10.SetBool("gato", true);
            gato10 = true;
        }
        else
        {
            Diap10Boton3.sprite = GatoOff;
            animGato10.SetBool("gato", false);
            gato10 = false;
        }
    }
    public void Cartel10()
    {
        // Toggles the "cartel" bool on slide 10, reusing the slide 3 cartel sprites.
        if(cartel10 == false)
        {
            Diap10Boton4.sprite = cartelOn;
            animCartel10.SetBool("cartel", true);
            cartel10 = true;
        }
        else
        {
            Diap10Boton4.sprite = cartelOff;
            animCartel10.SetBool("cartel", false);
            cartel10 = false;
        }
    }
    public IEnumerator parpadeoGatoDiapositiva10()
    {
        // Self-restarting blink for slide 10's Gato.
        yield return new WaitForSeconds(UnityEngine.Random.Range(3, 7));
        parpadeoGato10.Play("parpadeogato10");

        StartCoroutine(parpadeoGatoDiapositiva10());
    }
    //diapositiva 11
    public void Pancarta11()
    {
        // Toggles the "pancarta" bool on slide 11, reusing the slide 10 sprites.
        if ( pancarta11 == false)
        {
            Diap11Boton1.sprite = pancartaOn;
            animPancarta11.SetBool("pancarta", true);
            pancarta11 = true;
        }
        else
        {
            Diap11Boton1.sprite = pancartaOff;
            animPancarta11.SetBool("pancarta", false);
            pancarta11 = false;
        }
    }
    public void Nave11()
    {
        // Slide 11 nave: motor starts with the "nave" animation and is stopped when it is turned
        // off.
        if(nave11 == false)
        {
            Diap11Boton2.sprite = naveOn;
            motor.Play();
            animNave11.SetBool("nave", true);
            nave11 = true;
        }
        else
        {
            Diap11Boton2.sprite = naveOff;
            motor.Stop();
            nave11 = false;
            animNave11.SetBool("nave", false);
        }
    }
    public void Gato11()
    {
        // Toggles the Gato's "gato" bool on slide 11.
        if(gato11 == false)
        {
            Diap11Boton4.sprite = GatoOn;
            animGato11.SetBool("gato", true);
            gato11 = true;
        }
        else
        {
            Diap11Boton4.sprite = GatoOff;
            animGato11.SetBool("gato", false);
            gato11 = false;
        }
    }
    public void Perro11()
    {
        // Toggles the perro's "perro" bool on slide 11.
        if(perro11 == false)
        {
            Diap11Boton3.sprite = perroOn;
            animPerro11.SetBool("perro", true);
            perro11 = true;

        }
        else
        {
            Diap11Boton3.sprite = perroOff;
            animPerro11.SetBool("perro", false);
            perro11 = false;
        }
    }
    public IEnumerator parpadeoGatoDiapositiva11()
    {
        // Self-restarting blink for slide 11's Gato, waiting 3 to 6 s each round.
        yield return new WaitForSeconds(UnityEngine.Random.Range(3, 7));
        parpadeoGato11.Play("parpadeogato11");

        StartCoroutine(parpadeoGatoDiapositiva11());
    }
    public IEnumerator parpadeo2PerroDiapositiva11()
    {
        // Same pattern for slide 11's perro.
        yield return new WaitForSeconds(UnityEngine.Random.Range(3, 7));
        parpadeoPerro11.Play("parpadeoperro11");

        StartCoroutine(parpadeo2PerroDiapositiva11());
    }
}
