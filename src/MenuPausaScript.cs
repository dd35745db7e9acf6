using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class MenuPausaScript : MonoBehaviour
{
    
    /// <summary>
    /// Static, so its value carries over into the next scene; CargarMenu clears it before leaving.
    /// </summary>
    public static bool JuegoPausado;

    [SerializeField]
    public GameObject menuPausaUI;

    void Update()
    {
        // Escape toggles pause, so one key both opens and closes the menu.
        if (Input.GetKeyDown(KeyCode.Escape)){ //comprueba la tecla de esc en juego para mostrar el men´ de pausa
            if (JuegoPausado){
                Reanudar(); // si venía de pausado, entonces entra en modo reanudar
            }
            else{
                Pausar(); // de lo contrario, se pasa a modo pausa del juego
            }
        }
    }

    public void Reanudar(){ 
        menuPausaUI.SetActive(false); //desactive el menú de pausa
        Time.timeScale = 1f; // se reanuda el flujo del juego
        JuegoPausado = false; // bandera para indicar que el juego está andando
    }

    void Pausar(){
        menuPausaUI.SetActive(true); // active el menú de pausa
        // A time scale of zero stops physics and Time.time, which also freezes the countdown in
        // TimerScript.
        Time.timeScale = 0f; //se pausa el flujo del cronómetro lógico del juego
        JuegoPausado = true; // bandera para indicar que el juego está pausado
    }

    public void CargarMenu(){ 
        // The time scale is global and survives a scene load, so it is restored here or the main
        // menu would open frozen.
        Time.timeScale = 1f; // se reanuda el flujo del juego
        JuegoPausado = false; // bandera para indicar que el juego ya no está pausado
        SceneManager.LoadScene("MenuPrincipal"); // se accede a la escena del menú principal
    }

    public void SalirJuego(){
        Debug.Log("Saliendo del juego"); //con la salida online no se usa
        // Quit only closes a built player; in the editor or on the web only the log line shows.
        Application.Quit(); //sale del juego
    }

    
}
