using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Parent menu button that shows or hides its seven key buttons, clickable only while they are
/// shown.
/// </summary>
public class BoutonsButtonController : MonoBehaviour {
    private Button this_button;

    // Les boutons à l'intérieur
    private Button btn_haut;
    private Button btn_gauche;
    private Button btn_droite;
    private Button btn_bas;
    private Button btn_espace;
    private Button btn_entree;
    private Button btn_echap;

    // Use this for initialization
    void Awake () {
        this_button = GetComponent<Button>();
        // Children are found by index 0 to 6, so reordering them in the hierarchy swaps these
        // fields, and each child needs a Button.
        btn_haut = transform.GetChild(0).GetComponent<Button>();
        btn_gauche = transform.GetChild(1).GetComponent<Button>();
        btn_droite = transform.GetChild(2).GetComponent<Button>();
        btn_bas = transform.GetChild(3).GetComponent<Button>();
        btn_espace = transform.GetChild(4).GetComponent<Button>();
        btn_entree = transform.GetChild(5).GetComponent<Button>();
        btn_echap = transform.GetChild(6).GetComponent<Button>();
    }
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void setActive(bool active)
    {
        // The parent is clickable exactly while its children are shown, and locked while hidden.
        this_button.interactable = active;
        btn_haut.gameObject.SetActive(active);
        btn_gauche.gameObject.SetActive(active);
        btn_droite.gameObject.SetActive(active);
        btn_bas.gameObject.SetActive(active);
        btn_espace.gameObject.SetActive(active);
        btn_entree.gameObject.SetActive(active);
        btn_echap.gameObject.SetActive(active);
    }
}
