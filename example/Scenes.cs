/*
 * Builds each scene in code through small helpers. Register maps scene names to builder methods.
 * Each builder creates objects and components through the helpers at the bottom: Block makes a
 * tagged box with a Collider at a grid point, Body adds a Rigidbody and a controller, Plate and
 * Trap set effect numbers and directions, and Child parents a new object by name. Button handlers
 * are closures over their own button, so the manager receives exactly which Button was pressed.
 * The order in which children are created fixes the child indices that CodeCanvas and Host rely
 * on.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's three scenes, built in code as the scene files would hold them: the objects made of
/// the game's own classes, with the fields that the inspector sets. No art.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // The builders are stored, not called; the keys must match the names passed to Engine, as
        // "MainMenu" is in Host.Main.
        Engine.scenes["MainMenu"] = MainMenu;
        Engine.scenes["Tutoriel"] = Tutoriel;
        Engine.scenes["Editor"] = Editor;
    }

    private static void MainMenu()
    {
        SceneManage manage = new GameObject("SceneManage").AddComponent<SceneManage>();
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<Canvas>();
        foreach (string name in new[] { "Tutorial", "Editor", "Quit" })
        {
            Button b = Child(canvas, name).AddComponent<Button>();
            // The foreach variable is fresh on each pass, so each lambda captures its own button,
            // not the last one.
            b.onClick = () => manage.onButtonPress(b);
        }
    }

    /// <summary>
    /// The character walks up the diagonal through the trophies, the first on its start. A plate to
    /// program sits beside the path with a rock on effect 1 behind it; a programmed plate on the
    /// path keeps effect 3 on, and the trap on effect 3 shoots down the line x = -1.
    /// </summary>
    private static void Tutoriel()
    {
        CameraRig();
        GameManager gm = new GameObject("GameManager").AddComponent<GameManager>();
        // Set before the canvas and the Tuto text are attached.
        gm.isInTutorial = true;
        // A null editor leaves the tutorial's block buttons without handlers.
        gm.canvas = CodeCanvas(gm, null);
        // Made after CodeCanvas, so Tuto is the canvas's third child, after the code editor and
        // the level editor panels.
        GameObject tuto = Child(gm.canvas.gameObject, "Tuto");
        gm.tuto = tuto.AddComponent<Tuto>();
        gm.tuto.displayed = tuto.AddComponent<Text>();
        // A 9 by 9 grid from -1 to 7 on both axes: 81 cells less the two holes, so 79 ground
        // cubes.
        for (int x = -1; x <= 7; x++)
        {
            for (int z = -1; z <= 7; z++)
            {
                // Leaves holes at (3, 0) and (2, 2), where the two plates are placed in the ground
                // below.
                if ((x != 3 || z != 0) && (x != 2 || z != 2))
                {
                    Block("Cube Terre", "Ground", x, 0, z);
                }
            }
        }
        gm.player = Character();
        // Trophies sit at (k, 1, k), from (0, 1, 0) to (6, 1, 6); the first shares the character's
        // start cell.
        for (int k = 0; k < 7; k++)
        {
            GameObject trophy = Block("Tresor " + (k + 1), "Trophy", k, 1, k);
            trophy.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            // A trigger lets the character pass through and get OnTriggerEnter instead of being
            // blocked.
            trophy.GetComponent<Collider>().isTrigger = true;
            trophy.AddComponent<TrophyController>();
        }
        // The plates lie in the ground, held in place.
        Plate(Block("Plaque", "PressurePlate", 3, 0, 0), 1, false).GetComponent<Rigidbody>().isKinematic = true;
        // Body adds a Rigidbody before the controller, so the rock falls under Physics.Step unless
        // something makes it kinematic.
        MovingWallController rock = Body<MovingWallController>(Block("Rocher", "MovingWall", 5, 1, 0));
        rock.effectNumber = 1;
        rock.direction1 = Bouger.Direction.RIGHT;
        rock.direction2 = Bouger.Direction.DOWN;
        // This plate is programmed and sits in the hole on the diagonal, so the walk crosses it.
        Plate(Block("Plaque programmee", "PressurePlate", 2, 0, 2), 3, true).GetComponent<Rigidbody>().isKinematic = true;
        Trap(Block("Piege", "ShootingTrap", -1, 1, 5), 3, Tirer.Direction.DOWN);
    }

    private static void Editor()
    {
        GameObject rig = CameraRig();
        GameManager gm = new GameObject("GameManager").AddComponent<GameManager>();
        LevelEditor editor = new GameObject("LevelEditor").AddComponent<LevelEditor>();
        // The editor is handed the same canvas as the GameManager, not a copy.
        gm.canvas = CodeCanvas(gm, editor);
        editor.canvas = gm.canvas;
        editor.cameraParent = rig;
        editor.clouds = new GameObject("Nuages");
        // Each prefab is first built as an ordinary block at the origin, then handed to
        // Engine.Prefab.
        editor.prefabDirtBloc = Engine.Prefab(Block("Cube Terre", "Ground", 0, 0, 0));
        editor.prefabGrassBloc = Engine.Prefab(Block("Cube Herbe", "Ground", 0, 0, 0));
        editor.prefabStoneBloc = Engine.Prefab(Block("Cube Pierre", "Wall", 0, 0, 0));
        editor.prefabArrowTrapBloc = Engine.Prefab(Trap(Block("Piege Fleche", "ShootingTrap", 0, 0, 0), 1, Tirer.Direction.LEFT));
        editor.prefabPressurePlateBloc = Engine.Prefab(Plate(Block("Bloc Pression", "PressurePlate", 0, 0, 0), 1, true));
        editor.prefabMovingCube = Engine.Prefab(Body<MovingWallController>(Block("Cube Deplacable", "MovingWall", 0, 0, 0)).gameObject);
        // A 7 by 7 ground from -3 to 3, 49 cubes, centred under the character's start at (0, 1,
        // 0).
        for (int x = -3; x <= 3; x++)
        {
            for (int z = -3; z <= 3; z++)
            {
                Block("Cube Terre", "Ground", x, 0, z);
            }
        }
        gm.player = Character();
    }

    /// <summary>
    /// Child 0 the code editor: its commands, the code text, then the four button groups; child 1
    /// the level editor's block buttons, wired to editor where there is one.
    /// </summary>
    private static Canvas CodeCanvas(GameManager gm, LevelEditor editor)
    {
        GameObject canvas = new GameObject("Canvas");
        GameObject panel = Child(canvas, "Editeur de code");
        // Command buttons go straight to gm.onButtonPress and have no group component.
        Buttons(Child(panel, "Commandes"), gm, "Valider", "Supprimer dernier", "Tout supprimer");
        Child(Child(panel, "Code"), "Texte").AddComponent<Text>();
        // The order of each name list sets the child indices used below; moving a name breaks the
        // sliders' wiring.
        ConditionsButtonController conditions = Group<ConditionsButtonController>(panel, "Conditions", gm,
            "Bouton appuye", "Bouton enfonce", "Bouton relache", "Temps X", "Ecrase", "Effet X");
        InstructionsButtonController instructions = Group<InstructionsButtonController>(panel, "Instructions", gm,
            "Si", "Sinon", "Puis", "Bouger", "Tirer", "Fin", "Activer effet X", "Desactiver effet X");
        Group<BoutonsButtonController>(panel, "Boutons", gm,
            "Fleche Haut", "Fleche Gauche", "Fleche Droite", "Fleche Bas", "Espace", "Entree", "Echap");
        Group<DirectionsButtonController>(panel, "Directions", gm, "Haut", "Gauche", "Droite", "Bas");
        // Child 3 of Conditions is "Temps X" and child 5 is "Effet X"; in Instructions, 6 and 7
        // are the two "effet X" buttons.
        Sliding(conditions.transform.GetChild(3), "Temps 1", conditions.tempsSlider);
        Sliding(conditions.transform.GetChild(5), "Effet 1 actif", conditions.effetSlider);
        Sliding(instructions.transform.GetChild(6), "Activer effet 1", instructions.activerEffetSlider);
        Sliding(instructions.transform.GetChild(7), "Désactiver effet 1", instructions.desactiverEffetSlider);
        GameObject blocks = Child(canvas, "Editeur de niveau");
        foreach (string name in new[] { "Cube Terre", "Cube Herbe", "Cube Pierre", "Piege Fleche", "Bloc Pression", "Cube Deplacable" })
        {
            Button b = Child(blocks, name).AddComponent<Button>();
            if (editor != null)
            {
                b.onClick = () => editor.changePrefab(b);
            }
        }
        // The Canvas component is added last, once all children exist, and is what the caller
        // stores.
        return canvas.AddComponent<Canvas>();
    }

    private static T Group<T>(GameObject panel, string name, GameManager gm, params string[] buttons) where T : Component, new()
    {
        GameObject group = Child(panel, name);
        // The group object gets its own Button before its children are made, then the controller T
        // is added last.
        group.AddComponent<Button>();
        Buttons(group, gm, buttons);
        return group.AddComponent<T>();
    }

    private static void Buttons(GameObject parent, GameManager gm, params string[] names)
    {
        foreach (string name in names)
        {
            Button b = Child(parent, name).AddComponent<Button>();
            b.onClick = () => gm.onButtonPress(b);
        }
    }

    /// <summary>
    /// Child 0 of an "X" button is its slider, whole numbers 1 to 10; child 1 its label.
    /// </summary>
    private static void Sliding(Transform button, string label, Action<Slider> changed)
    {
        Slider s = Child(button.gameObject, "Slider").AddComponent<Slider>();
        s.minValue = 1;
        s.maxValue = 10;
        s.wholeNumbers = true;
        // The start value is set before onValueChanged is attached.
        s.value = 1;
        s.onValueChanged = () => changed(s);
        Child(button.gameObject, "Label").AddComponent<Text>().text = label;
    }

    private static GameObject CameraRig()
    {
        GameObject rig = new GameObject("Camera Parent");
        // The child carries the MainCamera tag that Camera.main looks for; the returned parent is
        // what the editor receives as cameraParent and what Host.Show reports as turned.
        GameObject camera = Child(rig, "Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<EnableCameraDepthInForward>();
        return rig;
    }

    private static GameObject Character()
    {
        // Made at (0, 1, 0), one level above the ground row at y = 0.
        PlayerController player = Body<PlayerController>(Block("Personnage", "Player", 0, 1, 0));
        Child(player.gameObject, "Modele").AddComponent<Animator>();
        return player.gameObject;
    }

    private static GameObject Plate(GameObject plate, int effect, bool programmed)
    {
        // Body gives the plate a non-kinematic Rigidbody; the tutorial sets it kinematic after
        // this returns, while the editor's prefab is left as it is.
        PressurePlateController controller = Body<PressurePlateController>(plate);
        controller.effectNumber = effect;
        controller.isProgged = programmed;
        return plate;
    }

    private static GameObject Trap(GameObject trap, int effect, Tirer.Direction direction)
    {
        TrapArrowController controller = Body<TrapArrowController>(trap);
        controller.effectNumber = effect;
        controller.direction = direction;
        // Each Trap call makes its own arrow prefab rather than sharing one.
        GameObject arrow = Engine.Prefab(Block("Fleche", "Untagged", 0, 0, 0));
        arrow.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        Rigidbody rb = arrow.AddComponent<Rigidbody>();
        // Kinematic and without gravity, so Physics.Step never moves the arrow by falling; only
        // its controller can move it.
        rb.isKinematic = true;
        rb.useGravity = false;
        arrow.AddComponent<ArrowController>();
        controller.arrowPrefab = arrow;
        return trap;
    }

    private static T Body<T>(GameObject o) where T : Component, new()
    {
        // The Rigidbody goes first, so a controller that requires one finds it present and none is
        // added twice.
        o.AddComponent<Rigidbody>();
        return o.AddComponent<T>();
    }

    private static GameObject Block(string name, string tag, float x, float y, float z)
    {
        GameObject o = new GameObject(name);
        o.tag = tag;
        o.transform.position = new Vector3(x, y, z);
        // With the default scale of 1, the box spans 0.5 on each side of the position; callers
        // shrink trophies and arrows through localScale afterwards.
        o.AddComponent<Collider>();
        return o;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        GameObject o = new GameObject(name);
        o.transform.parent = parent.transform;
        return o;
    }
}
