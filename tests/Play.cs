using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the start does: its scenes, the stand-in's frames, and the player's commands.
/// </summary>
public abstract class Play
{
    protected static void Start(string scene)
    {
        Scenes.Register();
        Engine.StartAfresh(scene);
        Run("wait 2");
    }

    /// <summary>
    /// Each command must be taken: a click on a button that can't be clicked fails the test.
    /// </summary>
    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Assert.Equal("", Host.Run(command));
        }
    }

    protected static void Click(params string[] buttons)
    {
        foreach (string button in buttons)
        {
            Run("click " + button);
        }
    }

    /// <summary>
    /// Clicks each button; a step that starts with "slide " is run as it is.
    /// </summary>
    protected static void Type(params string[] steps)
    {
        foreach (string step in steps)
        {
            Run(step.StartsWith("slide ") ? step : "click " + step);
        }
    }

    /// <summary>
    /// Opens the code editor on the object at (x, z), clears its script, types the steps, ends it
    /// with [fin] and validates it.
    /// </summary>
    protected static void Program(int x, int z, params string[] steps)
    {
        Run("mouse " + x + " " + z + " 1");
        Click("Tout supprimer");
        Type(steps);
        Click("Fin", "Valider");
    }

    protected static GameObject Find(string name)
    {
        return Engine.Objects.FirstOrDefault(o => o.name == name);
    }

    protected static Transform Character
    {
        get { return GameManager.Instance.player.transform; }
    }

    protected static bool Editing
    {
        get { return Find("Editeur de code").activeInHierarchy; }
    }

    /// <summary>
    /// The code editor's text, line breaks and runs of spaces made one space.
    /// </summary>
    protected static string Code
    {
        get { return Flat(Find("Texte").GetComponent<Text>().text); }
    }

    protected static string Flat(string text)
    {
        return Regex.Replace(text, @"\s+", " ").Trim();
    }

    protected static string Clickable
    {
        get { return string.Join(", ", Host.Clickable().Select(b => b.name)); }
    }

    protected static bool Effect(int number)
    {
        return GameManager.Instance.effets[number - 1];
    }
}
