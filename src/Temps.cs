/*
 * A condition that returns true once each time the caller's integer time reaches a multiple of
 * timeout.
 */
using UnityEngine;

public class Temps : Condition {
    private GeneralComponent instance;
    private int lastTimeChecked;
    private int timeout = 1;

    public Temps(int i, GeneralComponent caller)
    {
        timeout = i;
        instance = caller;
    }

    public override bool execute()
    {
        Debug.Log(instance.getActualTime() % timeout);
        // modulo return 0 when execution time can be divided by timeout
        if (instance.getActualTime() % timeout == 0 && lastTimeChecked != instance.getActualTime())
        {
            lastTimeChecked = instance.getActualTime();
            Debug.Log("Ok true");
            return true;
        }
        // The time is recorded on every call, so each matching time value returns true only once.
        // With timeout 3, the first call at time 3 returns true and later calls at time 3 return
        // false. Time 0 never returns true, because lastTimeChecked starts at 0.
        lastTimeChecked = instance.getActualTime();
        return false;
    }

    public void setTemps(int i)
    {
        timeout = i;
    }

    public override string toCode()
    {
        return "[temps " + timeout + "] ";
    }
}
