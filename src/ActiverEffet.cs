/*
 * Sets one of the ten global effect flags to true when executed, then runs any chained
 * instruction. toCode writes the same step as bracketed editor text, and adds a "[puis]" separator
 * only when isAlone marks the step as part of the main sequence.
 */
using UnityEngine;

public class ActiverEffet : Instruction {
    private int nombre = 1;
    private Instruction instruction_then;
    public bool isAlone;

    public ActiverEffet(int i) {
        nombre = i;
    }

    public override void execute() {
        // nombre counts from 1, so only 1 to 10 fit the ten-entry array; effect 3 sets effets[2].
        GameManager.Instance.effets[nombre-1] = true;
        if (instruction_then != null) {
            instruction_then.execute();
        }
        return;
    }

    public override string toCode() {
        if(isAlone) {
            if (instruction_then != null) {
            return "[activer effet " + nombre + "]" + "\n\n[puis]\n\n" + instruction_then.toCode();
            }
            return "[activer effet " + nombre + "]" + "\n\n[puis]\n\n";
        }
        if (instruction_then != null) {
            return "[activer effet " + nombre + "]" + instruction_then.toCode();
        }
        return "[activer effet " + nombre + "]";
    }

    public void setNombre(int i) {
        nombre = i;
    }

    public override void setInstructionThen(Instruction i) {
        instruction_then = i;
    }
}
