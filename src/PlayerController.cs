/*
 * Controls the player character with a program that, by default, moves up while the up arrow is
 * held. Each physics step with editing off, the move flags and displacement are reset, the program
 * runs, the move methods it triggers fill movement and the flags, the body moves once, the
 * animator's IsMoving follows the displacement, and the child model is turned to face the move.
 * Falling below y = -30 calls gameOver, which resets position, velocity and rotation and hands the
 * program text to GameManager.setEditing.
 */
using UnityEngine;

public class PlayerController : GeneralComponent
{
    private GameObject player;
    private Animator animator;
    public float moveSpeed = 5;

    private Vector3 movement = new Vector3(0, 0, 0);
    private float actualTime = 0;
    private int burried = 0;
    private bool movesLeft = false;
    private bool movesUp = false;
    private bool movesDown = false;
    private bool movesRight = false;

    private Vector3 startingPosition;
    private StartingInstruction startingInstruction;

    private Rigidbody rb;

    // Use this for initialization
    void Start()
    {
        // Child 0 holds the animated model; facing is applied to it instead of the physics root.
        this.animator = this.transform.GetChild(0).GetComponent<Animator>();
        this.player = this.transform.GetChild(0).gameObject;
        // This initial 45° matches the final +45° that rotatePlayer adds to every facing.
        this.player.transform.Rotate(new Vector3(0, 45, 0));
        this.rb = GetComponent<Rigidbody>();
        this.startingPosition = this.transform.position;
        startingInstruction = new StartingInstruction(new If(new BoutonEnfonce(KeyCode.UpArrow), new Bouger(Bouger.Direction.UP, this), null, new EndingInstruction()));
    }

    void FixedUpdate()
    {
        if (!GameManager.Instance.isEditing)
        {
            this.movement = new Vector3(0, 0, 0);
            movesLeft = false;
            movesUp = false;
            movesDown = false;
            movesRight = false;

            startingInstruction.execute();
            rb.MovePosition(transform.position + movement);
            // A zero vector means no move method ran this step or opposite moves cancelled, e.g.
            // left (-1,0,1) plus right (1,0,-1).
            this.animator.SetBool("IsMoving", movement != new Vector3(0, 0, 0));
            this.rotatePlayer();
            this.actualTime += Time.deltaTime;
        }
        if (this.transform.position.y < -30)
        {
            gameOver();
        }
    }

    public void gameOver()
    {
        this.transform.position = this.startingPosition;
        this.rb.velocity = new Vector3(0, 0, 0);  // In case we were in the middle of a jump when we died
        this.transform.rotation = Quaternion.identity;
        // Same call a right-click makes, passing the current program text and this component.
        GameManager.Instance.setEditing(this.startingInstruction.toCode(), this);
    }



    public override void moveLeft()
    {
        movement += new Vector3(-1, 0, 1) * moveSpeed * Time.deltaTime;
        movesLeft = true;
    }

    public override void moveUp()
    {
        movement += new Vector3(1, 0, 1) * moveSpeed * Time.deltaTime;
        movesUp = true;
    }

    public override void moveRight()
    {
        movement += new Vector3(1, 0, -1) * moveSpeed * Time.deltaTime;
        movesRight = true;
    }

    public override void moveDown()
    {
        movement += new Vector3(-1, 0, -1) * moveSpeed * Time.deltaTime;
        movesDown = true;
    }

    public override void shoot(Tirer.Direction d)
    {

    }

    public override bool isBurried()
    {
        return this.burried > 0;
    }

    public override int getActualTime()
    {
        return (int)this.actualTime;
    }

    public void OnMouseOver()
    {
        if (!GameManager.Instance.isEditing && Input.GetMouseButtonDown(1))
        {
            GameManager.Instance.setEditing(this.startingInstruction.toCode(), this);
            Debug.Log("pouet");
        }
    }

    public override void setStartingInstruction(StartingInstruction s)
    {
        this.startingInstruction = s;
    }

    public void OnCollisionEnter(Collision collision)
    {
        GameObject collider = collision.gameObject;
        if (collider.tag == "Trophy")
        {
            Destroy(collider);
        }
        if (collider.transform.position.y > this.transform.position.y)
        {
            this.burried++;
        }
    }

    public void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.transform.position.y > this.transform.position.y)
        {
            this.burried--;
        }
    }

    /// <summary>
    /// Sets the model's yaw absolutely by rotating by the difference from its current angle: left
    /// 270, right 90, up 0, down 180, combined with up or down by ±45, then any move adds 45. For
    /// example left plus up gives 270 + 45 + 45 = 360, the same facing as 0. Left wins over right
    /// when both are set, and with no flags the model keeps its last facing.
    /// </summary>
    private void rotatePlayer()
    {
        if (movesLeft)
        {
            player.transform.Rotate(new Vector3(0, 270 - player.transform.rotation.eulerAngles.y, 0));
            if (movesUp)
            {
                player.transform.Rotate(new Vector3(0, 45, 0));
            }
            else if (movesDown)
            {
                player.transform.Rotate(new Vector3(0, -45, 0));
            }
        }
        else if (movesRight)
        {
            player.transform.Rotate(new Vector3(0, 90 - player.transform.rotation.eulerAngles.y, 0));
            if (movesUp)
            {
                player.transform.Rotate(new Vector3(0, -45, 0));
            }
            else if (movesDown)
            {
                player.transform.Rotate(new Vector3(0, 45, 0));
            }
        }
        else if (movesUp)
        {
            player.transform.Rotate(new Vector3(0, -player.transform.rotation.eulerAngles.y, 0));
        }
        else if (movesDown)
        {
            player.transform.Rotate(new Vector3(0, 180 - player.transform.rotation.eulerAngles.y, 0));
        }
        if (movesUp || movesDown || movesLeft || movesRight)
        {
            player.transform.Rotate(new Vector3(0, 45, 0));
        }
    }
}
