using UnityEngine;

public class TrophyController : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Only objects tagged Player collect the trophy: it is counted first and then destroyed.
    /// </summary>
    void OnTriggerEnter(Collider collider)
    {
        GameObject collidedGameObject = collider.gameObject;
        if (collidedGameObject.tag == "Player")
        {
            GameManager.Instance.trophyCollected();
            Destroy(this.gameObject);
        }
    }
}
