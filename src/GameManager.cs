/*
 * Runs the in-game code editor. A scene object passes in its program text, which becomes a list of
 * numeric tokens, is edited by button presses, is shown again as bracketed text and, on
 * validation, is compiled into a linked chain of Instruction objects handed back to that object.
 * codeToStringList and stringListToText convert between the two forms, onButtonPress appends or
 * removes tokens, refreshHUDButtons shows only the button groups that may come next, and
 * stringListToInstructions builds the chain. setEditing must run before any button press, since it
 * sets the token list and the caller that later steps read. Effect flags and the trophy count also
 * live here.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Single shared instance: Awake keeps the first GameManager and destroys the game object of
    /// any other.
    /// </summary>
    private static GameManager instance;
    public static GameManager Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// Changed and read only by trophyCollected.
    /// </summary>
    private int trophiesCollected = 0;

    public bool isEditing;
    public bool isLevelEditing;
    public bool isInTutorial;
    /// <summary>
    /// Ten effect flags, indexed 0 to 9 by effect numbers 1 to 10; ActiverEffet sets entry number
    /// minus one to true.
    /// </summary>
    public bool[] effets = new bool[10];

    public Tuto tuto;

    public Canvas canvas;
    private GameObject codeEditor;
    private GameObject levelEditor;

    private ConditionsButtonController conditions_btn;
    private InstructionsButtonController instructions_btn;
    private BoutonsButtonController boutons_btn;
    private DirectionsButtonController directions_btn;

    /// <summary>
    /// Token form of the program being edited: "0.0" start, "1.0" if, "1.1" then, "1.2" else, "1.3"
    /// puis, "2.x" button condition kinds, "3.0" move, "3.1" shoot, "4.x" keys, "5.x" directions,
    /// "6.0" end, "7.n" time, "8.0" crushed, "9.n" effect n active, and "10.n" and "11.n" activate
    /// and deactivate effect n.
    /// </summary>
    private List<string> codeStrings = new List<string>();
    /// <summary>
    /// Object whose program is being edited. Its tag limits which actions are offered, and it
    /// receives the compiled chain.
    /// </summary>
    private GeneralComponent caller;
    public GameObject player;
    private Text codeText;

    void Awake() 
    {
        if (instance != null && instance != this) {
            Destroy(gameObject);
        } else {
            instance = this;
        }
        // Depends on the canvas hierarchy order. Child 0 is the code editor panel and child 1 the
        // level editor. Inside the panel, the first child of child 1 holds the Text, and children
        // 2 to 5 hold the four button groups.
        Transform code_editor_panel = canvas.transform.GetChild(0);
        codeEditor = code_editor_panel.gameObject;
        levelEditor = canvas.transform.GetChild(1).gameObject;
        codeText = code_editor_panel.GetChild(1).GetChild(0).GetComponent<Text>();

        conditions_btn = code_editor_panel.GetChild(2).GetComponent<ConditionsButtonController>();
        instructions_btn = code_editor_panel.GetChild(3).GetComponent<InstructionsButtonController>();
        boutons_btn = code_editor_panel.GetChild(4).GetComponent<BoutonsButtonController>();
        directions_btn = code_editor_panel.GetChild(5).GetComponent<DirectionsButtonController>();

        // Both editors start hidden until setEditing opens the code editor.
        codeEditor.SetActive(false);
        levelEditor.SetActive(false);
        isEditing = false;
    }

    public void setNoLongerEditing() {
        // Compiles the current tokens and gives them to the caller. An invalid list yields a chain
        // holding only a start and an end.
        caller.GetComponent<GeneralComponent>().setStartingInstruction(stringListToInstructions(codeStrings));
        codeEditor.SetActive(false);
        levelEditor.SetActive(false);
        isEditing = false;
    }

    /// <summary>
    /// Opens the editor for one object. The token list is rebuilt from its current program text, so
    /// editing continues from what it already had.
    /// </summary>
    public void setEditing(string text, GeneralComponent caller) {
        codeText.text = text;
        codeStrings = codeToStringList(text);
        this.caller = caller;
        codeEditor.SetActive(true);
        levelEditor.SetActive(false);

        // Every group starts hidden; refreshHUDButtons first runs on the first button press.
        boutons_btn.setActive(false);
        conditions_btn.setActive(false);
        instructions_btn.setActive(false);
        directions_btn.setActive(false);

        isEditing = true;
    }

    /// <summary>
    /// Maps the pressed button's name to one or two tokens appended to codeStrings, then redraws
    /// the text and the button groups. A name not listed changes no tokens but still triggers the
    /// redraw.
    /// </summary>
    public void onButtonPress(Button b) {
        switch (b.name) {
            case "Si":
            codeStrings.Add("1.0");
            break;

            case "Sinon":
            codeStrings.Add("1.2");
            break;

            case "Puis":
            codeStrings.Add("1.3");
            break;

            case "Bouton appuye":
            codeStrings.Add("2.0");
            break;

            case "Bouton enfonce":
            codeStrings.Add("2.1");
            break;

            case "Bouton relache":
            codeStrings.Add("2.2");
            break;

            // A complete condition appends "1.1" itself, so the list ends on "then" and the next
            // state asks for an action. The slider value is added as text and later read back with
            // int.Parse, so it must print as a whole number; a value of 3 gives "7.3".
            case "Temps X":
            codeStrings.Add("7." + b.transform.GetChild(0).GetComponent<Slider>().value);
            codeStrings.Add("1.1");
            break;

            case "Ecrase":
            codeStrings.Add("8.0");
            codeStrings.Add("1.1");
            break;

            case "Effet X":
            codeStrings.Add("9." + b.transform.GetChild(0).GetComponent<Slider>().value);
            codeStrings.Add("1.1");
            break;

            // A key completes a button condition, giving for example "2.0", "4.1", "1.1".
            case "Fleche Haut":
            codeStrings.Add("4.1");
            codeStrings.Add("1.1");
            break;

            case "Fleche Bas":
            codeStrings.Add("4.3");
            codeStrings.Add("1.1");
            break;

            case "Fleche Gauche":
            codeStrings.Add("4.0");
            codeStrings.Add("1.1");
            break;

            case "Fleche Droite":
            codeStrings.Add("4.2");
            codeStrings.Add("1.1");
            break;

            case "Espace":
            codeStrings.Add("4.4");
            codeStrings.Add("1.1");
            break;

            case "Entree":
            codeStrings.Add("4.5");
            codeStrings.Add("1.1");
            break;

            case "Echap":
            codeStrings.Add("4.6");
            codeStrings.Add("1.1");
            break;

            case "Haut":
            codeStrings.Add("5.1");
            // After a direction in an else branch the list ends with "1.2", "3.0", "5.x", so the
            // else marker sits three from the end and "1.3" is added to close the if block. At
            // least three tokens must exist.
            if (codeStrings[codeStrings.Count - 3] == "1.2") //on est dans le else
            {
                codeStrings.Add("1.3");
            }
            break;

            case "Bas":
            codeStrings.Add("5.3");
            if (codeStrings[codeStrings.Count - 3] == "1.2") //on est dans le else
            {
                codeStrings.Add("1.3");
            }
            break;

            case "Gauche":
            codeStrings.Add("5.0");
            if (codeStrings[codeStrings.Count - 3] == "1.2") //on est dans le else
            {
                codeStrings.Add("1.3");
            }
            break;

            case "Droite":
            codeStrings.Add("5.2");
            if (codeStrings[codeStrings.Count - 3] == "1.2") //on est dans le else
            {
                codeStrings.Add("1.3");
            }
            break;

            case "Activer effet X":
            codeStrings.Add("10." + b.transform.GetChild(0).GetComponent<Slider>().value);
            // An effect action is a single token, so here the else marker sits two from the end
            // instead of three.
            if (codeStrings[codeStrings.Count - 2] == "1.2") //on est dans le else
            {
                codeStrings.Add("1.3");
            }
            break;

            case "Desactiver effet X":
            codeStrings.Add("11." + b.transform.GetChild(0).GetComponent<Slider>().value);
            if (codeStrings[codeStrings.Count - 2] == "1.2") //on est dans le else
            {
                codeStrings.Add("1.3");
            }
            break;

            // Move and shoot only open the direction group; the direction token then completes the
            // action.
            case "Bouger":
            codeStrings.Add("3.0");
            break;

            case "Tirer":
            codeStrings.Add("3.1");
            break;

            // Ends the program; a list that starts with "0.0" now passes isCodeValid.
            case "Fin":
            codeStrings.Add("6.0");
            break;

            case "Supprimer dernier":
            // The first token, the start marker, is never removed. When the last token is "1.1",
            // it goes together with the token before it, undoing the pair a condition button
            // added: "1.0", "8.0", "1.1" becomes "1.0". For a key condition only the key goes, so
            // the button kind stays and a key can be picked again.
            if (codeStrings.Count > 1)
            {
                if (codeStrings[codeStrings.Count - 1] == "1.1") //cas où on veut supprimer une condition
                {
                    codeStrings.RemoveAt(codeStrings.Count - 1);
                }
            codeStrings.RemoveAt(codeStrings.Count - 1);
            }
            break;

            case "Tout supprimer":
            // Leaves only the first token.
            while (codeStrings.Count > 1)
            {
            codeStrings.RemoveAt(codeStrings.Count - 1);
            }
            break;

            case "Valider":
            // Only a list that starts with "0.0" and ends with "6.0" closes the editor; otherwise
            // editing goes on.
            if(isCodeValid(codeStrings)) {
                setNoLongerEditing();
            }
            break;
        }
        // Runs after every press, including the one that closed the editor.
        codeText.text = stringListToText(codeStrings);
        refreshHUDButtons();
    }

    /// <summary>
    /// Chooses the visible groups from the last token. Condition tokens never end the list, because
    /// their buttons append "1.1". The "10.n" and "11.n" tokens are handled after the switch. The
    /// list must not be empty.
    /// </summary>
    private void refreshHUDButtons() {
        switch (codeStrings[codeStrings.Count-1])
        {
            case "0.0":
            setButtons(false, true, false, false);
            // A lone start marker means an empty program, so an action or the end may follow.
            instructions_btn.waitingForActionOrEnd();
            break;

            case "1.0": //après un si on peut mettre une condition
                setButtons(true, false, false, false);
            break;

            case "1.1": //après une condition permet d'entrer dans l'alors, après le alors on peut mettre une instruction
            setButtons(false, true, false, false);
            instructions_btn.waitingForAction();
            break;
            
            case "1.2": //après un sinon on peut mettre une instruction
            setButtons(false, true, false, false);
            instructions_btn.waitingForAction();
            break;

            case "1.3": //après un puis on peut mettre une instruction ou fin
            setButtons(false, true, false, false);
            instructions_btn.waitingForActionOrEnd();
            break;

            case "2.0": //sequence du bouton appuyé
            setButtons(false, false, true, false);
            break;

            case "2.1": //sequence du bouton enfoncé
            setButtons(false, false, true, false);
            break;

            case "2.2": //sequence du bouton relaché
            setButtons(false, false, true, false);
            break;

            // Move and shoot both wait for a direction.
            case "3.0": //sequence du bouger
            setButtons(false, false, false, true);
            break;

            case "3.1": //sequence du tirer
            setButtons(false, false, false, true);
            break;

            case "5.0": //on vient de faire une action donc on revient sur le choix entre un puis et un sinon
            setButtons(false, true, false, false);
            instructions_btn.waitingForSinonOrPuis();
            break;

            case "5.1":
            setButtons(false, true, false, false);
            instructions_btn.waitingForSinonOrPuis();
            break;

            case "5.2":
            setButtons(false, true, false, false);
            instructions_btn.waitingForSinonOrPuis();
            break;

            case "5.3":
            setButtons(false, true, false, false);
            instructions_btn.waitingForSinonOrPuis();
            break;
            
            // Nothing can follow the end; only deletion or validation remain.
            case "6.0": //après fin il n'y a plus d'instruction donc rien ne peut être ajouté
            setButtons(false, false, false, false);
            break;
        }
        //choix après une action en elle même
        if (codeStrings[codeStrings.Count-1].ToCharArray()[0] == '1' && codeStrings[codeStrings.Count-1].ToCharArray()[1] == '0') //cas où il y a au début un "10"
            {
                if (codeStrings[codeStrings.Count-2] == "1.1") { //en première instruction de l'alors
                setButtons(false, true, false, false);
                instructions_btn.waitingForSinonOrPuis();
                }
                else { //en deuxième instructions du alors ou en première du sinon
                setButtons(false, true, false, false);
                instructions_btn.waitingForPuis();
                }
            }

        if (codeStrings[codeStrings.Count-1].ToCharArray()[0] == '1' && codeStrings[codeStrings.Count-1].ToCharArray()[1] == '1') //cas où il y a au début un "11"
            {
                if (codeStrings[codeStrings.Count-2] == "1.1") { //en première instruction de l'alors
                setButtons(false, true, false, false);
                instructions_btn.waitingForSinonOrPuis();
                }
                else { //en deuxième instructions du alors ou en première du sinon
                setButtons(false, true, false, false);
                instructions_btn.waitingForPuis();
                }
            }

        //retire la possibilité de certaine action si l'objet soit l'appelant ne peut pas mettre en action cette instruction (ou déplacement)
        switch (caller.gameObject.tag)
        {
            case "Player":
            instructions_btn.btn_tirer.interactable = false;
            break;

            case "MovingWall":
            instructions_btn.btn_tirer.interactable = false;
            break;

            case "Ground":
            instructions_btn.btn_tirer.interactable = false;
            instructions_btn.btn_bouger.interactable = false;
            break;

            case "Wall":
            instructions_btn.btn_tirer.interactable = false;
            instructions_btn.btn_bouger.interactable = false;
            break;

            case "PressurePlate":
            instructions_btn.btn_tirer.interactable = false;
            instructions_btn.btn_bouger.interactable = false;
            break;

            case "ShootingTrap":
            instructions_btn.btn_bouger.interactable = false;
            break;
        }
        
    }
    
    /// <summary>
    /// Order is conditions, instructions, button kinds, directions; each group is shown or hidden
    /// exactly as passed.
    /// </summary>
    private void setButtons(bool cond, bool inst, bool bout, bool dir) {
        conditions_btn.setActive(cond);
        instructions_btn.setActive(inst);
        boutons_btn.setActive(bout);
        directions_btn.setActive(dir);
    }

    /// <summary>
    /// Checks only the two ends, not the tokens between them; an empty list throws on text[0].
    /// </summary>
    private bool isCodeValid(List<string> text) {
        if (text[0] == "0.0" && text[text.Count - 1] == "6.0") {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Works on a copy, so codeStrings is left intact for the editor. Tokens are consumed from the
    /// front while i tracks the tail of the chain: each new node is linked to the tail and then
    /// becomes the tail.
    /// </summary>
    private StartingInstruction stringListToInstructions(List<string> stringText) {
        if (isCodeValid(stringText)) {
            List<string> text = new List<string>(stringText);
            StartingInstruction s = new StartingInstruction(null);
            Instruction i = s;
            text.RemoveAt(0); //retire début

            // Each pass consumes one whole statement, either an if block closed by "1.3" or a lone
            // action followed by "1.3". The loop stops when "6.0" reaches the front.
            while(text[0] != "6.0") {
                if(text[0] == "1.0") { //si on a si alors and sinon
                    text.RemoveAt(0);
                    If a = new If(null, null, null, null);
                    if(text[0].ToCharArray()[0] == '2') { //si on a une condition bouton
                        // Kind and key start as defaults and are replaced by the tokens that
                        // follow; "2.1", "4.4" gives BoutonEnfonce with Space.
                        Bouton b = new BoutonAppuye(KeyCode.LeftArrow);
                        if(text[0] == "2.0") {
                                b = new BoutonAppuye(KeyCode.LeftArrow);
                            }
                            if(text[0] == "2.1") {
                                b = new BoutonEnfonce(KeyCode.LeftArrow);
                            }
                            if(text[0] == "2.2") {
                                b = new BoutonRelache(KeyCode.LeftArrow);
                            }
                            text.RemoveAt(0);
                            if(text[0] == "4.0") {
                                b.setKey(KeyCode.LeftArrow);
                            }
                            if(text[0] == "4.1") {
                                b.setKey(KeyCode.UpArrow);
                            }
                            if(text[0] == "4.2") {
                                b.setKey(KeyCode.RightArrow);
                            }
                            if(text[0] == "4.3") {
                                b.setKey(KeyCode.DownArrow);
                            }
                            if(text[0] == "4.4") {
                                b.setKey(KeyCode.Space);
                            }
                            if(text[0] == "4.5") {
                                b.setKey(KeyCode.KeypadEnter);
                            }
                            if(text[0] == "4.6") {
                                b.setKey(KeyCode.Escape);
                            }
                            text.RemoveAt(0);
                            a.setCondition(b);
                    }
                    if(text[0].ToCharArray()[0] == '7') { //si on a une condition temps
                        // Reads the number after "7.", so "7.10" gives 10.
                        int j = int.Parse(text[0].Substring(2));
                        Temps t = new Temps(j, caller);
                        text.RemoveAt(0);
                        a.setCondition(t);
                    }
                    // The crushed condition takes no number and is bound to the caller, like the
                    // time condition.
                    if(text[0] == "8.0") { //si on a une condition écrasé
                        Ecrase d = new Ecrase(caller);
                        text.RemoveAt(0);
                        a.setCondition(d);
                    }
                    if(text[0].ToCharArray()[0] == '9') { //si on a une condition effet
                        // Effect number after "9.", so "9.4" gives effect 4.
                        int e = int.Parse(text[0].Substring(2));
                        Effet f = new Effet(e);
                        text.RemoveAt(0);
                        a.setCondition(f);
                    }
                    // Drops the "1.1" that every condition is followed by.
                    text.RemoveAt(0);
                    // The direction token is read next and then dropped; LEFT remains if no "5.x"
                    // matches.
                    if(text[0] == "3.0") { //si action dans le alors est bouge
                        text.RemoveAt(0);
                        Bouger bt = new Bouger(Bouger.Direction.LEFT, caller);
                            if(text[0] == "5.0") {
                                bt.setDirection(Bouger.Direction.LEFT);
                            }
                            if(text[0] == "5.1") {
                                bt.setDirection(Bouger.Direction.UP);
                            }
                            if(text[0] == "5.2") {
                                bt.setDirection(Bouger.Direction.RIGHT);
                            }
                            if(text[0] == "5.3") {
                                bt.setDirection(Bouger.Direction.DOWN);
                            }
                            text.RemoveAt(0);
                        a.setInstructionTrue(bt);
                    }
                    if(text[0] == "3.1") { //si action dans le alors est tirer
                        text.RemoveAt(0);
                        Tirer t = new Tirer(Tirer.Direction.LEFT, caller);
                            if(text[0] == "5.0") {
                                t.setDirection(Tirer.Direction.LEFT);
                            }
                            if(text[0] == "5.1") {
                                t.setDirection(Tirer.Direction.UP);
                            }
                            if(text[0] == "5.2") {
                                t.setDirection(Tirer.Direction.RIGHT);
                            }
                            if(text[0] == "5.3") {
                                t.setDirection(Tirer.Direction.DOWN);
                            }
                            text.RemoveAt(0);
                        a.setInstructionTrue(t);
                    }
                    // Remove(2) keeps the first two characters, so "10.3" matches and Substring(3)
                    // reads 3. Three-character tokens such as "3.0" give "3." and match neither
                    // effect case.
                    if(text[0].Remove(2) == "10") { //si action dans le alors est activer X
                        int x = int.Parse(text[0].Substring(3));
                        text.RemoveAt(0);
                        ActiverEffet ae = new ActiverEffet(x);
                        a.setInstructionTrue(ae);
                    }
                    if(text[0].Remove(2) == "11") { //si action dans le alors est désactiver X
                        int x = int.Parse(text[0].Substring(3));
                        text.RemoveAt(0);
                        DesactiverEffet de = new DesactiverEffet(x);
                        a.setInstructionTrue(de);
                    }
                    // The else branch is optional; without "1.2" no false instruction is set here.
                    if(text[0] == "1.2") { //si on a un sinon
                        text.RemoveAt(0);
                        if(text[0] == "3.0") { //si action dans le sinon est bouge
                        text.RemoveAt(0);
                        Bouger bt = new Bouger(Bouger.Direction.LEFT, caller);
                            if(text[0] == "5.0") {
                                bt.setDirection(Bouger.Direction.LEFT);
                            }
                            if(text[0] == "5.1") {
                                bt.setDirection(Bouger.Direction.UP);
                            }
                            if(text[0] == "5.2") {
                                bt.setDirection(Bouger.Direction.RIGHT);
                            }
                            if(text[0] == "5.3") {
                                bt.setDirection(Bouger.Direction.DOWN);
                            }
                            text.RemoveAt(0);
                        a.setInstructionFalse(bt);
                        }
                        if(text[0] == "3.1") { //si action dans le sinon est tirer
                            text.RemoveAt(0);
                            Tirer t = new Tirer(Tirer.Direction.LEFT, caller);
                                if(text[0] == "5.0") {
                                    t.setDirection(Tirer.Direction.LEFT);
                                }
                                if(text[0] == "5.1") {
                                    t.setDirection(Tirer.Direction.UP);
                                }
                                if(text[0] == "5.2") {
                                    t.setDirection(Tirer.Direction.RIGHT);
                                }
                                if(text[0] == "5.3") {
                                    t.setDirection(Tirer.Direction.DOWN);
                                }
                                text.RemoveAt(0);
                            a.setInstructionFalse(t);
                        }
                        if(text[0].Remove(2) == "10") { //si action dans le sinon est activer X
                            int x = int.Parse(text[0].Substring(3));
                            text.RemoveAt(0);
                            ActiverEffet ae = new ActiverEffet(x);
                            a.setInstructionFalse(ae);
                        }
                        if(text[0].Remove(2) == "11") { //si action dans le sinon est désactiver X
                            int x = int.Parse(text[0].Substring(3));
                            text.RemoveAt(0);
                            DesactiverEffet de = new DesactiverEffet(x);
                            a.setInstructionFalse(de);
                        }
                    }
                    // Only the if node joins the main chain; its branch actions are held by the if
                    // node, not linked onward here.
                    i.setInstructionThen(a); //on définit l'instruction à suivre
                    i = a;
                    // Drops the "1.3" that closes the if block.
                    text.RemoveAt(0);
                }
                if(text[0] == "3.0") { //si on a une instruction bouger
                    text.RemoveAt(0);
                    Bouger b = new Bouger(Bouger.Direction.LEFT, caller);
                    if(text[0] == "5.0") {
                        b.setDirection(Bouger.Direction.LEFT);
                    }
                    if(text[0] == "5.1") {
                        b.setDirection(Bouger.Direction.UP);
                    }
                    if(text[0] == "5.2") {
                        b.setDirection(Bouger.Direction.RIGHT);
                    }
                    if(text[0] == "5.3") {
                        b.setDirection(Bouger.Direction.DOWN);
                    }
                    // isAlone makes toCode write the "[puis]" that follows each lone action, so
                    // the rendered text parses back into the same tokens.
                    b.isAlone = true;
                    text.RemoveAt(0);
                    i.setInstructionThen(b);
                    // The second removal drops the "1.3" after the direction.
                    text.RemoveAt(0);
                    i = b;
                }
                if(text[0] == "3.1") { //si on a une instruction tirer
                    text.RemoveAt(0);
                    Tirer t = new Tirer(Tirer.Direction.LEFT, caller);
                    if(text[0] == "5.0") {
                        t.setDirection(Tirer.Direction.LEFT);
                    }
                    if(text[0] == "5.1") {
                        t.setDirection(Tirer.Direction.UP);
                    }
                    if(text[0] == "5.2") {
                        t.setDirection(Tirer.Direction.RIGHT);
                    }
                    if(text[0] == "5.3") {
                        t.setDirection(Tirer.Direction.DOWN);
                    }
                    text.RemoveAt(0);
                    t.isAlone = true;
                    i.setInstructionThen(t);
                    text.RemoveAt(0);
                    i = t;
                }
                // A lone effect action is laid out as "10.n" then "1.3".
                if(text[0].Remove(2) == "10") { //si on a une instruction activer effet X
                    int x = int.Parse(text[0].Substring(3));
                    text.RemoveAt(0);
                    ActiverEffet ae = new ActiverEffet(x);
                    ae.isAlone = true;
                    i.setInstructionThen(ae);
                    text.RemoveAt(0);
                    i = ae;
                }
                if(text[0].Remove(2) == "11") { //si on a une instruction désactiver effet X
                    int x = int.Parse(text[0].Substring(3));
                    text.RemoveAt(0);
                    DesactiverEffet de = new DesactiverEffet(x);
                    de.isAlone = true;
                    i.setInstructionThen(de);
                    text.RemoveAt(0);
                    i = de;
                }
            }
            // Closes the chain after the last statement.
            i.setInstructionThen(new EndingInstruction()); //on met la fin
            return s;
        }
        // An invalid list still gives a usable chain that goes straight from start to end.
        return new StartingInstruction(new EndingInstruction());
    }

    private List<string> codeToStringList(string text) {
        // Spaces and newlines are removed first, so each tag is matched in compact form: "[activer
        // effet 3]" becomes "[activereffet3]". Each tag turns into its token plus a space. The
        // closing bracket keeps "[temps1]" from matching inside "[temps10]".
        text = text.Replace(" ", string.Empty);
        text = text.Replace("\n", string.Empty);
        text = text.Replace("[désactivereffet10]", "11.10 ");
        text = text.Replace("[désactivereffet9]", "11.9 ");
        text = text.Replace("[désactivereffet8]", "11.8 ");
        text = text.Replace("[désactivereffet7]", "11.7 ");
        text = text.Replace("[désactivereffet6]", "11.6 ");
        text = text.Replace("[désactivereffet5]", "11.5 ");
        text = text.Replace("[désactivereffet4]", "11.4 ");
        text = text.Replace("[désactivereffet3]", "11.3 ");
        text = text.Replace("[désactivereffet2]", "11.2 ");
        text = text.Replace("[désactivereffet1]", "11.1 ");
        text = text.Replace("[activereffet10]", "10.10 ");
        text = text.Replace("[activereffet9]", "10.9 ");
        text = text.Replace("[activereffet8]", "10.8 ");
        text = text.Replace("[activereffet7]", "10.7 ");
        text = text.Replace("[activereffet6]", "10.6 ");
        text = text.Replace("[activereffet5]", "10.5 ");
        text = text.Replace("[activereffet4]", "10.4 ");
        text = text.Replace("[activereffet3]", "10.3 ");
        text = text.Replace("[activereffet2]", "10.2 ");
        text = text.Replace("[activereffet1]", "10.1 ");
        text = text.Replace("[effet10actif]", "9.10 ");
        text = text.Replace("[effet9actif]", "9.9 ");
        text = text.Replace("[effet8actif]", "9.8 ");
        text = text.Replace("[effet7actif]", "9.7 ");
        text = text.Replace("[effet6actif]", "9.6 ");
        text = text.Replace("[effet5actif]", "9.5 ");
        text = text.Replace("[effet4actif]", "9.4 ");
        text = text.Replace("[effet3actif]", "9.3 ");
        text = text.Replace("[effet2actif]", "9.2 ");
        text = text.Replace("[effet1actif]", "9.1 ");
        text = text.Replace("[écrasé]", "8.0 ");
        text = text.Replace("[temps10]", "7.10 ");
        text = text.Replace("[temps9]", "7.9 ");
        text = text.Replace("[temps8]", "7.8 ");
        text = text.Replace("[temps7]", "7.7 ");
        text = text.Replace("[temps6]", "7.6 ");
        text = text.Replace("[temps5]", "7.5 ");
        text = text.Replace("[temps4]", "7.4 ");
        text = text.Replace("[temps3]", "7.3 ");
        text = text.Replace("[temps2]", "7.2 ");
        text = text.Replace("[temps1]", "7.1 ");
        // Labels without a number map to fixed tokens, for example "[fin]" to "6.0".
        text = text.Replace("[fin]", "6.0 ");
        text = text.Replace("[gauche]", "5.0 ");
        text = text.Replace("[haut]", "5.1 ");
        text = text.Replace("[droite]", "5.2 ");
        text = text.Replace("[bas]", "5.3 ");
        text = text.Replace("[flèchegauche]", "4.0 ");
        text = text.Replace("[flèchehaut]", "4.1 ");
        text = text.Replace("[flèchedroite]", "4.2 ");
        text = text.Replace("[flèchebas]", "4.3 ");
        text = text.Replace("[espace]", "4.4 ");
        text = text.Replace("[entrée]", "4.5 ");
        text = text.Replace("[échap]", "4.6 ");
        text = text.Replace("[tirer]", "3.1 ");
        text = text.Replace("[bouger]", "3.0 ");
        text = text.Replace("[boutonappuyé]", "2.0 ");
        text = text.Replace("[boutonenfoncé]", "2.1 ");
        text = text.Replace("[boutonrelaché]", "2.2 ");
        text = text.Replace("[si]", "1.0 ");
        text = text.Replace("[alors]", "1.1 ");
        text = text.Replace("[sinon]", "1.2 ");
        text = text.Replace("[puis]", "1.3 ");
        text = text.Replace("[debut]", "0.0 ");
        // Split with no arguments splits on whitespace. The space after the last token leaves one
        // empty string at the end, which is removed below.
        string[] word = text.Split(); //word contient désormais la liste de toutes les actions sous forme de strings
        
        List<string> stringText = new List<string>();
        for (int i = 0; i < word.Length; i++)
        {
            stringText.Add(word[i]);
        }
        stringText.RemoveAt(stringText.Count-1); //le dernier élément est vide
        return stringText;
    }

    /// <summary>
    /// Joins the tokens with spaces, then turns each token back into a bracketed label. Multi-line
    /// labels and "[puis]" spacing come from the newlines in the replacements.
    /// </summary>
    private string stringListToText(List<string> list) {
        string text = string.Empty;
        foreach(string s in list) {
            text += s + " ";
        }
        // Order matters because the patterns are plain substrings. "11.10" and "10.10" come before
        // "11.1" and "10.1", and "9.10" and "7.10" come before "9.1" and "7.1". All two-digit
        // prefixes come before "1.0" and "1.1". So "10.10" becomes "[activer effet 10]", not
        // "[activer effet 1]" followed by 0, and "11.1" is never partly read as "1.1".
        text = text.Replace("11.10", "[désactiver effet 10]\n");
        text = text.Replace("11.9", "[désactiver effet 9]\n");
        text = text.Replace("11.8", "[désactiver effet 8]\n");
        text = text.Replace("11.7", "[désactiver effet 7]\n");
        text = text.Replace("11.6", "[désactiver effet 6]\n");
        text = text.Replace("11.5", "[désactiver effet 5]\n");
        text = text.Replace("11.4", "[désactiver effet 4]\n");
        text = text.Replace("11.3", "[désactiver effet 3]\n");
        text = text.Replace("11.2", "[désactiver effet 2]\n");
        text = text.Replace("11.1", "[désactiver effet 1]\n");
        text = text.Replace("10.10", "[activer effet 10]\n");
        text = text.Replace("10.9", "[activer effet 9]\n");
        text = text.Replace("10.8", "[activer effet 8]\n");
        text = text.Replace("10.7", "[activer effet 7]\n");
        text = text.Replace("10.6", "[activer effet 6]\n");
        text = text.Replace("10.5", "[activer effet 5]\n");
        text = text.Replace("10.4", "[activer effet 4]\n");
        text = text.Replace("10.3", "[activer effet 3]\n");
        text = text.Replace("10.2", "[activer effet 2]\n");
        text = text.Replace("10.1", "[activer effet 1]\n");
        text = text.Replace("9.10", "[effet 10 actif] ");
        text = text.Replace("9.1", "[effet 1 actif] ");
        text = text.Replace("9.2", "[effet 2 actif] ");
        text = text.Replace("9.3", "[effet 3 actif] ");
        text = text.Replace("9.4", "[effet 4 actif] ");
        text = text.Replace("9.5", "[effet 5 actif] ");
        text = text.Replace("9.6", "[effet 6 actif] ");
        text = text.Replace("9.7", "[effet 7 actif] ");
        text = text.Replace("9.8", "[effet 8 actif] ");
        text = text.Replace("9.9", "[effet 9 actif] ");
        // The labels already written contain no dotted numbers, so later passes leave them
        // untouched.
        text = text.Replace("8.0", "[écrasé] ");
        text = text.Replace("7.10", "[temps 10] ");
        text = text.Replace("7.9", "[temps 9] ");
        text = text.Replace("7.8", "[temps 8] ");
        text = text.Replace("7.7", "[temps 7] ");
        text = text.Replace("7.6", "[temps 6] ");
        text = text.Replace("7.5", "[temps 5] ");
        text = text.Replace("7.4", "[temps 4] ");
        text = text.Replace("7.3", "[temps 3] ");
        text = text.Replace("7.2", "[temps 2] ");
        text = text.Replace("7.1", "[temps 1] ");
        text = text.Replace("6.0", "[fin]\n");
        text = text.Replace("5.0", "[gauche] ");
        text = text.Replace("5.1", "[haut]\n");
        text = text.Replace("5.2", "[droite]\n");
        text = text.Replace("5.3", "[bas]\n");
        text = text.Replace("4.0", "[flèche gauche] ");
        text = text.Replace("4.1", "[flèche haut] ");
        text = text.Replace("4.2", "[flèche droite] ");
        text = text.Replace("4.3", "[flèche bas] ");
        text = text.Replace("4.4", "[espace] ");
        text = text.Replace("4.5", "[entrée] ");
        text = text.Replace("4.6", "[échap] ");
        text = text.Replace("3.1", "[tirer] ");
        text = text.Replace("3.0", "[bouger] ");
        text = text.Replace("2.0", "[bouton appuyé] ");
        text = text.Replace("2.1", "[bouton enfoncé] ");
        text = text.Replace("2.2", "[bouton relaché] ");
        // The single-digit structure tokens come last, after every longer token that contains them
        // has been replaced.
        text = text.Replace("1.0", "[si] ");
        text = text.Replace("1.1", "[alors]\n");
        text = text.Replace("1.2", "\n[sinon]\n");
        text = text.Replace("1.3", "\n[puis]\n\n");
        text = text.Replace("0.0", "[debut]\n\n");
        return text;
    }

    /// <summary>
    /// Counts trophies, and the seventh loads the main menu. The tutorial entry at index count
    /// minus one is still written in the same call, so the first trophy shows entry 0.
    /// </summary>
    public void trophyCollected() {
        trophiesCollected++;
        if (trophiesCollected == 7) {
            SceneManager.LoadScene("MainMenu");
        }
        tuto.writeTuto(trophiesCollected-1);
    }
}
