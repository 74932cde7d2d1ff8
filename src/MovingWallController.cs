/*
 * Moves a block under a small program: by default, while effect effectNumber is on, Bouger steps
 * in direction1 and direction2. Each physics step with editing off, it zeroes movement, runs the
 * program and applies whatever the move methods added to movement in one MovePosition. Right-click
 * shows the program in the code editor and setStartingInstruction swaps it.
 */
using UnityEngine;

public class MovingWallController : GeneralComponent
{

    public float moveSpeed = 5;

    private Vector3 movement = new Vector3(0, 0, 0);
    public bool IsProgged = true;
    public Bouger.Direction direction1;
    public Bouger.Direction direction2 = Bouger.Direction.UP;
    public int effectNumber;
    private StartingInstruction startingInstruction;

    private Rigidbody rb;
    private float actualTime = 0;
    private int burried = 0;
    private Vector3 startingPosition;


    // Use this for initialization
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        this.startingPosition = this.transform.position;
        if (this.IsProgged)
        {
            // Both Ifs test the same effect, so when it is on both Bouger steps run in the same
            // physics step.
            this.startingInstruction = new StartingInstruction(new If(new Effet(this.effectNumber), new Bouger(this.direction1, this), null, new If(new Effet(this.effectNumber), new Bouger(this.direction2, this), null, new EndingInstruction())));
        }
        else
        {
            // Without IsProgged the program does nothing until another is installed through
            // setStartingInstruction.
            this.startingInstruction = new StartingInstruction(new EndingInstruction());
        }
    }

    void FixedUpdate()
    {
        if (!GameManager.Instance.isEditing)
        {
            // movement is zeroed first because the move methods only add to it; without this it
            // would keep growing across steps.
            this.movement = new Vector3(0, 0, 0);
            startingInstruction.execute();
            rb.MovePosition(transform.position + movement);
            this.actualTime += Time.deltaTime;
        }

        // A block that falls below y = -30 is destroyed, checked even while editing.
        if (this.transform.position.y < -30)
        {
            Destroy(this.gameObject);
        }
    }

    public void gameOver()
    {
        this.transform.position = this.startingPosition;
        this.rb.velocity = new Vector3(0, 0, 0);
        this.transform.rotation = Quaternion.identity;
        GameManager.Instance.setEditing(this.startingInstruction.toCode(), this);
    }



    /// <summary>
    /// Directions are world-space diagonals: at speed 5 and a 0.02 s step, one call adds 0.1 on x
    /// and z.
    /// </summary>
    public override void moveLeft()
    {
        movement += new Vector3(-1, 0, 1) * moveSpeed * Time.deltaTime;
    }

    public override void moveUp()
    {
        movement += new Vector3(1, 0, 1) * moveSpeed * Time.deltaTime;
    }

    public override void moveRight()
    {
        movement += new Vector3(1, 0, -1) * moveSpeed * Time.deltaTime;
    }

    public override void moveDown()
    {
        movement += new Vector3(-1, 0, -1) * moveSpeed * Time.deltaTime;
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
        // isBurried is true while at least one contact with a higher object is open; exit uses the
        // same height test to decrement.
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
}
