/*
 * Parent menu button for eight instruction buttons. It shows or hides them, and its waitingFor
 * methods grey out the buttons that may not be used next. The waitingFor methods only ever disable
 * buttons; setActive is the one place that makes them clickable again, so a lock lasts until the
 * menu is next shown or hidden. Two slider handlers rewrite the labels of the effect buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstructionsButtonController : MonoBehaviour {
    public Button this_button;

    // Les boutons à l'intérieur
    public Button btn_si;
    public Button btn_sinon;
    public Button btn_puis;
    public Button btn_bouger;
    public Button btn_tirer;
    public Button btn_fin;
    public Button btn_activer_effet;
    public Text text_activer_effet;
    public Button btn_desactiver_effet;
    public Text text_desactiver_effet;
    
    // Use this for initialization
    void Awake()
    {
        // Children 0 to 7 are read by index in the order of the fields, and the two effect labels
        // are child 1 of their buttons, so the hierarchy order must match.
        this_button = GetComponent<Button>();
        btn_si = transform.GetChild(0).GetComponent<Button>();
        btn_sinon = transform.GetChild(1).GetComponent<Button>();
        btn_puis = transform.GetChild(2).GetComponent<Button>();
        btn_bouger = transform.GetChild(3).GetComponent<Button>();
        btn_tirer = transform.GetChild(4).GetComponent<Button>();
        btn_fin = transform.GetChild(5).GetComponent<Button>();
        btn_activer_effet = transform.GetChild(6).GetComponent<Button>();
        text_activer_effet = btn_activer_effet.transform.GetChild(1).GetComponent<Text>();
        btn_desactiver_effet = transform.GetChild(7).GetComponent<Button>();
        text_desactiver_effet = btn_desactiver_effet.transform.GetChild(1).GetComponent<Text>();
    }

    public void setActive(bool active)
    {
        this_button.interactable = active;
        // Makes every child clickable again before showing or hiding, which clears any lock left
        // by an earlier waitingFor call.
        btn_si.interactable = true;
        btn_sinon.interactable = true;
        btn_puis.interactable = true;
        btn_bouger.interactable = true;
        btn_tirer.interactable = true;
        btn_fin.interactable = true;
        btn_activer_effet.interactable = true;
        btn_desactiver_effet.interactable = true;

        btn_si.gameObject.SetActive(active);
        btn_sinon.gameObject.SetActive(active);
        btn_puis.gameObject.SetActive(active);
        btn_bouger.gameObject.SetActive(active);
        btn_tirer.gameObject.SetActive(active);
        btn_fin.gameObject.SetActive(active);
        btn_activer_effet.gameObject.SetActive(active);
        btn_desactiver_effet.gameObject.SetActive(active);
    }

    public void waitingForAction()
    {
        // Leaves only bouger, tirer and the two effect buttons clickable, provided setActive reset
        // them before.
        btn_si.interactable = false;
        btn_sinon.interactable = false;
        btn_puis.interactable = false;
        btn_fin.interactable = false;
    }

    public void waitingForActionOrEnd()
    {
        // Disables only sinon and puis. The other buttons keep the state they already had, so this
        // does not undo an earlier lock.
        btn_sinon.interactable = false;
        btn_puis.interactable = false;
    }

    public void waitingForSinonOrPuis()
    {
        // After this, sinon and puis are the only children still clickable.
        btn_si.interactable = false;
        btn_bouger.interactable = false;
        btn_tirer.interactable = false;
        btn_activer_effet.interactable = false;
        btn_desactiver_effet.interactable = false;
        btn_fin.interactable = false;
    }

    public void waitingForPuis()
    {
        // After this, puis is the only child still clickable.
        btn_si.interactable = false;
        btn_sinon.interactable = false;
        btn_bouger.interactable = false;
        btn_tirer.interactable = false;
        btn_activer_effet.interactable = false;
        btn_desactiver_effet.interactable = false;
        btn_fin.interactable = false;
    }

    public void activerEffetSlider(Slider s)
    {
        // s.value is a float, so a slider at 2 shows "Activer effet 2".
        text_activer_effet.text = "Activer effet " + s.value;
    }

    public void desactiverEffetSlider(Slider s)
    {
        text_desactiver_effet.text = "Désactiver effet " + s.value;
    }
}
