/*
 * Base for program nodes: each runs, renders as text, and chains a successor.
 */
using UnityEngine;

public abstract class Instruction{

    public abstract void execute();

	public abstract string toCode ();

    public abstract void setInstructionThen(Instruction i);
}
