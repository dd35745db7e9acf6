using UnityEngine;

public class ViggieScript : MonoBehaviour
{
    [SerializeField]
    private float moveSpeed = 3; //velocidad vertical del viggie

    private float dirY; //dirección vertical del viggie

    private float initPos; //posición inicial en y del viggie

    [SerializeField]
    private float moveRangeUp; //extensión de movimiento hacia arriba en y

    [SerializeField]
    private float moveRangeDown; //extensión de movimiento hacia abajo en y

    private Rigidbody2D rb; //cuerpo rígido del viggie

    void Start()
    {
        rb = GetComponent<Rigidbody2D>(); //controlador del cuerpo del viggie
        this.initPos = transform.position.y; // se establece la posición inicial del viggie
        this.dirY = 1; // es la dirección en la que se moverá por completo el viggie, que comienza hacia arriba
    }

    // Update is called once per frame
    void Update()
    {
        // moveRangeDown and moveRangeUp are distances below and above initPos.
        if (transform.position.y < initPos - moveRangeDown) { // la pos actual es menor al límite inferior, se debe cambiar la dirección de movimiento
            this.dirY = 1; // viene hacia arriba
        }
        else{
            if (transform.position.y > initPos + moveRangeUp) { // comprueba que su posición no está llegando demasiado arriba
                this.dirY = -1;
            }
            
        }
        
    }

    void FixedUpdate()
    {
        // Horizontal speed is kept, so only the vertical motion is driven here.
        rb.velocity = new Vector2 (rb.velocity.x, dirY * moveSpeed ); //mover su cuerpo en vertical
    }
}
