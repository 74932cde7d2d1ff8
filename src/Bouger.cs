/*
 * Moves the bound component one step in a chosen direction when executed, then continues with the
 * chained instruction. toCode writes the editor text for the step. A "[puis]" separator is added
 * only when isAlone marks a step of the main sequence, not one nested in a condition branch.
 */
using UnityEngine;

public class Bouger : Instruction {
    public enum Direction {LEFT, UP, RIGHT, DOWN};
    private Direction direction;
    private Instruction instruction_then;
    private GeneralComponent instance;
    public bool isAlone;

    public Bouger(Direction d, GeneralComponent c) {
        direction = d;
        instance = c;
    }

    public override void execute() {
        // At most one of the four calls runs, since direction holds a single value.
        if (direction == Direction.LEFT) instance.moveLeft();
        if (direction == Direction.RIGHT) instance.moveRight();
        if (direction == Direction.UP) instance.moveUp();
        if (direction == Direction.DOWN) instance.moveDown();
        if (instruction_then != null) instruction_then.execute();
    }

    public override string toCode() {
        if (isAlone) {
            if (instruction_then != null) {
            return "[bouger] " + directionToString(direction) + "\n\n[puis]\n\n" + instruction_then.toCode();
            } 
            return "[bouger] " + directionToString(direction) + "\n\n[puis]\n\n";    
        }
        if (instruction_then != null) {
            // Without isAlone the chained code follows directly, with no separator.
            return "[bouger] " + directionToString(direction) + instruction_then.toCode();
        }
        return "[bouger] " + directionToString(direction);
    }

    public void setDirection(Direction d) {
        direction = d;
    }

    public override void setInstructionThen(Instruction i) {
        instruction_then = i;
    }

    private string directionToString(Direction d) {
        if (d == Direction.LEFT) return "[gauche]";
        if (d == Direction.RIGHT) return "[droite]";
        if (d == Direction.UP) return "[haut]";
        if (d == Direction.DOWN) return "[bas]";
        // Reached only for a value outside the four named directions.
        return "[]";
    }
}
