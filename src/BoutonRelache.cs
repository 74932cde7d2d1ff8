/*
 * A condition that is true only in the frame its key is released, and that prints itself as a
 * bracketed label naming the key.
 */
using UnityEngine;

public class BoutonRelache : Bouton {
    private KeyCode key = KeyCode.LeftArrow;

    public BoutonRelache(KeyCode k)
    {
        key = k;
    }

    public override bool execute()
    {
        // Input.GetKeyUp is true only in the frame the key comes up, so one release returns true
        // once, however long the key was held.
        if (Input.GetKeyUp(key))
        {
            return true;
        }
        return false;
    }

    public override void setKey(KeyCode k)
    {
        key = k;
    }

    public override string toCode()
    {
        return "[bouton relaché] " + keyToString(key);
    }

    /// <summary>
    /// Uses the same seven labels as the other key conditions; any key not listed here yields "[]",
    /// so its name is lost in the printed code.
    /// </summary>
    private string keyToString(KeyCode k)
    {
        if (k == KeyCode.LeftArrow)
        {
            return "[flèche gauche]";
        }
        else if (k == KeyCode.RightArrow)
        {
            return "[flèche droite]";
        }
        else if (k == KeyCode.UpArrow)
        {
            return "[flèche haut]";
        }
        else if (k == KeyCode.DownArrow)
        {
            return "[flèche bas]";
        }
        else if (k == KeyCode.Space)
        {
            return "[espace]";
        }
        else if (k == KeyCode.KeypadEnter)
        {
            return "[entrée]";
        }
        else if (k == KeyCode.Escape)
        {
            return "[échap]";
        }
        else
        {
            return "[]";
        }
    }
}
