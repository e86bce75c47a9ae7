/*
 * Sends the player into the parent RCC_CarControllerV3 only when StealManager reports
 * isShownItemPlaceEmpty and no car box held; otherwise shows instruction 12.
 */
using UnityEngine;

public class GetInTheCar : MonoBehaviour
{
    public void PickUpItem()
    {
        if (Singleton<StealManager>.Instance.isShownItemPlaceEmpty && !Singleton<StealManager>.Instance.isPlayerHoldCarBox)
        {
            Singleton<LevelManager>.Instance.PlayerGetInTheCar(GetComponentInParent<RCC_CarControllerV3>());
        }
        else
        {
            Singleton<LevelManager>.Instance.ShowInstruction(12);
        }
    }

}
