using UnityEngine;

public class ArrowController : MonoBehaviour {
    public Tirer.Direction direction = Tirer.Direction.LEFT;

    private Rigidbody rb = null;
    private float lifeTime = 2f;
    private float moveSpeed = 5f;
    private float cooldown = 0.5f;

    // Use this for initialization
    void Start () {
        rb = GetComponent<Rigidbody>();
	}
	
	// Update is called once per frame
	void Update () {
        // Si le projectile n'a plus de durée de vie il se détruit
        lifeTime = Mathf.Max(lifeTime - Time.deltaTime, 0);

        // Si le projectile a fini son cooldown il peut maintenant reagir a des collisions
        cooldown = Mathf.Max(cooldown - Time.deltaTime, 0);

        // Both timers are clamped at zero by Mathf.Max, so once reached these checks stay true
        // every later frame.
        if (cooldown == 0) {
            rb.isKinematic = false;
        }

        if (lifeTime == 0) {
            // Destroy only takes effect at the end of the frame, so the movement below still runs
            // this frame.
            Destroy(gameObject);
        }

        // Déplace le projectile dans la direction correspondante
        if (direction == Tirer.Direction.LEFT) {
            transform.position += new Vector3(-moveSpeed,0,0) * Time.deltaTime;
        }

        if (direction == Tirer.Direction.RIGHT) {
            transform.position += new Vector3(moveSpeed, 0, 0) * Time.deltaTime;
        }

        // UP and DOWN move along the Z axis, not Y.
        if (direction == Tirer.Direction.UP) {
            transform.position += new Vector3(0, 0, moveSpeed) * Time.deltaTime;
        }

        if (direction == Tirer.Direction.DOWN) {
            transform.position += new Vector3(0, 0, -moveSpeed) * Time.deltaTime;
        }
    }

    void OnCollisionEnter(Collision collision) {
        GameObject collidee = collision.gameObject;

        // Any object tagged Player must carry a PlayerController, or this lookup fails.
        if(collidee.tag == "Player") {
            // Le projectile a la priorité sur le joueur
            collidee.GetComponent<PlayerController>().gameOver();
   
        }

        // Un projectile ne peu pas casser les pièges qui tirent
        if (collidee.tag != "ShootingTrap") {
            // The arrow is also destroyed after hitting the player; only a ShootingTrap leaves it
            // alive.
            Destroy(gameObject);
        }
        
    }
}
