using System;
using UnityEngine;
using UnityEngine.UI;

/* Clase encargada de manejar el cronómetro */
public class TimerScript : MonoBehaviour
{
    #region variables
    private float startTime;  // temporizador

    public Text timerText;   // texto que indica una cuenta regresiva de tiempo

    [SerializeField]
    private int limiteTiempo = 2000; // tiempo asignado para realizar acciones

    private int limTiempo; // tiempo a desplegar en pantalla, se inicializa en el método start con limiteTiempo

    public GameOverScript GameOverScript; // script que acaba el juego cuando se lega al limite de tiempo

    [SerializeField]
    private GameObject Nyan; // gameobject del nyan cat

    [SerializeField]
    private GameObject[] objetosPantalla; // contenedor de todos los objetos en pantalla


    #endregion

    #region métodos unity

    // Start is called before the first frame update
    void Start()
    {
        // se comienza a medir el timepo de respuesta del usuario y el limite de tiempo se inicializa con la variable privada que se dispuso anteriormente
        startTime = Time.time;
        limTiempo = limiteTiempo;
    }

    // Update is called once per frame
    void Update()
    {
        float t = Time.time - startTime; // comprobar el tiempo que ha transcurrido en el juego

        // Elapsed time at one decimal with the dot dropped gives tenths: 12.3 s becomes "123".
        string decimas = t.ToString("f1", System.Globalization.CultureInfo.InvariantCulture).Replace(".",""); // variable de tipo string que maneja las décimas para el timer

        // The remaining tenths: with 2000 and 12.3 s elapsed the label shows "1877".
        int restante = limTiempo - int.Parse(decimas, System.Globalization.NumberStyles.AllowThousands, new System.Globalization.CultureInfo("en-au")); // resta de timepos: décimas que quedan, negativas si un frame largo pasó el cero

        if (0 <= restante){ // comprueba si restante es mayor a 0, significa que aún existe oportunidad de seguir jugando
            timerText.text = restante.ToString(); // mostrar los segundos en el texto actualizado en cada iteración
        }

        // The game ends once the countdown is at zero or below, even when a long frame skips
        // zero, and only while the cat is still there, so it ends a single time.
        if (restante <= 0 && Nyan)  // cuando se acaba el tiempo se cambia el estado del juego
        {
            GameOver();
        }

    }

    #endregion

    public void GameOver() // método que cambia el estado del juego a finalizado
    {
        GestorSonidosScript.PlaySonido("muerte"); // reproduce lsonido de muerte
        // The cat is destroyed directly, unlike NyanScript.GameOver, which also hides the life
        // icons.
        Destroy(Nyan); // Se destruye el gato
        GameOverScript.AcabarJuego(); // cambiar el flag para acabar el juego
        foreach (GameObject objeto in objetosPantalla) { // borrar todo en pantalla de la vista
            objeto.SetActive(false);
        }
    }
}
