/*
 * Keeps one LevelManager location flag in step with the player. When a collider tagged Player
 * enters this trigger, the flag picked by zone becomes true, and when it leaves, that flag becomes
 * false.
 */
using UnityEngine;

/// <summary>
/// Trigger volume that marks in LevelManager whether the player is inside its zone, the way
/// GenrateFirebaseEvent marks the pawn shop.
/// </summary>
public class PlayerZone : MonoBehaviour
{
    /// <summary>
    /// Each value picks the LevelManager flag that MarkPlayer writes, so one script serves every
    /// kind of zone.
    /// </summary>
    public enum Zone
    {
        House,
        Garage,
        SupperMarkeetRange,
        Markeet
    }
    public Zone zone;

    private void OnTriggerEnter(Collider other)
    {
        // Only the object tagged Player counts; other colliders crossing the trigger change
        // nothing.
        if (other.tag == "Player")
        {
            MarkPlayer(true);
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            MarkPlayer(false);
        }
    }

    void MarkPlayer(bool value)
    {
        // A zone value outside the four cases writes no flag.
        switch (zone)
        {
            case Zone.House:
                Singleton<LevelManager>.Instance.isplayerInHouse = value;
                break;
            case Zone.Garage:
                Singleton<LevelManager>.Instance.isPlayerInRangeOfGarage = value;
                break;
            case Zone.SupperMarkeetRange:
                Singleton<LevelManager>.Instance.isPlayerInRangeOfSupperMarkeet = value;
                break;
            case Zone.Markeet:
                Singleton<LevelManager>.Instance.isPlayerInMarkeet = value;
                break;
        }
    }
}
