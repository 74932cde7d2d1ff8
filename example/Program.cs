/*
 * Drives the game from typed text. Main registers the scene builders, starts on MainMenu and
 * prints the first view. It then hands each console line to Run until input ends or the game asks
 * to quit. Run splits a line into words, parses every word as a number up front, then sets input
 * or calls a handler and calls Engine.Frame through Frames. Show reads the objects back into a
 * report. Every command that changes something runs at least one frame, so its effect is visible
 * before the next command is read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays the engine host's part. It builds the scenes, starts on MainMenu and plays the
/// frames from typed commands, one a line, for the keyboard, the mouse and the screen.
/// </summary>
public static class Host
{
    public static void Main()
    {
        Scenes.Register();
        Engine.StartAfresh("MainMenu");
        Console.Write(Run("show"));
        string line;
        // Application.quitRequested is tested before ReadLine, so a quit requested during the last
        // command ends the loop without waiting for another line.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Console.Write(Run(line));
        }
    }

    /// <summary>
    /// Carries out one command and gives back what it prints.
    /// </summary>
    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return "";
        }
        // Everything after the command word, rejoined with single spaces, so multi-word names such
        // as "Supprimer dernier" can be matched even if typed with extra spaces.
        string rest = string.Join(" ", words, 1, words.Length - 1);
        // The command word is parsed too, so numbers[i] always lines up with words[i]; any word
        // that is not a number becomes NaN.
        float[] numbers = Numbers(words);
        switch (words[0])
        {
            case "hold":
                KeyCode key;
                // !(numbers[2] >= 0) rejects NaN as well as negatives, because every comparison
                // with NaN is false.
                if (words.Length != 3 || !Enum.TryParse(words[1], out key) || !(numbers[2] >= 0))
                {
                    return "usage: hold KEY N, KEY one of " + string.Join(", ", Enum.GetNames(typeof(KeyCode))) + "\n";
                }
                // For "hold Space 3" the key is down for 3 frames, then released, and one more
                // frame runs so scripts see the release.
                Input.SetKey(key, true);
                // The cast truncates, so "hold Space 2.7" holds for 2 frames.
                Frames((int)numbers[2]);
                Input.SetKey(key, false);
                Frames(1);
                return "";
            case "click":
                // Only active, interactable buttons are searched; with duplicate names the first
                // one in Engine.Objects order is taken.
                Button button = Clickable().Find(b => b.name == rest);
                if (button == null)
                {
                    return "no button " + rest + " can be clicked\n";
                }
                // Call swallows a handler's exception, so the frame below still runs.
                Call(button.onClick);
                Frames(1);
                return "";
            case "slide":
                // The name is words 1 to n-2 and the last word is the value: "slide Temps X 4"
                // looks for "Temps X" and sets 4. Math.Max keeps the count at 0 for a bare
                // "slide", whose last number is then the NaN of "slide" itself.
                string name = string.Join(" ", words, 1, Math.Max(0, words.Length - 2));
                Slider slider = null;
                // There is no break, so when several active objects share the name, the last one
                // found wins; its child 0 must carry the Slider.
                foreach (GameObject o in Engine.Objects)
                {
                    if (o.name == name && o.activeInHierarchy && o.transform.childCount > 0)
                    {
                        slider = o.transform.GetChild(0).GetComponent<Slider>();
                    }
                }
                if (slider == null || float.IsNaN(numbers[words.Length - 1]))
                {
                    return "no slider " + name + " to set; usage: slide NAME V\n";
                }
                slider.value = numbers[words.Length - 1];
                Frames(1);
                return "";
            case "mouse":
                // One NaN makes the sum NaN, so this single test covers all three numbers.
                if (words.Length != 4 || float.IsNaN(numbers[1] + numbers[2] + numbers[3]))
                {
                    return "usage: mouse X Z B\n";
                }
                Input.mousePosition = new Vector3(numbers[1], numbers[2], 0);
                Input.PressMouseButton((int)numbers[3]);
                Frames(1);
                return "";
            case "wait":
                if (words.Length != 2 || !(numbers[1] >= 0))
                {
                    return "usage: wait N\n";
                }
                Frames((int)numbers[1]);
                return "";
            case "show":
                return Show();
        }
        return "unknown command " + words[0] + "; commands: hold KEY N, click NAME, slide NAME V, mouse X Z B, wait N, show\n";
    }

    /// <summary>
    /// The buttons that the player can click: active and interactable.
    /// </summary>
    public static List<Button> Clickable()
    {
        List<Button> buttons = new List<Button>();
        foreach (GameObject o in Engine.Objects)
        {
            Button b = o.GetComponent<Button>();
            if (b != null && b.interactable && o.activeInHierarchy)
            {
                buttons.Add(b);
            }
        }
        return buttons;
    }

    /// <summary>
    /// Reports in a fixed order: scene, active objects with colliders, effects, texts and character
    /// state, clickable buttons, camera.
    /// </summary>
    private static string Show()
    {
        StringBuilder s = new StringBuilder("scene " + Engine.sceneName + "\n");
        List<string> texts = new List<string>();
        foreach (GameObject o in Engine.Objects)
        {
            if (o.activeInHierarchy && o.GetComponent<Collider>() != null)
            {
                s.Append("  " + o.name + " [" + o.tag + "] " + o.transform.position + "\n");
            }
            Text text = o.GetComponent<Text>();
            if (text != null && o.activeInHierarchy)
            {
                texts.Add(o.name + ": " + text.text + "\n");
            }
            PlayerController player = o.GetComponent<PlayerController>();
            if (player != null)
            {
                // Child 0 of the player must hold the Animator, as Scenes.Character builds it.
                Transform model = o.transform.GetChild(0);
                texts.Add("character: IsMoving " + model.GetComponent<Animator>().GetBool("IsMoving")
                    + ", facing " + model.rotation.eulerAngles.y.ToString(CultureInfo.InvariantCulture) + "\n");
            }
        }
        if (GameManager.Instance != null)
        {
            s.Append("effects on:");
            for (int i = 0; i < GameManager.Instance.effets.Length; i++)
            {
                // Effects are numbered from 1: effets {true, false, true} prints "effects on: 1
                // 3".
                s.Append(GameManager.Instance.effets[i] ? " " + (i + 1) : "");
            }
            s.Append("\n");
        }
        texts.ForEach(t => s.Append(t));
        s.Append("buttons: " + string.Join(" | ", Clickable().ConvertAll(b => b.name)) + "\n");
        Camera camera = Camera.main;
        if (camera != null)
        {
            // Reports the parent's rotation when the camera has one, as with the Camera Parent rig
            // in Scenes, otherwise the camera's own.
            Transform turned = camera.transform.parent ?? camera.transform;
            s.Append("camera: " + camera.depthTextureMode + ", turned " + turned.rotation.eulerAngles + "\n");
        }
        return s.ToString();
    }

    private static float[] Numbers(string[] words)
    {
        float[] numbers = new float[words.Length];
        for (int i = 0; i < words.Length; i++)
        {
            // Invariant culture, so "0.5" parses the same whatever the system locale.
            if (!float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i]))
            {
                numbers[i] = float.NaN;
            }
        }
        return numbers;
    }

    private static void Frames(int n)
    {
        // Stops early once a frame requests quitting, so a long wait cannot run past a Quit click.
        for (int i = 0; i < n && !Application.quitRequested; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// A click handler's exception is logged and the game goes on, as in the engine.
    /// </summary>
    private static void Call(Action handler)
    {
        try
        {
            if (handler != null) handler();
        }
        catch (Exception e)
        {
            // The exception goes straight to the console, not into the text that Run returns.
            Console.WriteLine(e);
        }
    }
}
