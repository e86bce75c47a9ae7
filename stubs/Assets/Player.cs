// Stand-ins for the first-person asset's scripts (FPSRigidBodyWalker, PlayerWeapons): the walker's speed and
// the weapon slot that the game selects, with the weapon models it shows.
using UnityEngine;

public class FPSRigidBodyWalker : MonoBehaviour
{
    public float speed;
}

/// <summary>
/// weapons holds the models by slot (slot 0 is none); choosing a slot shows its model and puts the
/// others away.
/// </summary>
public class PlayerWeapons : MonoBehaviour
{
    public int currentWeapon;
    public GameObject[] weapons;

    public void selectWeaponLocal(int index)
    {
        currentWeapon = index;
        for (int i = 0; i < weapons.Length; i++)
        {
            if (weapons[i] != null) weapons[i].SetActive(i == index);
        }
    }
}
