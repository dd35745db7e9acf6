using UnityEngine;

public class MinionScript : MonoBehaviour
{

    #region variables

    [SerializeField]
    private float moveSpeed = 3; //velocidad horizontal del minion

    private float dirX; //dirección horizontal del minion

    private float initPos; //posición inicial en x del minion

    [SerializeField]
    private float moveRange; //pasos del movimiento del minion a la derecha e izquierda

    private Rigidbody2D rb;  //cuerpo rígido del minion

    /// <summary>
    /// A counter in frames, not seconds, so the pause between direction checks varies with frame
    /// rate.
    /// </summary>
    private int framesToSkip; //número de frames que deb esperar el minion antes de volverse a mover, de esta forma se evitan las actualizaciones bruscas de velocidad dentro de un frame

    private bool facingRight = true; // bandera que indica hacia dónde está viendo el panda

    private Vector3 localScale; // localscale para hacer la inversión de la apariencia del panda
    #endregion

    #region unity methods
    // Start is called before the first frame update
    void Start()
    {
        this.localScale = transform.localScale; // se establece el localscale inicial
        rb = GetComponent<Rigidbody2D>();  // se obtiene el cuerpo rígido del personaje
        this.initPos = transform.position.x; // se inicializa la posición en x del personaje
        this.dirX = -1; // el personaje comienza viendo hacia la izquierda
        // About 150 frames pass between checks, so the minion can drift past moveRange before it
        // turns.
        this.framesToSkip = 150; // se esperan 150 frames para modificar la velocidad.
        //Esto es necesario para evitar la mala experiencia en juego generada por las transiciones de posición en velocidad negativa y positiva en un sólo frame, 
        //resultaban muy abruptas
    }

    // Update is called once per frame
    void Update()
    {
        if (this.framesToSkip > 0) { // si se debe esperar a volver a modificar la velocidad comprueba sólo variable
            this.framesToSkip--; // bajar el número de frames que quedan porbloqueado de la actualización de velocidad
        }
        else{
            ChangeDirectionVel(); // se invoca la función que se encarga de comprobar si se debe cambiar la velocidad del minion
            // The counter resets whether or not the direction changed.
            this.framesToSkip = 150; // se reestablece el número de frames a saltar antes de arreglar la velocidad
        }
    }

    void ChangeDirectionVel() {
        // funcioón encargada de comprobar si se debe cambiar la velocidad del minion
        if (System.Math.Abs (this.initPos - transform.position.x) > this.moveRange) { // se compara la posición actual en x con la posición inicial del minion
            // The sign is flipped outright, so if the minion is still outside the range at the
            // next check it flips again and can jitter at the edge.
            if (dirX > 0) { //En caso que se esté iterando por encima de los pasos establecidos a la derecha (> 0) => invertir la dirección de la velocidad
                dirX = -1;
            }
            else{ //En caso que se esté iterando por encima de los pasos establecidos a la izquierda (< 0) => invertir la dirección de la velocidad
                dirX = 1;
            }
        }
    }


    void FixedUpdate()
    {
        rb.velocity = new Vector2 (dirX * moveSpeed, rb.velocity.y ); // actualizar la velocidad en el cuerpo rígido del personaje

    }

    void LateUpdate() {
        CheckWhereToFace(); //llama al método que se encarga de voltear la apariencia del panda
    }

    void CheckWhereToFace() { //método que se encarga de comprobar la movilidad del panda para definir hacia dde está mirando
        if (dirX > 0) {
            facingRight = false; // se comprueba si la velocidad de movimiento de la panda es mayor que cero, sólo en ese caso puede estar viendo a la derecha, se modifica la bandera
        }
        else{
            if (dirX < 0) {
                facingRight = true; // se comprueba si la velocidad de movimiento de la panda es menor que cero, sólo en ese caso puede estar viendo a la izquierda, se modifica la bandera
            }
        }

        if (((facingRight) && (localScale.x < 0)) || (!facingRight && localScale.x > 0)) {
            localScale.x *= -1; // si se modificó la bandera de facingRight, entonces el panda debe estar mirando en la dirección contraria => la escala se modifica a -escala (escala * -1)
        }

        transform.localScale = localScale; // se le aplica la transformación efectuada
    }

    #endregion
}
