using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Parent menu button for the four direction buttons, clickable while they are shown.
/// </summary>
public class DirectionsButtonController : MonoBehaviour {
    private Button this_button;

    // Les boutons à l'intérieur
    private Button btn_haut;
    private Button btn_gauche;
    private Button btn_droite;
    private Button btn_bas;

    // Use this for initialization
    void Awake () {
        this_button = GetComponent<Button>();
        // Children are found by index 0 to 3, so their order in the hierarchy must match these
        // fields.
        btn_haut = transform.GetChild(0).GetComponent<Button>();
        btn_gauche = transform.GetChild(1).GetComponent<Button>();
        btn_droite = transform.GetChild(2).GetComponent<Button>();
        btn_bas = transform.GetChild(3).GetComponent<Button>();
    }
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void setActive(bool active)
    {
        // The parent is clickable exactly while its children are shown.
        this_button.interactable = active;
        btn_haut.gameObject.SetActive(active);
        btn_gauche.gameObject.SetActive(active);
        btn_droite.gameObject.SetActive(active);
        btn_bas.gameObject.SetActive(active);
    }
}
