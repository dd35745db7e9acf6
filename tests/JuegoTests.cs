/*
 * Plays each game feature through Program's scene builders and one-line input, as a player would,
 * and then checks object positions, activity, texts, printed sounds and the active scene. The
 * constructor registers the scenes again, captures the console, and resets static state that
 * survives from one test to the next. Tests run one at a time because the engine, the scene
 * manager and these statics are shared. Helpers load a scene with one frame, look objects up by
 * name, place the cat and run frames until a condition holds. Since each frame lasts a fixed 0.02
 * s, frame counts translate straight into game seconds.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/** Cada trabajo de shared/jobs.md, jugado por las escenas del arranque como lo haría un jugador */
public class JuegoTests
{
    #region ayudantes
    /// <summary>
    /// Every sound the stubs play is printed as "♪ name volume", so the assertions search this
    /// text.
    /// </summary>
    private readonly StringWriter consola = new StringWriter();

    public JuegoTests()
    {
        Program.RegistrarEscenas();
        Console.SetOut(consola);
        // Time.time is never reset by a scene load, so each test starts the clock again here.
        Time.time = 0;
        Time.timeScale = 1f;
        MenuPausaScript.JuegoPausado = false;
        Application.quitRequested = false;
    }

    private static void Cargar(string escena)
    {
        SceneManager.LoadScene(escena);
        // LoadScene only queues the name; this frame builds the scene and sends Start, leaving the
        // clock at 0.02 s.
        Program.Linea("");
    }

    /// <summary>
    /// This returns null once an object is destroyed, since destroyed objects leave Engine.objects
    /// at the end of the frame.
    /// </summary>
    private static GameObject Buscar(string nombre) { return Engine.objects.FirstOrDefault(o => o.name == nombre); }

    private static T De<T>(string nombre) where T : Component { return Buscar(nombre).GetComponent<T>(); }

    private static bool Visible(string nombre) { return Buscar(nombre)?.activeInHierarchy == true; }

    private static Vector3 Posicion(string nombre) { return Buscar(nombre).transform.position; }

    /// <summary>
    /// Reads activeSelf on Vida1 to Vida6, so it only works in a level scene.
    /// </summary>
    private static int Vidas() { return Enumerable.Range(1, 6).Count(i => Buscar("Vida" + i).activeSelf); }

    /// <summary>
    /// This changes position only, so the body keeps its velocity.
    /// </summary>
    private static void Mover(string nombre, float x, float y) { Buscar(nombre).transform.position = new Vector3(x, y, 0); }

    // Corre frames con esas teclas hasta que se cumple la condición.
    private static void Hasta(Func<bool> condicion, string teclas = "", int maximo = 1000)
    {
        // The condition is checked before each frame; 1000 frames are 20 s of game time, and the
        // assertion fails if the condition never holds.
        for (int i = 0; i < maximo && !condicion(); i++) Program.Linea(teclas);
        Assert.True(condicion());
    }

    // El gato se pone contra el costado del enemigo, quieto, y corre un frame.
    private static void Tocar(string enemigo)
    {
        // With both boxes 1 wide, 0.9 apart leaves a 0.1 overlap on x, so the next step pushes the
        // cat out sideways and sends a fresh collision.
        Mover("Gato", Posicion(enemigo).x - 0.9f, Posicion(enemigo).y);
        De<Rigidbody2D>("Gato").velocity = new Vector2(0, 0);
        Program.Linea("");
    }

    // El gato camina hasta juntar esas galletas, salta a la orilla de la salida y entra en ella.
    private static void LlegarALaSalida(int galletas)
    {
        Cargar("Nivel1");
        // Walking right from x 0 passes the cookies at 4, 6 and 8 before the first enemy at 14.
        Hasta(() => PuntajeScript.puntaje == galletas, "RightArrow");
        // The jump to x 38 skips the enemies at 22 and 30; walking right then enters the exit
        // trigger after x 38.5.
        Mover("Gato", 38, 0.5f);
        Hasta(() => Visible("PanelPasoNivel"), "RightArrow");
    }

