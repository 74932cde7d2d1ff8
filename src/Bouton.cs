/*
 * Base for key conditions whose key can be replaced through setKey.
 */
using UnityEngine;

public abstract class Bouton : Condition {
    public abstract void setKey(KeyCode k);
}
