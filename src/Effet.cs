/*
 * A condition that reads a numbered effect flag from GameManager.Instance.effets.
 */
using UnityEngine;

public class Effet : Condition {
    private int nombre = 1;

    public Effet(int i)
    {
        nombre = i;
    }

    public override bool execute()
    {
        // nombre counts from 1: effect 1 reads effets[0]. A value of 0, or a number past the
        // array's length, throws IndexOutOfRangeException.
        return GameManager.Instance.effets[nombre - 1];
    }

    public void setNombre(int i)
    {
        nombre = i;
    }

    public override string toCode()
    {
        return "[effet " + nombre + " actif] ";
    }
}