    // El juego acabó: sonó MiauEcho, el gato ya no está, el puntaje y el tiempo se ocultaron y se ve el fin del juego.
    private void JuegoAcabado()
    {
        Assert.Contains("♪ MiauEcho 0.08", consola.ToString());
        Assert.Null(Buscar("Gato"));
        Assert.False(Visible("Puntaje"));
        Assert.False(Visible("Tiempo"));
        Assert.True(Visible("PanelGameOver"));
    }

    #endregion

    #region trabajos

    [Fact]
    public void MenuPrincipal_muestra_el_tutorial_vuelve_juega_y_sale()
    {
        Cargar("MenuPrincipal");
        Program.Linea("click MostrarTutorial");
        Assert.True(Visible("Tutorial"));
        Assert.False(Visible("MenuPrincipal"));
        // The Canvas script is called directly because a click stops at the first active script
        // with a public method of that name.
        De<MenuPrincipalScript>("Canvas").MostrarMenuPrincipal();
        Assert.True(Visible("MenuPrincipal"));
        Assert.False(Visible("Tutorial"));
        Program.Linea("click SalirJuego");
        Assert.Contains("Saliendo del juego", consola.ToString());
        Assert.True(Application.quitRequested);
        // Linea runs no frame while the flag is set, so the load queued by Jugar would never
        // happen.
        Application.quitRequested = false;
        Program.Linea("click Jugar");
        Assert.Equal("Nivel1", SceneManager.activeScene);
    }

    [Fact]
    public void Tutorial_pasa_las_paginas_hasta_la_cuarta_y_vuelve_a_la_primera()
    {
        Cargar("MenuPrincipal");
        Program.Linea("click MostrarTutorial");
        Assert.False(Visible("Anterior"));
        // Three clicks on Siguiente move from page 1 to page 4.
        for (int i = 0; i < 3; i++) Program.Linea("click paginaSiguiente");
        Assert.True(Visible("Pagina4"));
        Assert.False(Visible("Pagina3"));
        Assert.False(Visible("Siguiente"));
        Assert.True(Visible("Anterior"));
        for (int i = 0; i < 3; i++) Program.Linea("click paginaAnterior");
        Assert.True(Visible("Pagina1"));
        Assert.False(Visible("Pagina2"));
        Assert.False(Visible("Anterior"));
        Assert.True(Visible("Siguiente"));
        De<ReglasMenu>("Tutorial").MostrarMenuPrincipal();
        Assert.True(Visible("MenuPrincipal"));
        Assert.False(Visible("Tutorial"));
    }

    [Fact]
    public void Musica_del_menu_suena_al_volver_del_nivel()
    {
        Cargar("Nivel1");
        Program.Linea("click CargarMenu");
        Assert.Equal("MenuPrincipal", SceneManager.activeScene);
        Assert.Contains("♪ MenuPrincipal 0.08", consola.ToString());
    }

    [Fact]
    public void Sonidos_de_cada_nombre_y_ninguno_para_otro()
    {
        Cargar("Nivel1");
        // The level plays this sound as it loads, before the buffer is first cleared.
        Assert.Contains("♪ Muerte 0.08", consola.ToString());
        string[,] sonidos = { { "golpe", "Miau 0.08" }, { "galleta", "GalletaObtenida 0.08" }, { "salto", "Salto 0.03" },
            { "tiro", "Piu 0.08" }, { "muerte", "MiauEcho 0.08" }, { "restart", "Muerte 0.08" }, { "otro", null } };
        for (int i = 0; i < sonidos.GetLength(0); i++)
        {
            // The buffer is cleared for each name, so "otro" must print nothing at all.
            consola.GetStringBuilder().Clear();
            GestorSonidosScript.PlaySonido(sonidos[i, 0]);
            Assert.Equal(sonidos[i, 1] == null ? "" : "♪ " + sonidos[i, 1], consola.ToString().Trim());
        }
    }

