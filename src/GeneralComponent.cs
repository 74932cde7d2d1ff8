/*
 * Base for scene objects driven by instructions: moving, shooting, reporting time and crushed
 * state, and receiving a compiled program.
 */
using UnityEngine;

public abstract class GeneralComponent : MonoBehaviour {
    public abstract void moveLeft();
    public abstract void moveUp();
    public abstract void moveRight();
    public abstract void moveDown();
    public abstract void shoot(Tirer.Direction d);
    public abstract int getActualTime();
    public abstract bool isBurried();
    public abstract void setStartingInstruction(StartingInstruction s);
}
