using UnityEngine;
using UnityEngine.UI;

public class Tirer : Instruction
{
    private Direction direction;
    private Instruction instruction_then;
    private GeneralComponent instance;
	public bool isAlone = false;

    public enum Direction
    {
        LEFT, UP, RIGHT, DOWN
    }

    public Tirer(Direction d, GeneralComponent c)
    {
        this.direction = d;
        this.instance = c;
    }

    public override void execute()
    {
        // Shooting is left to the component: only TrapArrowController spawns anything, and the
        // other controllers ignore the call.
        this.instance.shoot(this.direction);
        if (instruction_then != null){
            instruction_then.execute();
        }
    }

	public override string toCode()
	{
		// A standalone block writes its own [puis] separator; a chained block appends the next
		// block's code directly.
		if (this.isAlone) {
			if (this.instruction_then != null) {
				return "[tirer] " + this.directionToString (this.direction) + "\n\n[puis]\n\n" + instruction_then.toCode ();
			}		
			return "[tirer] " + this.directionToString (this.direction) + "\n\n[puis]\n\n";
		}else{
			if (this.instruction_then != null) {
				return "[tirer] " + this.directionToString (this.direction) + instruction_then.toCode ();
			}		
			return "[tirer] " + this.directionToString (this.direction);
		}
	}

	public void setDirection(Direction d)
	{
		this.direction = d;
	}

    public override void setInstructionThen(Instruction i)
    {
        this.instruction_then = i;
    }

	private string directionToString(Direction d)
	{
		if (d == Direction.LEFT) {
			return "[gauche]";
		} else if (d == Direction.RIGHT) {
			return "[droite]";
		} else if (d == Direction.UP) {
			return "[haut]";
		} else if (d == Direction.DOWN) {
			return "[bas]";
		}
		// Reached only for a value outside the four enum members, for example an int cast to
		// Direction.
		return "[]";
	}
}
