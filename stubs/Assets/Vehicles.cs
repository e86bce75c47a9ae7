// Stand-ins for the car asset's scripts (RCC_CarControllerV3, RCC_Camera): plain state that the game sets.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl;
    public bool engineRunning;
    public void KillOrStartEngine(bool start) => engineRunning = start;
}

public class RCC_Camera : MonoBehaviour
{
    public GameObject playerCar;
    public void SetPlayerCar(GameObject car) => playerCar = car;
}
