/*
 * Conditional program node: execute evaluates the Condition, runs the true or false branch, then
 * runs instruction_then after either branch, so the chain continues past the If. toCode renders
 * the same tree with "[si]", "[alors]", "[sinon]" and "[puis]" markers.
 */
using UnityEngine;

public class If : Instruction
{
	private Condition condition;
	private Instruction instruction_true;
	private Instruction instruction_false;
	private Instruction instruction_then;

    /// <summary>
    /// Any of the four parts may be null; execute and toCode skip the missing ones.
    /// </summary>
    public If(Condition c, Instruction i_true, Instruction i_false, Instruction i_then)
    {
        this.condition = c;
        this.instruction_true = i_true;
        this.instruction_false = i_false;
		this.instruction_then = i_then;
    }

    public void setCondition(Condition c)
    {
        this.condition = c;
    }

    public void setInstructionTrue(Instruction i)
    {
        this.instruction_true = i;
    }

    public void setInstructionFalse(Instruction i)
    {
        this.instruction_false = i;
    }

    public override void setInstructionThen(Instruction i)
    {
        this.instruction_then = i;
    }

    public override void execute (){
        // With no condition nothing runs, not even instruction_then, although toCode still renders
        // it.
        if (condition != null){
			if (condition.execute()){
                if (instruction_true != null){
                    instruction_true.execute();
                }
				if (instruction_then != null)
				{
					instruction_then.execute();
				}
			}else{
                if (instruction_false != null){
                    instruction_false.execute();
                }
				if (instruction_then != null)
				{
					instruction_then.execute();
				}
			}
        }
    }

	public override string toCode()
	{
		string res = "[si] ";
		if (this.condition != null)
		{
			res += this.condition.toCode() + " [alors]";
			if (this.instruction_true != null)
			{
				res+= "\n" + instruction_true.toCode();
			}
			if (this.instruction_false != null)
			{
				res += "\n[sinon]\n" + instruction_false.toCode();
			}
		}
		// The "[puis]" separator is written whether or not a following instruction exists.
		if (this.instruction_then == null)
		{
			return res + "\n\n[puis]\n\n";
		}
		return res + "\n\n[puis]\n\n" + this.instruction_then.toCode();
	}
}