    [Fact]
    public void Gato_corre_se_voltea_salta_una_vez_aterriza_y_se_bloquea()
    {
        Cargar("Nivel1");
        Program.Linea("10 RightArrow");
        Assert.True(Posicion("Gato").x > 0.5f);
        Assert.False(De<SpriteRenderer>("Gato").flipX);
        Program.Linea("20 LeftArrow");
        Assert.True(Posicion("Gato").x < 0);
        Assert.True(De<SpriteRenderer>("Gato").flipX);
        Program.Linea("Space");
        Assert.Contains("♪ Salto 0.03", consola.ToString());
        Program.Linea("10");
        Assert.True(Posicion("Gato").y > 1.5f);
        // saltar en el aire no hace nada
        consola.GetStringBuilder().Clear();
        Program.Linea("Space");
        Assert.DoesNotContain("Salto", consola.ToString());
        Assert.True(De<Rigidbody2D>("Gato").velocity.y < 6.5f);
        Program.Linea("100");
        // Resting means the bottom of the 1-tall box sits on the floor top at y 0, so the centre
        // is at 0.5.
        Assert.InRange(Posicion("Gato").y, 0.49f, 0.51f);
        float x = Posicion("Gato").x;
        Program.Linea("click tooglePuedeMover");
        Program.Linea("10 RightArrow");
        Assert.Equal(x, Posicion("Gato").x);
        Program.Linea("click tooglePuedeMover");
        Program.Linea("10 RightArrow");
        Assert.True(Posicion("Gato").x > x);
    }

    [Fact]
    public void Golpes_quitan_dos_vidas_salvo_dentro_del_segundo_y_al_final_acaba_el_juego()
    {
        Cargar("Nivel1");
        Hasta(() => Vidas() < 6, "RightArrow");
        // A hit removes two of the six icons.
        Assert.Equal(4, Vidas());
        Assert.Contains("♪ Miau 0.08", consola.ToString());
        Assert.True(De<Rigidbody2D>("Gato").velocity.y > 0);
        // These 10 frames plus Tocar's one take 0.22 s, which falls within the second, so this
        // touch costs nothing.
        Program.Linea("10");
        Tocar("Minion");
        Assert.Equal(4, Vidas());
        // 60 frames are 1.2 s, past the second, so the next touch costs two lives.
        Program.Linea("60");
        Tocar("Viggie");
        Assert.Equal(2, Vidas());
        Program.Linea("60");
        Tocar("Minion");
        Assert.Equal(0, Vidas());
        JuegoAcabado();
    }

    [Fact]
    public void Caer_sobre_la_linea_de_muerte_acaba_el_juego_con_vidas()
    {
        Cargar("Nivel1");
        // x 55 lies past the floor's end at 50, so the cat falls to the death trigger at y -6.
        Mover("Gato", 55, 0.5f);
        Hasta(() => !Buscar("Gato"));
        Assert.Equal(0, Vidas());
        JuegoAcabado();
    }

    [Fact]
    public void Galleta_flota_la_toma_el_gato_y_no_un_enemigo()
    {
        Cargar("Nivel1");
        float alto = Posicion("Galleta1").y, minimo = alto, maximo = alto;
        // 100 frames are 2 s, long enough to see the cookie's lowest and highest points.
        for (int i = 0; i < 100; i++)
        {
            Program.Linea("");
            minimo = Math.Min(minimo, Posicion("Galleta1").y);
            maximo = Math.Max(maximo, Posicion("Galleta1").y);
        }
        Assert.InRange(minimo, alto - 0.05f, alto);
        Assert.InRange(maximo, alto + 0.29f, alto + 0.35f);
        // A minion reaching the cookie must not take it, so the score stays 0.
        Mover("Galleta3", Posicion("Minion").x, alto);
        Program.Linea("5");
        Assert.NotNull(Buscar("Galleta3"));
        Assert.Equal(0, PuntajeScript.puntaje);
        Hasta(() => !Buscar("Galleta1"), "RightArrow");
        Assert.Contains("♪ GalletaObtenida 0.08", consola.ToString());
        Assert.Equal(1, PuntajeScript.puntaje);
    }

