/*
 * A condition that stays true on every frame its key is held down, and that prints itself as a
 * bracketed label naming the key.
 */
using UnityEngine;

public class BoutonEnfonce : Bouton {
    private KeyCode key = KeyCode.LeftArrow;

    public BoutonEnfonce(KeyCode k)
    {
        key = k;
    }

    public override bool execute()
    {
        // Input.GetKey is true on each frame while the key is down, so a held key keeps returning
        // true, unlike the press and release conditions.
        if (Input.GetKey(key))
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
        return "[bouton enfoncé] " + keyToString(key);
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
