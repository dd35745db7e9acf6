/*
 * Pages through tutorial objects with a 1-based counter whose page sits at index paginaActual - 1,
 * showing each arrow button only while a move stays within pages 1 to 4.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class ReglasMenu : MonoBehaviour
{
    private int paginaActual = 1;
    [SerializeField]
    public GameObject menuPrincipal;

    [SerializeField]
    public GameObject menuTutorial;

    [SerializeField]
    public GameObject botonAnterior;

    [SerializeField]
    public GameObject botonSiguiente;

    [SerializeField]
    private GameObject[] paginas;


    void Start()
    {
        botonAnterior.SetActive(false);  //por defecto el anterior no aparece porque es la primera página
        
    }

    public void MostrarMenuPrincipal(){
        menuPrincipal.SetActive(true); //boton para regresar
        menuTutorial.SetActive(false);
    }

    /// <summary>
    /// From page 1 this hides paginas[0], shows paginas[1] and sets the counter to 2, so paginas
    /// needs at least four entries.
    /// </summary>
    public void paginaSiguiente() {
        paginas[paginaActual - 1].SetActive(false);
        paginas[paginaActual].SetActive(true);
        paginaActual += 1;
 
        if (paginaActual > 1) {
            botonAnterior.SetActive(true);
        }
        if (paginaActual == 4) {
            botonSiguiente.SetActive(false);
        }
    }


     /// <summary>
     /// From page 3 this hides paginas[2] and shows paginas[1]; hiding botonAnterior at page 1
     /// keeps index paginaActual - 2 at zero or above.
     /// </summary>
     public void paginaAnterior() {
        paginas[paginaActual - 1].SetActive(false);
        paginas[paginaActual - 2].SetActive(true);
        paginaActual -= 1;
        if (paginaActual < 4) {
            botonSiguiente.SetActive(true);
        }
        if (paginaActual == 1) {
            botonAnterior.SetActive(false);
        }
     }

}
