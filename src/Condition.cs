using UnityEngine;

/// <summary>
/// The test of an [si] block. execute tells whether the condition holds now; toCode renders the
/// condition text shown in the code editor.
/// </summary>
public abstract class Condition{

    public abstract bool execute();

    public abstract string toCode();
}
