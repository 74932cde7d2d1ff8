/*
 * Instruction that, when run, sets one entry of GameManager.Instance.effets to false and then runs
 * any chained instruction; toCode renders it as bracketed text for the code editor.
 */
using UnityEngine;

public class DesactiverEffet : Instruction
{
    private Instruction instruction_then;
	public bool isAlone = false;
	private int nombre = 1;

	public DesactiverEffet(int i) {
		this.nombre = i;
	}

    public override void execute() {
        // nombre counts from 1: nombre 1 clears effets[0], so it must lie between 1 and the length
        // of effets.
        GameManager.Instance.effets [nombre-1] = false;
        if (instruction_then != null){
            instruction_then.execute();
        }
    }

	public override string toCode()
	{
		// isAlone inserts a "[puis]" separator after the label; otherwise the chained text follows
		// directly.
		if (this.isAlone) {
			if (this.instruction_then != null) {
                return "[désactiver effet " + nombre + "]\n\n[puis]\n\n" + instruction_then.toCode ();
			}		
			return "[désactiver effet " + nombre + "]\n\n[puis]\n\n";
		}else{
			if (this.instruction_then != null) {
                return "[désactiver effet " + nombre + "]" + instruction_then.toCode ();
			}		
            return "[désactiver effet " + nombre + "]";
		}
	}

	public void setNombre(int i)
	{
		this.nombre = i;
	}

    public override void setInstructionThen(Instruction i)
    {
        this.instruction_then = i;
    }
}
