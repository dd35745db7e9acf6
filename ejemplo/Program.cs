/*
 * Builds the game's scenes in code and drives them from standard input, acting as the Unity host.
 * Main registers a builder for each scene name and queues the main menu. It then hands every input
 * line to Linea, which turns the line into held keys or a button click, runs that many engine
 * frames and returns a one-line summary of the screen. Each builder first resets the static fields
 * that Pantalla reads, because they outlive the engine's clearing of a scene. Builders wire
 * components together through Poner, which writes their serialized fields by reflection before the
 * first frame sends Start.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/** El arranque: hace la parte del anfitrión (Unity). Arma las escenas del juego en código, pasa las
teclas y los clics de la entrada estándar, corre los frames y escribe lo que muestra la pantalla */
public static class Program
{
    #region variables
    /// <summary>
    /// This is a layer index, not a mask: the floor gets layer 8 and the cat's ground mask becomes
    /// 1 &lt;&lt; 8 = 256, so its check only matches colliders on that layer.
    /// </summary>
    private const int capaSuelo = 8; // capa del suelo, la que el nyan comprueba bajo sus pies
    /// <summary>
    /// Filled by Panel in creation order and emptied by NuevaEscena; Pantalla prints the name of
    /// each one that is active in the hierarchy.
    /// </summary>
    private static readonly List<GameObject> paneles = new List<GameObject>(); // paneles y botones que se muestran
    private static GameObject gato; // el nyan cat de la escena, si la tiene
    /// <summary>
    /// Empty outside a level, so the menu's screen line has no lives count.
    /// </summary>
    private static GameObject[] vidas = new GameObject[0]; // iconos de vida del nyan
    #endregion

    #region arranque

    public static void Main()
    {
        // Registration must come first, because LoadScene only queues names that are already
        // registered and prints an error for any other.
        RegistrarEscenas();
        SceneManager.LoadScene("MenuPrincipal");
        // The empty line runs one frame, whose LoadPending builds the menu, so the first printed
        // screen already shows it.
        Console.WriteLine(Linea(""));
        string linea;
        // Stops at end of input or once a script has called Application.Quit; the flag is checked
        // before each read.
        while (!Application.quitRequested && (linea = Console.ReadLine()) != null)
        {
            Console.WriteLine(Linea(linea));
        }
    }

    public static void RegistrarEscenas()
    {
        SceneManager.Register("MenuPrincipal", ArmarMenu);
        // Both levels use ArmarNivel, so Nivel3 has the same layout as Nivel1.
        SceneManager.Register("Nivel1", ArmarNivel);
        SceneManager.Register("Nivel3", ArmarNivel);
    }

    /// <summary>
    /// Una línea de entrada: teclas sostenidas un frame ("RightArrow Space"), vacía para un frame sin
    /// teclas, con un número delante para repetirla ("50 RightArrow"); "click NOMBRE" llama al método
    /// público NOMBRE del primer script activo que lo tenga, como un botón. Devuelve la pantalla.
    /// </summary>
    public static string Linea(string linea)
    {
        // Splitting drops repeated spaces, so a blank line gives no parts and runs one frame with
        // no keys.
        List<string> partes = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
        int veces = 1;
        // A leading number sets the frame count: "50 RightArrow" gives veces 50 and leaves
        // ["RightArrow"]. Zero or a negative number runs no frame but still returns the screen.
        if (partes.Count > 0 && int.TryParse(partes[0], out int numero))
        {
            veces = numero;
            partes.RemoveAt(0);
        }
        List<KeyCode> teclas = new List<KeyCode>();
        // A click needs exactly two words after the count, so "3 click Jugar" clicks once, before
        // the frames, and then runs three frames with no keys.
        if (partes.Count == 2 && partes[0] == "click")
        {
            Clic(partes[1]);
        }
        else
        {
            foreach (string parte in partes)
            {
                if (Enum.TryParse(parte, out KeyCode tecla)) teclas.Add(tecla);
                else Console.WriteLine("tecla desconocida: " + parte);
            }
        }
        // SetKeys also forgets the previous frame's keys, so every key on this line counts as
        // newly pressed on its first frame, and a click line releases all keys.
        Input.SetKeys(teclas.ToArray());
        for (int i = 0; i < veces && !Application.quitRequested; i++)
        {
            Engine.Frame();
        }
        return Pantalla();
    }

