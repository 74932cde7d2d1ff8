using UnityEngine;

public class StartingInstruction : Instruction
{
	private Instruction instruction_then;

    /// <summary>
    /// The root of every component's script. Controllers call execute on it every step while the
    /// game is not in editing mode.
    /// </summary>
    public StartingInstruction(Instruction then)
    {
        this.instruction_then = then;
    }

    public override void execute()
    {
        if (instruction_then != null){
            instruction_then.execute();
        }
    }

    public override void setInstructionThen(Instruction then)
    {
        this.instruction_then = then;
    }

	public override string toCode()
	{
		// An empty script renders as just [debut].
		if (this.instruction_then == null)
		{
			return "[debut]";
		}
		return "[debut]\n\n" + this.instruction_then.toCode();
	}
}
