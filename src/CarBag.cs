using UnityEngine;

/// <summary>
/// A seat in a car. Child 0 shows a bag, child 1 the storage box.
/// </summary>
public class CarBag : MonoBehaviour
{
    public int bagNumber;
    public bool isBag;
    public bool isPlaceEmpty = true;

    /// <summary>
    /// Gives the seat's bag the look of its bag number.
    /// </summary>
    public void changeTextures()
    {
        transform.GetChild(0).GetComponent<Renderer>().material.SetTexture("_MainTex", Singleton<ReferanceManager>.Instance.bagTextures[bagNumber]);
    }

    /// <summary>
    /// A taken seat offers only the pick of what it holds: pick panel child 0 picks the bag,
    /// children 1 and 2 pick the box and open its storage.
    /// </summary>
    public void PickUpItem()
    {
        Transform pick = Singleton<ReferanceManager>.Instance.pickPannel.transform;
        pick.GetChild(0).gameObject.SetActive(isBag);
        pick.GetChild(1).gameObject.SetActive(!isBag);
        pick.GetChild(2).gameObject.SetActive(!isBag);
        Singleton<LevelManager>.Instance.CurrentActionOnCar(gameObject, !isPlaceEmpty);
    }
}
