/*
 * Plays each scene as a player would and checks what the player would see. Start loads a scene.
 * Click presses buttons by their labels. Run steps through frames with commands such as "wait n",
 * "hold Key n", "mouse x z button" and "slide Label value". Keys set with Input.SetKey stay held
 * across Run calls until they are released. The checks read the scene name, the character's
 * position, the effects and the code editor's text (Code) and buttons (Clickable). Every frame
 * lasts the stub's fixed 0.02 s, so each position below is a whole number of per-frame steps.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of the game, played from its scenes as a player would.
/// </summary>
public class JobTests : Play
{
    [Fact]
    public void MainMenuButtonsLoadTheScenesAndQuit()
    {
        Start("MainMenu");
        Click("Tutorial");
        // The button labelled Tutorial loads the scene named Tutoriel, so the label and the scene
        // name differ.
        Assert.Equal("Tutoriel", Engine.sceneName);
        Start("MainMenu");
        Click("Editor");
        Assert.Equal("Editor", Engine.sceneName);
        Start("MainMenu");
        Click("Quit");
        // The stub's Quit only raises this flag, so the flag is the only thing there is to check.
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void EachSceneWorksAgainFromTheMenuAfterTheTutorial()
    {
        Start("MainMenu");
        Click("Tutorial");
        // Holding the up arrow for 65 frames ends the tutorial and returns to MainMenu. The second
        // pass checks that the tutorial plays again from its first text.
        Run("wait 2", "hold UpArrow 65");
        Assert.Equal("MainMenu", Engine.sceneName);
        Click("Tutorial");
        Run("wait 20");
        Assert.StartsWith("Bienvenue", Find("Tuto").GetComponent<Text>().text);
        Run("hold UpArrow 65");
        Assert.Equal("MainMenu", Engine.sceneName);
        Click("Editor");
        // E opens the level editor here; after the second E, the right click at (0, 0) opens the
        // character's script.
        Run("wait 2", "hold E 1");
        Assert.True(GameManager.Instance.isEditing);
        Run("hold E 1", "mouse 0 0 1");
        Assert.True(Editing);
        Assert.StartsWith("[debut] [si] [bouton enfoncé] [flèche haut]", Code);
    }

    [Fact]
    public void CharacterMovesUpWhileTheUpArrowIsHeld()
    {
        Start("Tutoriel");
        Animator model = Character.GetChild(0).GetComponent<Animator>();
        Run("wait 10");
        // Ten idle frames leave the character at its start, (0, 1, 0).
        Assert.Equal(new Vector3(0, 1, 0), Character.position);
        Input.SetKey(KeyCode.UpArrow, true);
        Run("wait 20");
        // Up moves 0.1 on both x and z each frame, as the one-frame Entree test in RuleTests
        // shows. So 20 frames give (2, 1, 2), and the model turns to face 45 degrees.
        Assert.Equal(new Vector3(2, 1, 2), Character.position);
        Assert.True(model.GetBool("IsMoving"));
        Assert.Equal(45, Character.GetChild(0).rotation.eulerAngles.y, 3);
        Input.SetKey(KeyCode.UpArrow, false);
        Run("wait 1");
        // The animator flag drops within one frame of the release.
        Assert.False(model.GetBool("IsMoving"));
    }

    [Fact]
    public void RightClickOpensTheEditorOnTheObjectsScript()
    {
        Start("Tutoriel");
        // A right click at grid (0, 0) opens the code editor on the character, whose script starts
        // as the up-arrow rule.
        Run("mouse 0 0 1");
        Assert.True(Editing);
        Assert.Equal("[debut] [si] [bouton enfoncé] [flèche haut] [alors] [bouger] [haut] [puis] [fin]", Code);
        // A script that ends in [fin] offers only the three fixed buttons.
        Assert.Equal("Valider, Supprimer dernier, Tout supprimer", Clickable);
        Click("Valider");
        // Each Valider closes the editor, so the next right click opens another object's script:
        // the one at (5, 0), the trap at (-1, 5) that shoots, and the one at (3, 0), whose script
        // is empty.
        Run("mouse 5 0 1");
        Assert.Equal("[debut] [si] [effet 1 actif] [alors] [bouger] [droite] [puis] [si] [effet 1 actif] [alors] [bouger] [bas] [puis] [fin]", Code);
        Click("Valider");
        Run("mouse -1 5 1");
        Assert.Equal("[debut] [si] [effet 3 actif] [alors] [tirer] [bas] [puis] [fin]", Code);
        Click("Valider");
        Run("mouse 3 0 1");
        Assert.Equal("[debut] [fin]", Code);
    }

    [Fact]
    public void EditorButtonsAddTokensRedrawAndOfferWhatMayFollow()
    {
        Start("Tutoriel");
        Run("mouse 0 0 1");
        Click("Supprimer dernier");
        Assert.Equal("[debut] [si] [bouton enfoncé] [flèche haut] [alors] [bouger] [haut] [puis]", Code);
        // Removing [fin] opens the script again, so the offer widens to the tokens that may start
        // a new instruction.
        Assert.Equal("Valider, Supprimer dernier, Tout supprimer, Instructions, Si, Bouger, Fin, Activer effet X, Desactiver effet X", Clickable);
        Click("Si");
        Assert.EndsWith("[puis] [si]", Code);
        // After [si], only conditions are offered.
        Assert.Equal("Valider, Supprimer dernier, Tout supprimer, Conditions, Bouton appuye, Bouton enfonce, Bouton relache, Temps X, Ecrase, Effet X", Clickable);
        Click("Tout supprimer");
        // Tout supprimer always keeps [debut].
        Assert.Equal("[debut]", Code);
    }

    [Fact]
    public void ValiderMakesAScriptEndingInFinTheNewProgram()
    {
        Start("Tutoriel");
        Run("mouse 0 0 1");
        Click("Tout supprimer", "Si", "Bouton enfonce", "Fleche Gauche", "Bouger", "Gauche", "Puis", "Valider");
        // Valider on a script without [fin] leaves the editor open.
        Assert.True(Editing);
        Click("Fin", "Valider");
        Assert.False(Editing);
        // The new script has only the left rule. Ten frames of left move the character by -1 on x
        // and +1 on z to (-1, 1, 1), facing 315. The up arrow then moves it not at all.
        Run("hold LeftArrow 10", "hold UpArrow 10");
        Assert.Equal(new Vector3(-1, 1, 1), Character.position);
        Assert.Equal(315, Character.GetChild(0).rotation.eulerAngles.y, 3);
    }

    [Fact]
    public void ScriptsRunKeyConditionsEffectsSinonAndPuis()
    {
        Start("Tutoriel");
        // The slide steps set X to 2 before each effect token is chosen.
        Program(0, 0, "Si", "Bouton appuye", "Espace", "slide Activer effet X 2", "Activer effet X",
            "Sinon", "slide Desactiver effet X 2", "Desactiver effet X",
            "Si", "Bouton relache", "Espace", "Bouger", "Droite", "Puis");
        Input.SetKey(KeyCode.Space, true);
        // First frame with Space down: [bouton appuyé] holds, so effect 2 turns on.
        Run("wait 1");
        Assert.True(Effect(2));
        // Second frame: Space is held but not newly pressed, so Sinon turns effect 2 off and the
        // character stays put.
        Run("wait 1");
        Assert.False(Effect(2));
        Assert.Equal(new Vector3(0, 1, 0), Character.position);
        Input.SetKey(KeyCode.Space, false);
        // The release frame fires [bouton relâché] and moves right once: +0.1 on x and -0.1 on z.
        Run("wait 1");
        Assert.Equal(new Vector3(0.1f, 1, -0.1f), Character.position);
    }

    [Fact]
    public void StandingOnTheProgrammedPlateSwitchesItsEffect()
    {
        Start("Tutoriel");
        // Effect 3 is on when the tutorial starts.
        Assert.True(Effect(3));
        // Fifteen frames of up put the character on the plate, which switches effect 3 off; twenty
        // more carry it off, and the effect comes back on.
        Run("hold UpArrow 15");
        Assert.False(Effect(3));
        Run("hold UpArrow 20");
        Assert.True(Effect(3));
    }

    [Fact]
    public void TheRockMovesWhileItsEffectIsOn()
    {
        Start("Tutoriel");
        Transform rock = Find("Rocher").transform;
        Program(3, 0, "Activer effet X", "Puis");
        Vector3 start = rock.position;
        Run("wait 5");
        // Five frames move the rock one unit along -z, which is 0.2 a frame.
        Assert.Equal(start + new Vector3(0, 0, -1), rock.position);
        Program(3, 0, "Desactiver effet X", "Puis");
        Vector3 stop = rock.position;
        Run("wait 5");
        Assert.Equal(stop, rock.position);
    }

    [Fact]
    public void TrapArrowsFlyDieAndEndTheAttemptOnTheCharacter()
    {
        Start("Tutoriel");
        // The first trap arrow exists by frame 55.
        Run("wait 55");
        GameObject arrow = Find("Fleche(Clone)");
        float z = arrow.transform.position.z;
        Run("wait 10");
        // The arrow travels one unit along -z in ten frames.
        Assert.Equal(z - 1, arrow.transform.position.z, 3);
        Run("wait 100");
        Assert.True(arrow == null);
        Program(0, 0, "Si", "Bouton enfonce", "Fleche Gauche", "Bouger", "Gauche", "Puis");
        // With only the left rule, the arrow's hit resets the character to (0, 1, 0) and opens its
        // code editor on the current script.
        Run("hold LeftArrow 10", "wait 100");
        Assert.Equal(new Vector3(0, 1, 0), Character.position);
        Assert.True(Editing);
        Assert.Contains("[flèche gauche]", Code);
    }

    [Fact]
    public void FallingBelowMinus30ResetsTheCharacterAndDestroysAWall()
    {
        Start("Tutoriel");
        Program(0, 0, "Si", "Bouton enfonce", "Fleche Bas", "Bouger", "Bas", "Puis");
        // Twenty frames of down carry the character off the ground. Within the next 150 frames it
        // drops below -30, is reset, and its editor opens.
        Run("hold DownArrow 20", "wait 150");
        Assert.Equal(new Vector3(0, 1, 0), Character.position);
        Assert.True(Editing);
        Click("Valider");
        Program(3, 0, "Activer effet X", "Puis");
        Run("wait 200");
        // After 200 frames with its effect on, the rock is no longer in the scene.
        Assert.Null(Find("Rocher"));
    }

    [Fact]
    public void TrophiesShowTheNextTextAndTheSeventhEndsTheTutorial()
    {
        Start("Tutoriel");
        Text tuto = Find("Tuto").GetComponent<Text>();
        Run("wait 20");
        Assert.StartsWith("Bienvenue", tuto.text);
        Assert.True(tuto.text.Length < 20);
        Run("hold UpArrow 5", "wait 20");
        Assert.StartsWith("Bien joué", tuto.text);
        // Five and sixty frames make the same 65 frames of up that end the tutorial in the menu
        // test.
        Run("hold UpArrow 60");
        Assert.Equal("MainMenu", Engine.sceneName);
    }

    [Fact]
    public void LevelEditorTurnsTheCameraPlacesAndErasesBlocks()
    {
        Start("Editor");
        Transform rig = Find("Camera Parent").transform;
        Run("hold E 1");
        Assert.True(GameManager.Instance.isEditing);
        Assert.False(Find("Nuages").activeInHierarchy);
        // While level editing, the arrows turn the camera rig and leave the character where it is.
        // Its yaw reads 350, the wrapped form of -10.
        Run("hold UpArrow 10", "hold LeftArrow 10");
        Assert.Equal(new Vector3(0, 1, 0), Character.position);
        Assert.Equal(350, rig.rotation.eulerAngles.y, 3);
        Run("hold A 1");
        // A sets the rig's rotation back to zero.
        Assert.Equal(new Vector3(0, 0, 0), rig.rotation.eulerAngles);
        Click("Cube Pierre");
        // Mouse button 0 places the chosen block at (x, 1, z).
        Run("mouse 2 1 0");
        Assert.Equal(new Vector3(2, 1, 1), Find("Cube Pierre(Clone)").transform.position);
        // Button 1 erases the block in that cell; at (0, 0) it leaves the character in place.
        Run("mouse 2 1 1", "mouse 0 0 1");
        Assert.Null(Find("Cube Pierre(Clone)"));
        Assert.NotNull(Find("Personnage"));
        Run("hold E 1");
        Assert.False(GameManager.Instance.isEditing);
        // Leaving level editing shows the clouds again.
        Assert.True(Find("Nuages").activeInHierarchy);
    }

    [Fact]
    public void SlidersShowTheirValueInTheirLabel()
    {
        Start("Tutoriel");
        Run("mouse 0 0 1");
        Click("Supprimer dernier");
        Run("slide Activer effet X 4", "slide Desactiver effet X 5");
        Click("Si");
        Run("slide Temps X 3", "slide Effet X 10");
        // Each slider writes its value into its button's label, and the chosen token carries that
        // value into Code.
        Assert.Equal("Temps 3", Label("Temps X"));
        Assert.Equal("Effet 10 actif", Label("Effet X"));
        Assert.Equal("Activer effet 4", Label("Activer effet X"));
        Assert.Equal("Désactiver effet 5", Label("Desactiver effet X"));
        Click("Temps X");
        Assert.EndsWith("[si] [temps 3] [alors]", Code);
    }

    [Fact]
    public void TheCameraRendersDepth()
    {
        Start("Tutoriel");
        Assert.Equal(DepthTextureMode.Depth, Camera.main.depthTextureMode);
    }

    private static string Label(string button)
    {
        // A value button keeps its label's Text on child 1 of its transform.
        return Find(button).transform.GetChild(1).GetComponent<Text>().text;
    }
}