    [Fact]
    public void Puntaje_cuenta_la_galleta_y_vuelve_a_cero_al_reiniciar()
    {
        Cargar("Nivel1");
        Assert.Equal("x0/3", De<Text>("Puntaje").text);
        Hasta(() => De<Text>("Puntaje").text == "x1/3", "RightArrow");
        Program.Linea("click Restart");
        Assert.Equal(0, PuntajeScript.puntaje);
        Assert.Equal("x0/3", De<Text>("Puntaje").text);
    }

    [Fact]
    public void Salida_con_pocas_galletas_dice_cuantas_faltan_y_se_oculta()
    {
        LlegarALaSalida(1);
        Assert.Equal("Necesitas 2 Galletas para viajar", De<Text>("LetreroPasoNivel").text);
        // 240 frames are 4.8 s after the panel showed; the 15 more below make 5.1 s, by which time
        // it must be hidden.
        Program.Linea("240");
        Assert.True(Visible("PanelPasoNivel"));
        Program.Linea("15");
        Assert.False(Visible("PanelPasoNivel"));
    }

    [Fact]
    public void Salida_con_las_galletas_lleva_al_nivel3()
    {
        LlegarALaSalida(3);
        Assert.Equal("Estamos listos para viajar!", De<Text>("LetreroPasoNivel").text);
        // 95 frames are 1.9 s and 10 more make 2.1 s, so the travel to Nivel3 happens between the
        // two.
        Program.Linea("95");
        Assert.Equal("Nivel1", SceneManager.activeScene);
        Program.Linea("10");
        Assert.Equal("Nivel3", SceneManager.activeScene);
    }

    [Fact]
    public void Cuenta_regresiva_en_decimas_y_en_cero_acaba_el_juego()
    {
        Cargar("Nivel1");
        Program.Linea("100");
        // Cargar's frame and 100 more put the clock at 2.02 s, and a countdown shown in tenths
        // from 2000 then reads 1980.
        Assert.Equal("1980", De<Text>("Tiempo").text);
        // 11000 frames are 220 s, more than the 200 s that the countdown shows as 2000.
        Hasta(() => !Buscar("Gato"), "", 11000);
        Assert.Equal("0", De<Text>("Tiempo").text);
        JuegoAcabado();
        // un frame largo que salta el cero también acaba el juego
        Program.Linea("click Restart");
        // This empty line lets the restarted level load and start.
        Program.Linea("");
        consola.GetStringBuilder().Clear();
        // Moving the clock 200.1 s ahead means the next frame passes the countdown's end in a
        // single step.
        Time.time += 200.1f;
        Program.Linea("2");
        JuegoAcabado();
    }

    [Fact]
    public void Fin_del_juego_muestra_el_panel_y_reinicia_el_nivel()
    {
        Cargar("Nivel1");
        Assert.False(Visible("PanelGameOver"));
        Program.Linea("50");
        Program.Linea("click GameOver");
        Assert.True(Visible("PanelGameOver"));
        Program.Linea("click Restart");
        Assert.False(Visible("PanelGameOver"));
        Assert.Equal(6, Vidas());
        Assert.Equal("2000", De<Text>("Tiempo").text);
        Assert.NotNull(Buscar("Gato"));
    }

