/*
 * Sends a menu button click either to a scene load or to quitting the game, based on the name of
 * the button's GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SceneManage : MonoBehaviour {
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void onButtonPress(Button b)
    {
        // The name must match exactly; any other name does nothing. Application.Quit has no effect
        // while running inside the Unity Editor.
        switch (b.name)
        {
            case "Tutorial":
                SceneManager.LoadScene("Tutoriel");
                break;
            case "Editor":
                SceneManager.LoadScene("Editor");
                break;
            case "Quit":
                Application.Quit();
                break;
            default:
                break;
        }
    }
}
