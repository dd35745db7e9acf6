using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class GestorMusicaScript : MonoBehaviour
{
    public static AudioClip musicaPrincipal;
    /// <summary>
    /// Static so PlayMusica can be called without an instance; it stays null until Start has run on
    /// some instance.
    /// </summary>
    private static AudioSource audioSrc;

    #region unity methods

    // Start is called before the first frame update
    void Start()
    {   
        // cargamos el archivo de audio a nuestro componente de tipo AudioClip
        musicaPrincipal = Resources.Load<AudioClip>("MenuPrincipal");

        // inicializamos nuestro componente de tîpo AudioSource
        audioSrc = GetComponent<AudioSource>();
        
        // ajustamos el volumen en caso de que por u otra razón se haya modificado
        audioSrc.volume = 0.08f;
        PlayMusica(); // reproducimos la música del menú principal
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    #endregion

    #region methods

    // Reproducir la música de nuestro menú principal
    public static void PlayMusica(){
        audioSrc.volume = 0.08f;
        // PlayOneShot does not stop earlier clips, so repeated calls overlap the music.
        audioSrc.PlayOneShot(musicaPrincipal);
    }

    #endregion


}
