using UnityEngine;
using System.Collections;

/** Script para el humo de muerte que se genera cuando mueren los pingüieres */
public class MuerteScript : MonoBehaviour
{

    #region variables

    [SerializeField]
    private GameObject MonstruoSeguido;  //enemigo al que sigue el humo
    private Animator animator;           // atributo que maneja la animación de la nube.
    #endregion

    void Start()
    {
        // Hiding the object in its own Start means the smoke is hidden again if it runs after
        // GenerarHumo has already activated it.
        gameObject.SetActive(false);    // se desactiva la nube de muerte para que no aparezca al iniciar el juego
        animator = GetComponent<Animator>(); // obtenermos la referencia a la animación
    }

    #region métodos unity
    // Update is called once per frame
    void Update()
    {
        // MonstruoSeguido must be set; a disabled target still has a position, so the smoke can
        // keep following it.
        transform.position = new Vector2(MonstruoSeguido.transform.position.x, MonstruoSeguido.transform.position.y); //el humo se queda en la posición del enemigo 
    }

    #endregion

    #region métodos

    public void GenerarHumo()
    {
        // The state is started before activation, since an Animator on an inactive object does not
        // play.
        animator.Play("Muerte Enemigo");    // reproducimos la animación de la nube de muerte
        gameObject.SetActive(true);         // con esto aparece
        StartCoroutine(VidaAnimacion());    // iniciamos la corutina de la muerte de la animación
    }

    IEnumerator VidaAnimacion(){
        // Half a second is assumed to cover the whole animation; a longer clip would be cut off.
        yield return new WaitForSeconds(0.5f);  // vida de nuestra próximmo objeto para darle tiempo que se reproduzca la animación
        // The smoke is destroyed, so each enemy's smoke can be used only once.
        Destroy(gameObject);                    // destruímos el objeto 
    }

    #endregion
}
