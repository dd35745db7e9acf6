using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using System;

public class GalletaTransporteScript : MonoBehaviour
{
    
    #region atributos

    // necesitamos cierta cantidad de galletas para pasar del nivel
    [SerializeField]
    private int galletasNecesarias = 39;

    // necesitamos un contenedor de tipo panel con algunos componentes visuales (ej: texto) indicando el estado de las galletas
    [SerializeField]
    private GameObject contenedorPasoNivel;

    // certificar qué tengo la cantidad de galletas necesarias
    private bool isGalletasCompletas;

    // texto visual que se debe desplegar cuando el nyan se encuentre en el fin del nivel
    [SerializeField]
    private Text letreroPasoNivel;

    //frase a desplegar cuando tengamos la cantidad de galletas necesarias 
    [SerializeField]
    private string frasePasoNivel = "Estamos listos para viajar!";

    // escena a pasar cuando tengamos las galletas completas
    [SerializeField]
    private string escenaPaso = "Nivel3";

    #endregion

    #region métodos unity

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // The check runs before the tag test, so any trigger entering refreshes the flag, not just
        // the cat.
        isGalletasCompletas = galletasNecesarias <= PuntajeScript.puntaje;

        if (col.gameObject.tag.Equals("Nyan"))
        {
            if (isGalletasCompletas) { // verificamos que tengamos las galletas necesarias para cambiar de nivel
                letreroPasoNivel.text = frasePasoNivel;
                StartCoroutine(PasoEscena());
            }
            else{   // si no tengo las galletas necesarias se desplega un mensaje indicando cuántas galletas me faltan para poder pasar el nivel
                // The missing count is needed minus score; with 39 needed and 12 collected it
                // reads "Necesitas 27 Galletas para viajar".
                letreroPasoNivel.text = "Necesitas " + (galletasNecesarias - PuntajeScript.puntaje).ToString() + " Galletas para viajar";
            }
        }
        // This runs for any collider that enters, so the panel is shown even when a non-cat object
        // touches the trigger.
        StartCoroutine(DesplegarLetrero());
    }

    #endregion

    #region métodos
    IEnumerator DesplegarLetrero()
    {
        // Each entry starts its own coroutine, so an earlier one can hide the panel while a later
        // one is still counting down.
        contenedorPasoNivel.SetActive(true);
        yield return new WaitForSeconds(5);
        contenedorPasoNivel.SetActive(false);
    }

    IEnumerator PasoEscena()
    {
        // The two-second wait gives the message time to be read before the scene changes.
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene(escenaPaso);
    }
    #endregion

}
