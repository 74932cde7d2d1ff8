/*
 * Toggles a block-placing level editor with the E key; while it is open the arrow keys orbit the
 * camera and mouse clicks add or remove blocks. Its state lives in GameManager.Instance flags that
 * the controllers also read before running their programs. changePrefab, wired to UI buttons by
 * name, picks which prefab a left click places.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelEditor : MonoBehaviour
{
    public Canvas canvas;
    private GameObject levelEditor;
    private GameObject codeEditor;
    public GameObject cameraParent;

    public GameObject prefabDirtBloc;
    public GameObject prefabGrassBloc;
    public GameObject prefabStoneBloc;

    public GameObject prefabArrowTrapBloc;
    public GameObject prefabPressurePlateBloc;

    public GameObject prefabMovingCube;

    public GameObject clouds;

    private GameObject actualPrefab;

    private Bouton btn_dirtblock;

    void Start()
    {
        this.actualPrefab = prefabDirtBloc;

        // Relies on the canvas child order: child 0 is the code editor panel, child 1 the level
        // editor panel.
        this.codeEditor = this.canvas.transform.GetChild(0).gameObject;
        this.levelEditor = this.canvas.transform.GetChild(1).gameObject;
    }

    void Update()
    {
        // E is accepted only when no editing is underway or level editing is already on, so it
        // cannot open over the code editor.
        if (!GameManager.Instance.isEditing || GameManager.Instance.isLevelEditing)
        {
            if (!GameManager.Instance.isInTutorial && Input.GetKeyDown(KeyCode.E))
            {
                this.codeEditor.SetActive(false);
                // Both the panel and the clouds are set from the old isLevelEditing value, so
                // these lines must stay before the flag is flipped: opening shows the panel and
                // hides the clouds.
                this.levelEditor.SetActive(!GameManager.Instance.isLevelEditing);

                this.clouds.SetActive(GameManager.Instance.isLevelEditing);
                GameManager.Instance.isLevelEditing = !GameManager.Instance.isLevelEditing;
                // Leaving level editing also clears isEditing, which lets the controllers'
                // programs run again.
                GameManager.Instance.isEditing = GameManager.Instance.isLevelEditing;
                this.cameraParent.transform.rotation = Quaternion.identity;
            }
        }

        if (GameManager.Instance.isLevelEditing && !GameManager.Instance.isInTutorial)
        {
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                this.cameraParent.transform.Rotate(new Vector3(0, -1, 0));
            }
            if (Input.GetKey(KeyCode.RightArrow))
            {
                this.cameraParent.transform.Rotate(new Vector3(0, 1, 0));
            }

            if (Input.GetKey(KeyCode.UpArrow))
            {
                // Up and down tilt about the diagonal (1,0,-1) axis one degree per frame; left and
                // right turn about the vertical.
                this.cameraParent.transform.Rotate(new Vector3(1, 0, -1));
            }
            if (Input.GetKey(KeyCode.DownArrow))
            {
                this.cameraParent.transform.Rotate(new Vector3(-1, 0, 1));
            }

            if (Input.GetKey(KeyCode.A))
            {
                this.cameraParent.transform.rotation = Quaternion.identity;
            }



            if (Input.GetMouseButtonDown(0))
            {
                RaycastHit hit;
                Ray mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);

                if (Physics.Raycast(mouseRay, out hit, 100.0f))
                {
                    // Adding the hit normal to the hit object's position puts the new block one
                    // unit out from the clicked face, e.g. clicking the top of a block at (2,0,3)
                    // places one at (2,1,3).
                    Object.Instantiate(actualPrefab, hit.collider.gameObject.transform.position + hit.normal, Quaternion.identity);
                }
            }
            if (Input.GetMouseButtonDown(1)) //effacer
            {
                RaycastHit hit;
                Ray mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);

                if (Physics.Raycast(mouseRay, out hit, 100.0f))
                {
                    if (hit.collider.gameObject.tag != "Player")
                    {
                        Destroy(hit.collider.gameObject);
                    }
                }
            }
        }
    }

    public void changePrefab(Button b)
    {
        switch (b.name)
        {
            case "Cube Terre":
                this.actualPrefab = prefabDirtBloc;
                break;
            case "Cube Herbe":
                this.actualPrefab = prefabGrassBloc;
                break;
            case "Cube Pierre":
                this.actualPrefab = prefabStoneBloc;
                break;
            case "Piege Fleche":
                this.actualPrefab = prefabArrowTrapBloc;
                break;
            case "Bloc Pression":
                this.actualPrefab = prefabPressurePlateBloc;
                break;
            case "Cube Deplacable":
                this.actualPrefab = prefabMovingCube;
                break;
        }
    }
}
