using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class GestorSonidosScript : MonoBehaviour
{
    #region atributos
    // Para disponer de los sonidos se debe crear un atributo de tipo AudioClip, donde se cargará el archivo de sonido 
    public static AudioClip sonidoGolpeGato, sonidoSaltoGato, sonidoDisparoGato, sonidoMuerteGato, sonidoObtenerGalleta, sonidoRestartGato;
    /// <summary>
    /// Static and filled in Start, so PlaySonido called before any Start has run has no source to
    /// play through.
    /// </summary>
    private static AudioSource audioSrc;
    #endregion

    #region unity methods
    // Start is called before the first frame update
    void Start()
    {   
        //  Establecemos todos los sonidos requeridos para el juego
        sonidoGolpeGato = Resources.Load<AudioClip>("Miau");
        sonidoSaltoGato = Resources.Load<AudioClip>("Salto");
        sonidoDisparoGato = Resources.Load<AudioClip>("Piu");
        sonidoMuerteGato = Resources.Load<AudioClip>("MiauEcho");
        sonidoRestartGato = Resources.Load<AudioClip>("Muerte");
        sonidoObtenerGalleta = Resources.Load<AudioClip>("GalletaObtenida");

        // Establecemos el audioSource de clase para manejar la reproducción de sonidos
        audioSrc = GetComponent<AudioSource>();
        audioSrc.volume = 0.08f;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    #endregion

    #region methods

    // Reproducimos un sonido diferente de acuerdo a las circunstancias en las que se invoca
    public static void PlaySonido(string clip){ 
        // Each case sets the shared volume before playing, since the jump clip lowers it to 0.03
        // and the rest expect 0.08.
        switch(clip){
            case "golpe":
                audioSrc.volume = 0.08f;
                audioSrc.PlayOneShot(sonidoGolpeGato);
                break;
            case "galleta":
                audioSrc.volume = 0.08f;
                audioSrc.PlayOneShot(sonidoObtenerGalleta);
                break;
            case "salto":
                audioSrc.volume = 0.03f;
                audioSrc.PlayOneShot(sonidoSaltoGato);
                break;
            case "tiro":
                audioSrc.volume = 0.08f;
                audioSrc.PlayOneShot(sonidoDisparoGato);
                break;
            case "muerte":
                audioSrc.volume = 0.08f;
                audioSrc.PlayOneShot(sonidoMuerteGato);
                break;
            case "restart":
                audioSrc.volume = 0.08f;
                audioSrc.PlayOneShot(sonidoRestartGato);
                break;
            // A name not listed here plays nothing.
        }
    }

    #endregion

}
