using UnityEngine;
using UnityEngine.AI;

public class PoliceCar : MonoBehaviour
{
    public Vector3 CrimePos;
    public GameObject carWonderPointParent;
    private bool isFollowingPlayer;

    /// <summary>
    /// false drives the car to CrimePos, true after the player. Either way the siren sounds and the
    /// police man comes out.
    /// </summary>
    public void FollowPlayer(bool value)
    {
        isFollowingPlayer = value;
        if (!value)
        {
            GetComponent<NavMeshAgent>().SetDestination(CrimePos);
        }
        Singleton<ReferanceManager>.Instance.policeSound.Play();
        Singleton<ReferanceManager>.Instance.policeMan.SetActive(true);
    }

    void Update()
    {
        if (isFollowingPlayer)
        {
            GetComponent<NavMeshAgent>().SetDestination(Singleton<ReferanceManager>.Instance.FPSplayer.transform.position);
        }
    }
}
