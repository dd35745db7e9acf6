using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class PuntajeScript : MonoBehaviour
{

    #region variables públicas
    /* Aquí implementamos variables publicas que almacenan el puntaje del nyan cat*/
    public static int puntaje;

    [SerializeField]
    private int galletasMaximas = 39; // variable para inicializar el estado del contador de las galletas disponibles en el nivel
    #endregion

    #region variables privadas
    /* Aquí implementamos variables privadas que serán utilizadas de forma interna*/
    private Text puntajeLetrero;
    #endregion

    #region métodos unity

    // Start is called before the first frame update
    void Start()
    {
        puntajeLetrero = GetComponent<Text>(); // se asigna el texto con la variable puntajeLetrero de tipo Text
        // Score is static and shared with the cookies and the level exit; it resets only when this
        // Start runs.
        puntaje = 0; // se inicializa el puntaje que tiene el nyan cat
    }

    // Update is called once per frame
    void Update()
    {
        // Shows as "x12/39"; galletasMaximas only sets the label and is not the same field as
        // GalletaTransporteScript's galletasNecesarias.
        puntajeLetrero.text = "x" + puntaje.ToString() + "/" + galletasMaximas.ToString(); // casteo a cadena del puntaje obtenido por el gato
    }

    #endregion

}
