using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class MenuPrincipalScript : MonoBehaviour
{
    /**
    Clase encargada de controlar el menú principal
    */

    [SerializeField]
    public GameObject menuPrincipal;

    [SerializeField]
    public GameObject menuTutorial;

    /// <summary>
    /// Always starts at "Nivel1", whatever level was reached before.
    /// </summary>
    public void Jugar(){
        SceneManager.LoadScene("Nivel1"); // cuando se inicia el juego, se ejecuta este método para arrancar en la escena 1

    }
    public void SalirJuego(){
        Debug.Log("Saliendo del juego"); //esto no aplica online
        Application.Quit(); // cierra el juego

    }

    public void MostrarTutorial(){
        // The two panels are toggled together so only one is visible at a time.
        menuPrincipal.SetActive(false); //cuando el jugador acciona el botón de tutorial, esconde el menú principal
        menuTutorial.SetActive(true); // y muestra la interfaz de tipo tutorial
    }

    public void MostrarMenuPrincipal(){
        menuPrincipal.SetActive(true); //cuando el jugador acciona el botón de menú principal, muestra el menú principal
        menuTutorial.SetActive(false); // y esconde la interfaz de tipo tutorial
    }


}
