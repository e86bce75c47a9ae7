/*
 * Trigger volume that passes its EventName to LevelManager.SendEvent whenever an object tagged
 * Player enters.
 */
using UnityEngine;

public class GenrateFirebaseEvent : MonoBehaviour
{
    public int EventName;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            Singleton<LevelManager>.Instance.SendEvent(EventName);
            // EventName 6 also keeps isPlayerInPawnShop true while the player stays inside.
            if (EventName == 6)
            {
                Singleton<LevelManager>.Instance.isPlayerInPawnShop = true;
            }
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player" && EventName == 6)
        {
            Singleton<LevelManager>.Instance.isPlayerInPawnShop = false;
        }
    }

}
