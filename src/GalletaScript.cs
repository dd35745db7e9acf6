using UnityEngine;

/** script que controla el comportamiento de las galletas. Hace que las galletas se muevan de arriba a abajo como animación y las 
hace desaparecer cuando el nyan cat colisiona con ellas */
public class GalletaScript : MonoBehaviour
{
    #region variables
    private float dirY;

    private float initPos;

    private Rigidbody2D rb;
    #endregion
    
    #region métodos unity

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        this.initPos = transform.position.y;
        this.dirY = 1;

    }

    // Update is called once per frame
    void Update()
    {
        if (transform.position.y <= initPos) {
            this.dirY = 1;
        }
        else{
            // Above initPos + 0.3 the cookie turns down, and at or below initPos it turns up, so
            // it bobs over a band about 0.3 units tall starting at its spawn height.
            if (transform.position.y > initPos + 0.3) {
                this.dirY = -1;
            }
            
        }
        
    }

    void FixedUpdate()
    {
        // Only the vertical speed is driven here, at 0.75 units per second; horizontal velocity is
        // left to the physics body.
        rb.velocity = new Vector2 (rb.velocity.x, dirY * 0.75f );

    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Only the object tagged "Nyan" collects the cookie; other triggers pass through and leave
        // it in place.
        if (col.gameObject.tag.Equals("Nyan"))
        {
            GestorSonidosScript.PlaySonido("galleta");
            PuntajeScript.puntaje++;
            
            Destroy(gameObject);
        }
    }

    #endregion
}
