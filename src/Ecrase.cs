/*
 * A condition that is true whenever isBurried() on the given GeneralComponent returns true; it
 * prints as "[écrasé] ".
 */
using UnityEngine;

public class Ecrase : Condition {
    private GeneralComponent instance;

    public Ecrase(GeneralComponent caller)
    {
        instance = caller;
    }

    public override bool execute()
    {
        if (instance.isBurried())
        {
            return true;
        }
        return false;
    }

    public override string toCode()
    {
        return "[écrasé] ";
    }
}
