/*
 * Raises a police call and flags the player as a garage suspect when a Player-tagged collider
 * enters the trigger while the garage lock is being opened.
 */
using UnityEngine;

public class CctvCamera : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (LevelManager.Instance.isPlayerOpeningGarageLock)
            {
                ActivateAlarmAndCallPolice();
                LevelManager.Instance.isPlayerSuspectForGarage = true;
            }
        }
    }

    private void ActivateAlarmAndCallPolice()
    {
        // Reports the camera's own position, with 120 as the second argument.
        LevelManager.Instance.SendPoliceCallForMarkeet(transform.position, 120);
    }
}
