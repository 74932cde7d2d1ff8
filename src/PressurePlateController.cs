/*
 * Runs a pressure plate's program every frame in Update while editing is off, by default switching
 * effect effectNumber according to an Ecrase condition on this plate. Right-clicking opens the
 * code editor on the program, and setStartingInstruction installs a new one. Collisions with
 * higher objects count up burried, which isBurried reports.
 */
using UnityEngine;

public class PressurePlateController : GeneralComponent
{

    private float moveSpeed = 5;
    public int effectNumber = 1;
    public bool deactivates = true;

    private float actualTime = 0;
    private int burried = 0;

    public bool isProgged;
    private StartingInstruction startingInstruction;


    // Use this for initialization
    void Start()
    {
        if (this.isProgged)
        {
            // With deactivates set, the false branch turns the effect back on, so the effect
            // tracks the Ecrase condition every frame; without it the plate only ever runs
            // DesactiverEffet and never restores the effect.
            if (this.deactivates)
                this.startingInstruction = new StartingInstruction(new If(new Ecrase(this), new DesactiverEffet(this.effectNumber), new ActiverEffet(this.effectNumber), new EndingInstruction()));
            else
                this.startingInstruction = new StartingInstruction(new If(new Ecrase(this), new DesactiverEffet(this.effectNumber), null, new EndingInstruction()));
        }
        else
        {
            this.startingInstruction = new StartingInstruction(new EndingInstruction());
        }
    }

    void Update()
    {
        if (!GameManager.Instance.isEditing)
        {
            this.startingInstruction.execute();
            
            this.actualTime += Time.deltaTime;
        }

        if (this.transform.position.y < -30)
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Moves use Translate in the object's local space, bypassing the physics body, with moveSpeed
    /// fixed at 5.
    /// </summary>
    public override void moveLeft()
    {
        this.transform.Translate(new Vector3(-1, 0, -1) * moveSpeed * Time.deltaTime);
    }

    public override void moveUp()
    {
        this.transform.Translate(new Vector3(-1, 0, 1) * moveSpeed * Time.deltaTime);
    }

    public override void moveRight()
    {
        this.transform.Translate(new Vector3(1, 0, 1) * moveSpeed * Time.deltaTime);
    }

    public override void moveDown()
    {
        this.transform.Translate(new Vector3(1, 0, -1) * moveSpeed * Time.deltaTime);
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
        // burried rises for each contact with an object centred higher and falls on exit under the
        // same test.
        if(collision.gameObject.transform.position.y > this.transform.position.y)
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
