/*
 * Checks the rules that the game's behaviour depends on. One part checks how the code editor turns
 * button labels into tokens and script text, and how that text reads back from the blocks. Another
 * checks what the editor offers after each token, and how Supprimer dernier removes tokens. The
 * rest checks how the If, Effet and ActiverEffet blocks run when called directly, the timing of
 * Temps, the traps, the falls, and the level editor's buttons and limits. Effects are numbered
 * from 1, but effets is indexed from 0.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on: the editor's tokens and text, what it offers next, the blocks
/// at run time, and the level editor's limits.
/// </summary>
public class RuleTests : Play
{
    [Fact]
    public void EveryLabelGoesFromTextToBlocksAndBack()
    {
        Start("Tutoriel");
        Run("mouse 0 0 1");
        Click("Tout supprimer");
        Type("Si", "Bouton appuye", "Fleche Gauche", "Bouger", "Gauche", "Sinon", "Bouger", "Droite",
            "Si", "Bouton enfonce", "Fleche Droite", "Bouger", "Bas", "Puis",
            "Si", "Bouton relache", "Fleche Bas", "Bouger", "Haut", "Puis",
            "Si", "Bouton appuye", "Espace", "slide Activer effet X 10", "Activer effet X",
            "Sinon", "slide Desactiver effet X 10", "Desactiver effet X",
            "Si", "Bouton appuye", "Echap", "Bouger", "Haut", "Puis",
            "Si", "Bouton appuye", "Fleche Haut", "Bouger", "Haut", "Puis",
            "Si", "slide Temps X 10", "Temps X", "Bouger", "Haut", "Puis",
            "Si", "Ecrase", "Bouger", "Gauche", "Puis",
            "Si", "slide Effet X 10", "Effet X", "Bouger", "Bas", "Puis",
            "Bouger", "Haut", "Puis", "Activer effet X", "Puis", "Desactiver effet X", "Puis", "Fin");
        // The typed text is kept so that, after Valider and a fresh right click, the script read
        // back from the blocks must match it token for token.
        string typed = Code;
        Assert.Contains("[si] [temps 10] [alors] [bouger] [haut] [puis]", typed);
        Assert.Contains("[si] [effet 10 actif] [alors]", typed);
        Assert.EndsWith("[activer effet 10] [puis] [désactiver effet 10] [puis] [fin]", typed);
        Click("Valider");
        Assert.False(Editing);
        Run("mouse 0 0 1");
        Assert.Equal(typed, Code);
        Click("Valider");
        // The trap at (-1, 5) offers Tirer, so its script is rewritten with Tirer in every
        // direction.
        Run("mouse -1 5 1");
        Click("Tout supprimer");
        Type("Si", "Ecrase", "Tirer", "Gauche", "Sinon", "Tirer", "Droite", "Tirer", "Haut", "Puis", "Tirer", "Bas", "Puis", "Fin");
        typed = Code;
        Click("Valider");
        Run("mouse -1 5 1");
        Assert.Equal("[debut] [si] [écrasé] [alors] [tirer] [gauche] [sinon] [tirer] [droite] [puis] [tirer] [haut] [puis] [tirer] [bas] [puis] [fin]", typed);
        Assert.Equal(typed, Code);
    }

    [Fact]
    public void EntreeKeyConditionReadsBackAsEntree()
    {
        Start("Tutoriel");
        Program(0, 0, "Si", "Bouton appuye", "Entree", "Bouger", "Haut", "Puis");
        Run("hold KeypadEnter 1");
        // Bouton appuyé fires only on the frame of the press, so one frame of Entree moves up
        // once: 0.1 on both x and z.
        Assert.Equal(new Vector3(0.1f, 1, 0.1f), Character.position);
        Run("mouse 0 0 1");
        Assert.Contains("[si] [bouton appuyé] [entrée] [alors]", Code);
        Click("Valider");
        Assert.False(Editing);
    }

    [Fact]
    public void EachTokenOffersOnlyWhatMayFollowIt()
    {
        Start("Tutoriel");
        Run("mouse 0 0 1");
        Click("Tout supprimer");
        Offers("Instructions, Si, Bouger, Fin, Activer effet X, Desactiver effet X");
        Type("Si", "Bouton enfonce");
        Offers("Boutons, Fleche Haut, Fleche Gauche, Fleche Droite, Fleche Bas, Espace, Entree, Echap");
        Type("Fleche Haut");
        Offers("Instructions, Bouger, Activer effet X, Desactiver effet X");
        Type("Bouger");
        Offers("Directions, Haut, Gauche, Droite, Bas");
        Type("Haut");
        // After an action inside Si, the script may go on, turn to Sinon or close with Puis.
        Offers("Instructions, Sinon, Puis");
        Type("Sinon");
        Offers("Instructions, Bouger, Activer effet X, Desactiver effet X");
        Type("Activer effet X");
        Offers("Instructions, Si, Bouger, Fin, Activer effet X, Desactiver effet X");
        Type("Desactiver effet X");
        Offers("Instructions, Puis");
        Type("Puis", "Si", "Temps X", "Activer effet X");
        Offers("Instructions, Sinon, Puis");
        Type("Puis", "Fin");
        // After Fin, only the three fixed buttons remain.
        Offers("");
    }

    [Fact]
    public void TheObjectsTagTakesAwayTheActionsItCantDo()
    {
        Start("Tutoriel");
        Run("mouse 3 0 1");
        Click("Tout supprimer");
        // The object at (3, 0) gets neither Bouger nor Tirer, the trap at (-1, 5) gets Tirer
        // instead of Bouger, and the object at (5, 0) gets Bouger.
        Offers("Instructions, Si, Fin, Activer effet X, Desactiver effet X");
        Click("Fin", "Valider");
        Run("mouse -1 5 1");
        Click("Tout supprimer");
        Offers("Instructions, Si, Tirer, Fin, Activer effet X, Desactiver effet X");
        Click("Fin", "Valider");
        Run("mouse 5 0 1");
        Click("Tout supprimer");
        Offers("Instructions, Si, Bouger, Fin, Activer effet X, Desactiver effet X");
    }

    [Fact]
    public void SupprimerDernierTakesAConditionWithItsAlors()
    {
        Start("Tutoriel");
        Run("mouse 0 0 1");
        Click("Tout supprimer", "Si", "Bouton enfonce", "Fleche Haut", "Supprimer dernier");
        // Removing the key also removes the [alors] that came with it, which leaves the condition
        // open for another key.
        Assert.Equal("[debut] [si] [bouton enfoncé]", Code);
        Offers("Boutons, Fleche Haut, Fleche Gauche, Fleche Droite, Fleche Bas, Espace, Entree, Echap");
        Click("Supprimer dernier", "Effet X", "Supprimer dernier");
        // Effet X adds its condition and [alors] together, and one Supprimer dernier takes both
        // away.
        Assert.Equal("[debut] [si]", Code);
        Offers("Conditions, Bouton appuye, Bouton enfonce, Bouton relache, Temps X, Ecrase, Effet X");
    }

    [Fact]
    public void IfRunsOneBranchThenPuisAndNothingWithoutACondition()
    {
        Start("Tutoriel");
        bool[] effets = GameManager.Instance.effets;
        // Index 2 is effect 3, which the tutorial starts with on, so it is cleared before the
        // first run.
        effets[2] = false;
        Instruction script = new If(new Effet(1), new ActiverEffet(2), new ActiverEffet(3), new ActiverEffet(4));
        script.execute();
        // Effet(1) reads effets[0], which is false, so the Sinon block ActiverEffet(3) sets index
        // 2. The Puis block ActiverEffet(4) then sets index 3.
        Assert.Equal(new[] { false, false, true, true }, effets[0..4]);
        effets[0] = true;
        effets[2] = effets[3] = false;
        script.execute();
        // With effets[0] true, ActiverEffet(2) sets index 1, and Puis again sets index 3.
        Assert.Equal(new[] { true, true, false, true }, effets[0..4]);
        effets[1] = effets[3] = false;
        // With no condition, no block runs, not even the one after Puis.
        new If(null, new ActiverEffet(2), new ActiverEffet(3), new ActiverEffet(4)).execute();
        Assert.Equal(new[] { true, false, false, false }, effets[0..4]);
    }

    [Fact]
    public void TempsFiresOnceAPeriod()
    {
        Start("Tutoriel");
        Program(3, 0, "Si", "slide Temps X 2", "Temps X", "Activer effet X", "Sinon", "Desactiver effet X");
        int on = 0;
        for (int i = 0; i < 250; i++)
        {
            Run("wait 1");
            on += Effect(1) ? 1 : 0;
        }
        // The 250 frames of 0.02 s make 5 s. Effect 1 is on for exactly two frames, one each time
        // Temps fires, because Sinon turns it off again on the next frame.
        Assert.Equal(2, on);
    }

    [Fact]
    public void ATrapShootsWhereItsScriptSays()
    {
        Start("Tutoriel");
        Program(-1, 5, "Tirer", "Droite", "Puis");
        Run("wait 60");
        // The arrow ends up past x = 0, to the right of the trap at x = -1.
        Assert.True(Find("Fleche(Clone)").transform.position.x > 0);
    }

    [Fact]
    public void APlateOrTrapThatFallsIsDestroyed()
    {
        Start("Editor");
        Run("hold E 1");
        Click("Piege Fleche");
        Run("mouse 2 2 0");
        Click("Bloc Pression");
        Run("mouse -2 -2 0", "hold E 1");
        // Both blocks are moved below -30, and one frame is enough for both to be destroyed.
        Find("Piege Fleche(Clone)").transform.position = new Vector3(2, -31, 2);
        Find("Bloc Pression(Clone)").transform.position = new Vector3(-2, -31, -2);
        Run("wait 1");
        Assert.Null(Find("Piege Fleche(Clone)"));
        Assert.Null(Find("Bloc Pression(Clone)"));
    }

    [Fact]
    public void EachBlockButtonPicksItsBlock()
    {
        Start("Editor");
        Run("hold E 1");
        string[] blocks = { "Cube Terre", "Cube Herbe", "Cube Pierre", "Piege Fleche", "Bloc Pression", "Cube Deplacable" };
        for (int i = 0; i < blocks.Length; i++)
        {
            Click(blocks[i]);
            // Each block goes in its own cell, x from -3 to 2 at z = 3, and lands at y = 1, so
            // each clone's name is found only once.
            Run("mouse " + (i - 3) + " 3 0");
            Assert.Equal(new Vector3(i - 3, 1, 3), Find(blocks[i] + "(Clone)").transform.position);
        }
    }

    [Fact]
    public void TheLevelEditorStaysShutInTheTutorialAndOverTheCodeEditor()
    {
        Start("Tutoriel");
        Run("hold E 1");
        Assert.False(GameManager.Instance.isLevelEditing);
        Start("Editor");
        // While the code editor is open, E does not open the level editor.
        Run("mouse 0 0 1", "hold E 1");
        Assert.False(GameManager.Instance.isLevelEditing);
        Assert.True(Editing);
    }

    private static void Offers(string buttons)
    {
        // The three editing buttons are always listed first; an empty string leaves only them.
        Assert.Equal("Valider, Supprimer dernier, Tout supprimer" + (buttons == "" ? "" : ", " + buttons), Clickable);
    }
}
