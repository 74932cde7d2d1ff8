/*
 * Parent menu button for six condition buttons. It shows or hides them together and rewrites the
 * labels of the time and effect buttons from slider values.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConditionsButtonController : MonoBehaviour {
    private Button this_button;

    // Les boutons à l'intérieur
    private Button btn_appuye;
    private Button btn_enfonce;
    private Button btn_relache;
    private Button btn_temps;
    private Text text_temps;
    private Button btn_bloc_ecrase;
    private Button btn_effet;
    private Text text_effet;

    // Use this for initialization
    void Awake () {
        this_button = GetComponent<Button>();
        // Children are read by index, so children 0 to 5 must stay in the order of these fields.
        // The time and effect labels are child 1 of their own buttons, so reordering the children
        // breaks these lookups.
        btn_appuye = transform.GetChild(0).GetComponent<Button>();
        btn_enfonce = transform.GetChild(1).GetComponent<Button>();
        btn_relache = transform.GetChild(2).GetComponent<Button>();
        btn_temps = transform.GetChild(3).GetComponent<Button>();
        text_temps = btn_temps.transform.GetChild(1).GetComponent<Text>();
        btn_bloc_ecrase = transform.GetChild(4).GetComponent<Button>();
        btn_effet = transform.GetChild(5).GetComponent<Button>();
        text_effet = btn_effet.transform.GetChild(1).GetComponent<Text>();
    }

    public void setActive(bool active)
    {
        // The parent is clickable exactly while its children are shown. The two labels are hidden
        // along with their buttons.
        this_button.interactable = active;
        btn_appuye.gameObject.SetActive(active);
        btn_enfonce.gameObject.SetActive(active);
        btn_relache.gameObject.SetActive(active);
        btn_temps.gameObject.SetActive(active);
        btn_bloc_ecrase.gameObject.SetActive(active);
        btn_effet.gameObject.SetActive(active);
    }

    public void tempsSlider(Slider s)
    {
        // s.value is a float, so a slider at 3 shows "Temps 3".
        text_temps.text = "Temps " + s.value;
    }

    public void effetSlider(Slider s)
    {
        text_effet.text = "Effet " + s.value + " actif";
    }
}
