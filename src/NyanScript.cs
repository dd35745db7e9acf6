using UnityEngine;
using System.Collections;

public class NyanScript : MonoBehaviour
{
    #region variables
    
    private Rigidbody2D nyanRB;  //Rigibody del nyan cat
    public float maxVelocidad; //velocidad máxima del personaje
    private Animator nyanAnim; // manejador de las animaciones del nyan
    private bool enSuelo; // bandera para controlar si estoy sobre la plataforma o por encima
    public LayerMask capaSuelo; //indicar en unity qué tanto vale la capa del suelo
    public Transform chequearSuelo; //comprobar la ubicación del suelo, es en qué posición se encuentra actualmente
    private float chequearRadioSuelo = 0.2f; // distancia desde la que se comprueba que el nyan cat está cerca del suelo
    public float poderSalto; // fuerza de salto en y con la que se lanza el pj
    private SpriteRenderer nyanRender; // Renderer de la imagen que se maneja, está implementado para modificar la orientación de la imagen
    private bool voltearNyan  = true; //bandera para manejar la orientación del rainbow trail del nyan
    private bool puedeMover = true; // flag de control de variables durante la interacción, inicialmente el nyan puede moverse

    [SerializeField]
    private GameObject[] vidas; // Vidas del nyan cat, mintra más grande, más vida le queda

    private bool esInvencible; //Estado del nyan en el que es imperturbable a los obstáculos y enemigos

    [SerializeField]
    private GameObject[] objetosPantalla; //contenedores de elementos en la pantalla para que desaparezcan cuando muere

    private int numVidas; //número de vidas para que el nyan permanezca en juego
    #endregion

    #region métodos unity

    // Start is called before the first frame update
    void Start()
    {
        //Íniciamos número de vidas del nyan cat y mostramos el estado actual
        numVidas = vidas.Length;
        // The life icons stand for lives, so numVidas equals vidas.Length and each icon is indexed
        // by the life it stands for.
        foreach (GameObject vida in vidas)
        {
            vida.SetActive(true);
        }

        // The restart sound depends on GestorSonidosScript having run Start first, or its audio
        // source is still unset.
        GestorSonidosScript.PlaySonido("restart");
        //Comenzamos con los controladores de los diferentes componentes visuales del nyan cat
        nyanRB = GetComponent<Rigidbody2D>();
        nyanRender = GetComponent<SpriteRenderer>();
        nyanAnim = GetComponent<Animator>();
        
    }

    // Update is called once per frame
    void Update()
    {
        if (puedeMover) {
            if (enSuelo && Input.GetAxis("Jump") > 0) // si estoy en el suelo y presiono la tecla de salto
            {
                GestorSonidosScript.PlaySonido("salto");
                nyanAnim.SetBool("enSuelo", false); // cambio enSuelo a falso porq voy a saltar
                // Clearing vertical speed first makes every jump reach the same height whether the
                // cat was rising or falling.
                nyanRB.velocity = new Vector2(nyanRB.velocity.x, 0); // cambiar la velocidad para que el salto siempre sea el mismo indiferente de la velocidad en x
                nyanRB.AddForce(new Vector2(0, poderSalto), ForceMode2D.Impulse); //ForceMode2d.Impulse a la velocida de la actualización de un frame inmediatamente
                enSuelo = false; // actualizar la variable porque estoy en el aire
            }
        }
       // The ground check runs every frame after the jump input, so enSuelo set to false above
       // holds only until this line.
       enSuelo = Physics2D.OverlapCircle(chequearSuelo.position,chequearRadioSuelo,capaSuelo ); // después de saltar comprueba si estoy sobre alguna plataforma (da falso)
       nyanAnim.SetBool("enSuelo",enSuelo );


       float mv = Input.GetAxis("Horizontal"); // obtener los indicadores horizontalesde movimiento, flechita izquierda o derecha
       if (mv == 0){ // sin movimiento y estática, incialmente no existo moviéndome
           nyanAnim.SetBool("isrunning", false); // no se corre
       }
       else{
           nyanAnim.SetBool("isrunning", true);
       }

       if (puedeMover) {
          
            if ((mv > 0) && (!voltearNyan)) { //comprueba si las variables me indican movimiento de izq a der
                voltear();
            }
            else{
                if ((mv < 0 ) && (voltearNyan)) { // comprueba si las varibales me indican movimiento de der a izq
                    voltear();
                }
            }

        // The horizontal speed is set, not added, so letting go of the keys stops the cat at once.
        nyanRB.velocity = new Vector2(mv * maxVelocidad, nyanRB.velocity.y); // actualizar la velocidad total del cuerpo rígido, manejado en componente legacy

        nyanAnim.SetFloat("VelMovimiento", Mathf.Abs(mv)); // setear la velocidad de la animación del movimiento del nyan en cada frame
        }
        else{
            // en caso que se detenga el movimiento porque el juego está pausado
            nyanRB.velocity = new Vector2(0, nyanRB.velocity.y);
            nyanAnim.SetFloat("VelMovimiento", 0 );
        }

       

    }

