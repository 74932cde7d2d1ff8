/*
 * Closes a program chain: running it does nothing, it renders as "[fin]", and it ignores any
 * attempt to chain after it.
 */
using UnityEngine;

public class EndingInstruction : Instruction
{
    public EndingInstruction()
    {

    }

    public override void execute (){
        
    }

	public override string toCode()
	{
		return "[fin]";
	}

    public override void setInstructionThen(Instruction i)
    {

    }
}