    private static void Clic(string nombre)
    {
        // Scripts are searched in creation order, and only the first one whose object is active
        // answers, even when a later script declares the same method.
        foreach (MonoBehaviour script in Engine.scripts)
        {
            // DeclaredOnly skips inherited methods. Invoke passes no arguments, so the method must
            // take none.
            MethodInfo metodo = script.GetType().GetMethod(nombre, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (metodo == null || !script.gameObject.activeInHierarchy) continue;
            try
            {
                metodo.Invoke(script, null);
            }
            catch (TargetInvocationException e)
            {
                // An exception inside the clicked method is printed, and the click still counts as
                // answered.
                Console.WriteLine(e.InnerException);
            }
            return;
        }
        Console.WriteLine("nadie responde a " + nombre);
    }

    // La escena, el tiempo de juego, el nyan y sus vidas, los textos y los paneles que se ven.
    private static string Pantalla()
    {
        CultureInfo c = CultureInfo.InvariantCulture;
        // The invariant culture keeps a point as the decimal mark, as in "Nivel1 t=1.50", whatever
        // the machine's locale.
        string pantalla = SceneManager.activeScene + " t=" + Time.time.ToString("0.00", c);
        // Object's implicit bool is false once the cat is destroyed, so its position is left out
        // even though the field still refers to it.
        if (gato)
        {
            pantalla += " gato=(" + gato.transform.position.x.ToString("0.00", c) + "," + gato.transform.position.y.ToString("0.00", c) + ")";
        }
        if (vidas.Length > 0)
        {
            pantalla += " vidas=" + vidas.Count(v => v.activeInHierarchy);
        }
        foreach (GameObject objeto in Engine.objects)
        {
            Text texto = objeto.GetComponent<Text>();
            if (texto != null && texto.text != null && objeto.activeInHierarchy) pantalla += " \"" + texto.text + "\"";
        }
        foreach (GameObject panel in paneles)
        {
            if (panel.activeInHierarchy) pantalla += " [" + panel.name + "]";
        }
        return pantalla;
    }

    #endregion

    #region construcción

    /// <summary>
    /// The position is set before SetParent, which keeps the world position, so x and y are world
    /// coordinates even for a child.
    /// </summary>
    private static GameObject Crear(string nombre, float x = 0, float y = 0, Transform padre = null, bool activo = true)
    {
        GameObject objeto = new GameObject(nombre);
        objeto.transform.position = new Vector3(x, y, 0);
        objeto.transform.SetParent(padre);
        objeto.SetActive(activo);
        return objeto;
    }

    private static GameObject Panel(string nombre, bool activo, Transform padre = null)
    {
        GameObject panel = Crear(nombre, 0, 0, padre, activo);
        paneles.Add(panel);
        return panel;
    }

    private static Collider2D Caja(GameObject objeto, float ancho, float alto, bool trigger = false)
    {
        Collider2D caja = objeto.AddComponent<Collider2D>();
        caja.size = new Vector2(ancho, alto);
        caja.isTrigger = trigger;
        return caja;
    }

    private static Rigidbody2D Cuerpo(GameObject objeto, float gravedad = 1f)
    {
        Rigidbody2D cuerpo = objeto.AddComponent<Rigidbody2D>();
        cuerpo.gravityScale = gravedad;
        return cuerpo;
    }

    // Los valores del inspector, puestos en los campos [SerializeField] como los deja la escena.
    private static T Poner<T>(T script, params (string campo, object valor)[] valores) where T : Component
    {
        // GetField searches T, public or private. An unknown name makes it return null and
        // SetValue throw, and the boxed value must already have the field's type because no
        // conversion is applied.
        foreach ((string campo, object valor) in valores)
        {
            typeof(T).GetField(campo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, valor);
        }
        return script;
    }

    private static void NuevaEscena()
    {
        // Static state survives Engine.Clear, so each builder calls this first; otherwise Pantalla
        // would report the previous scene's cat and panels.
        paneles.Clear();
        gato = null;
        vidas = new GameObject[0];
    }

    private static void ArmarMenu()
    {
        NuevaEscena();
        GameObject gestorMusica = Crear("GestorMusica");
        gestorMusica.AddComponent<AudioSource>();
        gestorMusica.AddComponent<GestorMusicaScript>();

        GameObject menu = Panel("MenuPrincipal", true);
        GameObject tutorial = Panel("Tutorial", false);
        GameObject[] paginas = new GameObject[4];
        for (int i = 0; i < paginas.Length; i++)
        {
            // The pages are children of the tutorial, so even Pagina1, active itself, stays hidden
            // until the tutorial is shown.
            paginas[i] = Panel("Pagina" + (i + 1), i == 0, tutorial.transform);
        }
        GameObject anterior = Panel("Anterior", true, tutorial.transform);
        GameObject siguiente = Panel("Siguiente", true, tutorial.transform);
        // las reglas van en el panel del tutorial: sus botones las llaman mientras se ve
        Poner(tutorial.AddComponent<ReglasMenu>(), ("menuPrincipal", menu), ("menuTutorial", tutorial),
            ("botonAnterior", anterior), ("botonSiguiente", siguiente), ("paginas", paginas));

        GameObject canvas = Crear("Canvas");
        // ReglasMenu was added before MenuPrincipalScript, so while the tutorial is active, a
        // click on a name both declare reaches ReglasMenu.
        Poner(canvas.AddComponent<MenuPrincipalScript>(), ("menuPrincipal", menu), ("menuTutorial", tutorial));
    }

    /// <summary>
    /// El nivel: a la derecha del nyan, las tres galletas, los enemigos y la salida; pasada la salida
    /// el suelo termina sobre la línea de muerte.
    /// </summary>
    private static void ArmarNivel()
    {
        NuevaEscena();
        GameObject gestorSonidos = Crear("GestorSonidos");
        gestorSonidos.AddComponent<AudioSource>();
        gestorSonidos.AddComponent<GestorSonidosScript>();

        // A floor 60 wide centred at x 20 spans x -10 to 50, with its top at y 0; beyond x 50 only
        // the death trigger remains, 200 wide at y -6.
        GameObject suelo = Crear("Suelo", 20, -0.5f);
        suelo.layer = capaSuelo;
        Caja(suelo, 60, 1);
        GameObject lineaMuerte = Crear("LineaMuerte", 20, -6);
        lineaMuerte.tag = "LineaMuerte";
        Caja(lineaMuerte, 200, 1, true);

        vidas = new GameObject[6]; // cada golpe quita dos
        for (int i = 0; i < vidas.Length; i++)
        {
            vidas[i] = Crear("Vida" + (i + 1));
        }
        // At y 0.5 the cat's box, 1 tall, rests exactly on the floor's top.
        gato = Crear("Gato", 0, 0.5f);
        gato.tag = "Nyan";
        Cuerpo(gato);
        Caja(gato, 1, 1);
        gato.AddComponent<SpriteRenderer>();
        gato.AddComponent<Animator>();
        // These positions are world coordinates. With the cat at y 0.5, the ground check ends up
        // 0.5 below its centre, at the bottom edge of its box, and the death contact ends up 0.65
        // below.
        GameObject chequearSuelo = Crear("ChequeoSuelo", 0, 0, gato.transform);
        GameObject contactoMuerte = Crear("ContactoMuerte", 0, -0.15f, gato.transform);
        contactoMuerte.tag = "ContactoMuerte";
        Caja(contactoMuerte, 0.6f, 0.3f, true);
        // SetValue converts nothing, so the mask is cast to LayerMask here; a boxed int would not
        // fit the field.
        NyanScript nyan = Poner(gato.AddComponent<NyanScript>(), ("maxVelocidad", 5f), ("poderSalto", 8f),
            ("capaSuelo", (LayerMask)(1 << capaSuelo)), ("chequearSuelo", chequearSuelo.transform), ("vidas", vidas));

        for (int i = 0; i < 3; i++)
        {
            // Cookies sit at x 4, 6 and 8. Gravity 0 keeps Step from pulling them down, and their
            // trigger boxes are never pushed out of solids.
            GameObject galleta = Crear("Galleta" + (i + 1), 4 + 2 * i, 0.8f);
            Cuerpo(galleta, 0);
            Caja(galleta, 0.5f, 0.5f, true);
            galleta.AddComponent<GalletaScript>();
        }

        GameObject minion = Crear("Minion", 14, 0.5f);
        minion.tag = "Minion";
        Cuerpo(minion);
        Caja(minion, 1, 1);
        Poner(minion.AddComponent<MinionScript>(), ("moveSpeed", 1f), ("moveRange", 1f));

        // The second enemy is named MinionNew but shares the Minion tag. Its smoke object starts
        // at the same spot, and each of the two scripts gets a reference to the other's object.
        GameObject pinguier = Crear("MinionNew", 22, 0.5f);
        pinguier.tag = "Minion";
        Cuerpo(pinguier);
        Caja(pinguier, 1, 1);
        GameObject humo = Crear("Humo", 22, 0.5f);
        humo.AddComponent<Animator>();
        MuerteScript humoMuerte = Poner(humo.AddComponent<MuerteScript>(), ("MonstruoSeguido", pinguier));
        Poner(pinguier.AddComponent<MinionNewScript>(), ("moveSpeed", 1.5f), ("moveRangeLeft", 2f),
            ("moveRangeRight", 2f), ("HumoMuerte", humoMuerte));

        GameObject viggie = Crear("Viggie", 30, 2);
        viggie.tag = "Viggie";
        Cuerpo(viggie, 0);
        Caja(viggie, 1, 1);
        Poner(viggie.AddComponent<ViggieScript>(), ("moveSpeed", 1.5f), ("moveRangeDown", 1.2f), ("moveRangeUp", 2f));

        // This trigger, 1 by 2, spans y 0.1 to 2.1, so a cat walking on the floor overlaps it once
        // its x passes 38.5.
        GameObject transporte = Crear("Transporte", 40, 1.1f);
        Caja(transporte, 1, 2, true);
        GameObject panelPasoNivel = Panel("PanelPasoNivel", false);
        // The sign is a child of the inactive panel, so its text reaches Pantalla only while the
        // panel shows.
        GameObject letrero = Crear("LetreroPasoNivel", 0, 0, panelPasoNivel.transform);
        Poner(transporte.AddComponent<GalletaTransporteScript>(), ("galletasNecesarias", 3),
            ("contenedorPasoNivel", panelPasoNivel), ("letreroPasoNivel", letrero.AddComponent<Text>()));

        GameObject puntaje = Crear("Puntaje");
        GameObject tiempo = Crear("Tiempo");
        // The same array instance goes to the timer and, below, to the cat.
        GameObject[] objetosPantalla = { puntaje, tiempo };
        puntaje.AddComponent<Text>();
        Poner(puntaje.AddComponent<PuntajeScript>(), ("galletasMaximas", 3));
        TimerScript timer = Poner(tiempo.AddComponent<TimerScript>(), ("timerText", tiempo.AddComponent<Text>()),
            ("Nyan", gato), ("objetosPantalla", objetosPantalla));
        // Poner can be applied again to an existing script; the cat's field could only be set once
        // the array existed.
        Poner(nyan, ("objetosPantalla", objetosPantalla));

        GameObject gameOver = Crear("GameOver");
        Poner(timer, ("GameOverScript", Poner(gameOver.AddComponent<GameOverScript>(), ("menuGameOverUI", Panel("PanelGameOver", true)))));

        GameObject pausa = Crear("Pausa");
        Poner(pausa.AddComponent<MenuPausaScript>(), ("menuPausaUI", Panel("PanelPausa", false)));
    }

    #endregion
}
