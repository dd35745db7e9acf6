using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class GameOverScript : MonoBehaviour
{
    /**
    Clase encargada de controlar el fin del juego
    */

    public static bool JuegoAcabado;

    /// <summary>
    /// Start hides this panel, so it must be assigned in the inspector or Start throws.
    /// </summary>
    [SerializeField]
    public GameObject menuGameOverUI;

    // Sefija la escena a la cual se debe redirigir luego de completar el request de repetir nivel
    [SerializeField]
    public string escenaRepetir = "Nivel1";

    // Start is called before the first frame update
    void Start()
    {
        // The flag is static and outlives a scene load, so it is cleared here to keep a new scene
        // from opening on the game-over screen.
        JuegoAcabado=false; //se fija el estado del juego en false, se establece el juego en funcionamiento
        menuGameOverUI.SetActive(false); //se desactiva el menú de fin de juego

    }

    // Update is called once per frame
    void Update()
    {
        if (JuegoAcabado){ //se comprueba el estado del juego
            CargarPantallaMuerte(); // se carga el menú de fin de juego
            // Clearing the flag after showing the menu keeps this from running again on every
            // frame.
            JuegoAcabado = false; // se cambia el estado
        }
    }

    /// <summary>
    /// Static so scripts holding no reference, like the cat and the timer, can end the game; the
    /// panel appears on the next Update.
    /// </summary>
    public static void AcabarJuego(){ 
        JuegoAcabado = true; // acabar el juego cambiando la variable
    }

    public void CargarPantallaMuerte(){
        menuGameOverUI.SetActive(true); // activar el menú de fin de juego
    }

    public void Restart(){
        SceneManager.LoadScene(escenaRepetir); // retornar a la escena a repetir
    }


}
