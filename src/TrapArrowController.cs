/*
 * Fires arrows from a trap whenever its program asks it to shoot, limited by a cooldown. The
 * default program is an If on Effet(effectNumber) whose true branch is Tirer in the configured
 * direction, run every physics step while not editing. shoot spawns arrowPrefab at the trap,
 * passes the direction to its ArrowController and restarts the cooldown, which FixedUpdate counts
 * down to zero.
 */
using UnityEngine;

public class TrapArrowController : GeneralComponent
{
    public GameObject arrowPrefab;

    public Tirer.Direction direction;

    private float moveSpeed = 5;
    public int effectNumber = 1;
    public float cooldown = 1.0f;

    /// <summary>
    /// Starts at 1 second, so the first arrow needs at least one second of unpaused play even if
    /// the effect is already on.
    /// </summary>
    private float actualCooldown = 1.0f;
    private float actualTime = 0;
    private int burried = 0;
    private StartingInstruction startingInstruction;


    // Use this for initialization
    void Start()
    {
        this.startingInstruction = new StartingInstruction(new If(new Effet(this.effectNumber), new Tirer(this.direction, this), null, new EndingInstruction()));
    }

    void FixedUpdate()
    {
        if (!GameManager.Instance.isEditing)
        {
            this.startingInstruction.execute();
            this.actualTime += Time.deltaTime;
            // Clamped at zero so the exact == 0 test in shoot can match; e.g. 0.03 minus two 0.02
            // steps becomes 0, not -0.01.
            this.actualCooldown = Mathf.Max(0, this.actualCooldown - Time.deltaTime);
        }
        if (this.transform.position.y < -30)
        {
            Destroy(this.gameObject);
        }
    }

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
    public override void shoot(Tirer.Direction direction)
    {
        // A shot requested during cooldown is dropped, not queued.
        if (this.actualCooldown == 0)
        {
            GameObject arrowInstance = Instantiate(this.arrowPrefab, this.transform.position, Quaternion.identity);
            // The prefab must carry an ArrowController, otherwise GetComponent returns null and
            // this line throws.
            arrowInstance.GetComponent<ArrowController>().direction = direction;
            this.actualCooldown = this.cooldown;
        }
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
        if (collision.gameObject.transform.position.y > this.transform.position.y)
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
