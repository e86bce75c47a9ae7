// Stand-ins for the first-person asset's scripts (FPSRigidBodyWalker, PlayerWeapons): the walker's speed and
// the weapon slot that the game selects.
using UnityEngine;

public class FPSRigidBodyWalker : MonoBehaviour
{
    public float speed;
}

public class PlayerWeapons : MonoBehaviour
{
    public int currentWeapon;
    public void selectWeaponLocal(int index) => currentWeapon = index;
}