    #endregion

    #region métodos

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (!esInvencible) {
            if (collision.gameObject.tag.Equals("Minion") || collision.gameObject.tag.Equals("Viggie")) // por si colisiona con algún enemigo
            {
                
            // Each hit takes two lives; with an odd count numVidas goes negative and the index
            // below falls outside the array.
            for (var i = 0; i < 2; i++) // pierdo dos vidas cuando colisiono
            {
                
                    numVidas -=1;
                    vidas[numVidas].SetActive(false);
                    // Setting this here blocks a second collision in the same physics step before
                    // the coroutine starts.
                    esInvencible = true;
                    
            }

            nyanAnim.Play("Nyan Golpe");
            nyanAnim.SetBool("enSuelo", false); // cambio enSuelo a falso porq voy a saltar
            // Horizontal speed is reversed and vertical set to 6.5, then the same vector is
            // applied again as an impulse, so the bounce is the sum of both.
            nyanRB.velocity = new Vector2(-nyanRB.velocity.x, 6.5f); // cambiar la velocidad para que el salto siempre sea el mismo indiferente de la velocidad en x
            nyanRB.AddForce(new Vector2(nyanRB.velocity.x, 6.5f), ForceMode2D.Impulse); //ForceMode2d.Impulse a la velocida de la actualización de un frame inmediatamente
            enSuelo = false; // actualizar la variable porque estoy en el aire

            enSuelo = Physics2D.OverlapCircle(chequearSuelo.position,chequearRadioSuelo,capaSuelo ); // después de saltar comprueba si estoy sobre alguna plataforma (da falso)
            nyanAnim.SetBool("enSuelo",enSuelo );

            // The hit sound plays only if lives remain; otherwise GameOver plays the death sound.
            if (numVidas != 0)
            {
                GestorSonidosScript.PlaySonido("golpe");
            }

            if (numVidas <= 0)
            {
                GameOver();
            }
            
            // The coroutine starts even after GameOver has destroyed this object; Unity stops
            // coroutines on destroyed objects.
            StartCoroutine(Invulnerabilidad());
            
            }
        }
    }

    //método que sirve para dar algún tipo de tiempo de invulnerabilidad al obstáculo
    IEnumerator Invulnerabilidad(){
        esInvencible = true;
        // One second of immunity after each hit.
        yield return new WaitForSeconds(1f);
        esInvencible = false;
            
    }


    void OnTriggerEnter2D(Collider2D col)
    {
        // Falling onto the "LineaMuerte" trigger ends the game at once, whatever lives remain.
        if (col.gameObject.tag.Equals("LineaMuerte")) // por si cayó en el espacio voy a desaparecer
        {
            GameOver();
        }
    }

    /// <summary>
    /// voltearNyan and flipX are flipped together so they never disagree.
    /// </summary>
    void voltear(){

        voltearNyan = !voltearNyan; //cambiar el valor de la bandera para tener la orientación del nyan
        nyanRender.flipX = !nyanRender.flipX; //voltear la visualización del nyan
    }

    public void tooglePuedeMover(){
        // Each call flips the state, so calls must come in pairs or the lock stays reversed.
        this.puedeMover = !puedeMover; // se cambia el valor de puedeMover cada que termina la interacción en juego durante un momento
    }

    public void GameOver()
    {
        GestorSonidosScript.PlaySonido("muerte");
        //Acabar con el juego pasando el estado a muerto y eliminar los objetos de la pantalla
        for(var i=0;i<vidas.Length;i++)
        {
            vidas[i].SetActive(false);
        }

        foreach (GameObject objeto in objetosPantalla){
            objeto.SetActive(false);
        }
        GameOverScript.AcabarJuego();
        // The object is destroyed last, after every other cleanup step has been done.
        Destroy(gameObject);
    }

    #endregion
}
