using UnityEngine;
using UnityEngine.AI;

public class PoliceMan : MonoBehaviour
{
    /// <summary>
    /// The place he walks to and searches.
    /// </summary>
    public Vector3 lookUpPos;

    void Update()
    {
        GetComponent<NavMeshAgent>().SetDestination(lookUpPos);
    }
}