    [Fact]
    public void Pausa_congela_el_juego_reanuda_vuelve_al_menu_y_sale()
    {
        Cargar("Nivel1");
        Program.Linea("Escape");
        Assert.True(Visible("PanelPausa"));
        Vector3 gato = Posicion("Gato"), minion = Posicion("Minion");
        string tiempo = De<Text>("Tiempo").text;
        // Once paused, the engine skips FixedUpdate and physics and deltaTime is 0, so nothing
        // moves and the clock stands still.
        Program.Linea("50 RightArrow");
        Assert.Equal(gato.x, Posicion("Gato").x);
        Assert.Equal(minion.x, Posicion("Minion").x);
        Assert.Equal(tiempo, De<Text>("Tiempo").text);
        Program.Linea("Escape");
        Assert.False(Visible("PanelPausa"));
        Program.Linea("50 RightArrow");
        Assert.NotEqual(gato.x, Posicion("Gato").x);
        Assert.NotEqual(tiempo, De<Text>("Tiempo").text);
        Program.Linea("Escape");
        Program.Linea("click Reanudar");
        Assert.False(Visible("PanelPausa"));
        Assert.Equal(1f, Time.timeScale);
        Program.Linea("click SalirJuego");
        Assert.Contains("Saliendo del juego", consola.ToString());
        Assert.True(Application.quitRequested);
        Application.quitRequested = false;
        // Pausing again checks that going back to the menu restores timeScale and clears the
        // static pause flag, which outlives the scene.
        Program.Linea("Escape");
        Program.Linea("click CargarMenu");
        Assert.Equal("MenuPrincipal", SceneManager.activeScene);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(MenuPausaScript.JuegoPausado);
    }

    [Fact]
    public void Enemigos_patrullan_y_el_minion_solo_mira_cada_150_frames()
    {
        Cargar("Nivel1");
        float izquierda = 99, derecha = 0, abajo = 99, arriba = 0;
        // The loop starts at frame 2 because Cargar already ran frame 1.
        for (int frame = 2; frame <= 300; frame++)
        {
            Program.Linea("");
            // pasó moveRange hace rato, pero no mira hasta el frame 151
            if (frame == 149) Assert.True(De<Rigidbody2D>("Minion").velocity.x < 0 && Posicion("Minion").x < 12);
            if (frame == 152) Assert.True(De<Rigidbody2D>("Minion").velocity.x > 0);
            float x = Posicion("MinionNew").x, escala = Buscar("MinionNew").transform.localScale.x;
            if (x < 20) Assert.True(escala < 0);
            if (x > 24) Assert.True(escala > 0);
            izquierda = Math.Min(izquierda, x);
            derecha = Math.Max(derecha, x);
            abajo = Math.Min(abajo, Posicion("Viggie").y);
            arriba = Math.Max(arriba, Posicion("Viggie").y);
        }
        // MinionNew patrols 2 to either side of x 22, between 20 and 24. Viggie starts at y 2 and
        // goes 1.2 down and 2 up, from about 0.8 to 4.
        Assert.InRange(izquierda, 19.9f, 20f);
        Assert.InRange(derecha, 24f, 24.1f);
        Assert.InRange(abajo, 0.7f, 0.8f);
        Assert.InRange(arriba, 4f, 4.1f);
    }

    [Fact]
    public void Pisar_al_pinguier_lo_cambia_por_su_humo_que_se_va()
    {
        Cargar("Nivel1");
        Assert.False(Visible("Humo"));
        // Placed at y 2 above the penguin enemy, the cat falls onto it.
        Mover("Gato", Posicion("MinionNew").x, 2);
        Hasta(() => !Visible("MinionNew"));
        Assert.True(Visible("Humo"));
        Assert.Equal(Posicion("MinionNew").x, Posicion("Humo").x);
        Assert.Equal("Muerte Enemigo", De<Animator>("Humo").state);
        Assert.Equal(6, Vidas());
        // The smoke is still visible 20 frames (0.4 s) later and is gone 10 frames after that.
        Program.Linea("20");
        Assert.True(Visible("Humo"));
        Program.Linea("10");
        Assert.Null(Buscar("Humo"));
    }

    #endregion
}
