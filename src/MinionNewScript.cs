using UnityEngine;

public class MinionNewScript : MonoBehaviour
{
    #region variables
    [SerializeField]
    private float moveSpeed = 3; //velocidad horizontal del minion

    /// <summary>
    /// Only the sign matters: velocity is dirX times moveSpeed.
    /// </summary>
    private float dirX; //dirección horizontal del minion

    private float initPos; //posición inicial en x del minion

    [SerializeField]
    private float moveRangeLeft; //distancia del movimiento izquierdo del minion

    [SerializeField]
    private float moveRangeRight; //distancia del movimiento derecho del minion

    private Rigidbody2D rb; //cuerpo rígido del minion

    private bool facingRight = true; //bandera para indicar hacia donde está viendo el pingüier, comienza mirando a la derecha

    private Vector3 localScale; //localscale para hacer la inversión de la apariencia del pingüier

    [SerializeField]
    private MuerteScript HumoMuerte; //atributo que genera la animación de muerte de los enemigos
    #endregion

    #region métodos unity

    // Start is called before the first frame update
    void Start()
    {
        
        this.localScale = transform.localScale; //localscale inicial del personaje
        rb = GetComponent<Rigidbody2D>(); //controlador del cuerpo del personaje
        this.initPos = transform.position.x; // se establece la posición inicial del minion
        this.dirX = -1; // es la dirección en la que se moverá por completo el pingüier, que comienza hacia la izquierda
        
    }

    // Update is called once per frame
    void Update()
    {
        // The direction flips only once the minion has gone past a limit, so it overshoots
        // slightly before turning back.
        if (transform.position.x < initPos - moveRangeLeft) { // se compara la posición actual en x con el límite izquierdo del minion
            //Invertir la dirección de movimiento inmediatamente si se está pasando el rango de movimiento a la izquierda del pingüier
            dirX = 1; // el pingüier se devuelve y se mueve hacia la derecha nuevamente
        }
        else{
            if (transform.position.x > initPos + moveRangeRight) { // se compara la posición actual en x con el límite derecho del minion
                //Invertir la dirección de movimiento inmediatamente si se está pasando el rango de movimiento a la derecha del pingüier
                dirX = -1; // se le indica al pingüier que debe comenzar a moverse hacia la izquierda
            }
            
        }
    }

    void FixedUpdate()
    {
        rb.velocity = new Vector2 (dirX * moveSpeed, rb.velocity.y ); // cambiamos la velocidad del minion directamente en el cuerpo rígido

    }

    void LateUpdate() {
        CheckWhereToFace(); //llama al método que se encarga de voltear la apariencia del panda
    }

    void CheckWhereToFace() { //método que se encarga de comprobar la movilidad del panda para definir hacia dde está mirando
        if (dirX > 0) {
            // A positive dirX sets facingRight to false, so this flag is the reverse of the
            // heading; the sprite art is drawn to suit that.
            facingRight = false; // se comprueba si la velocidad de movimiento de la panda es mayor que cero, sólo en ese caso puede estar viendo a la derecha, se modifica la bandera
        }
        else{
            if (dirX < 0) {
                facingRight = true; // se comprueba si la velocidad de movimiento de la panda es menor que cero, sólo en ese caso puede estar viendo a la izquierda, se modifica la bandera
            }
        }

        // The scale sign is only flipped when it disagrees with the flag, so calling this every
        // frame leaves it steady.
        if (((facingRight) && (localScale.x < 0)) || (!facingRight && localScale.x > 0)) {
            localScale.x *= -1; // si se modificó la bandera de facingRight, entonces el pingüier debe estar mirando en la dirección contraria => la escala se modifica a -escala (escala * -1)
        }

        transform.localScale = localScale; // se le aplica la transformación efectuada
    }


void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag.Equals("ContactoMuerte"))
        {
            // Disabling stops this object's Update and FixedUpdate; the smoke follows its last
            // position.
            gameObject.SetActive (false); // cuando colisione con el personaje principal, el minión se desactiva y desaparece
            // HumoMuerte must be assigned, or this call throws after the minion is already hidden.
            HumoMuerte.GenerarHumo(); // genera la animación de muerte nla posición dónde estaba el enemigo
        }
    }

    #endregion
}
