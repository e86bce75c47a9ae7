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

    public void PickUpItem()
    {
        Singleton<LevelManager>.Instance.CurrentActionOnCar(gameObject, !isPlaceEmpty);
    }
}
