/*
 * Animates the menu door as OpenDoor or CloseDoor starts a one-second lerp toward 50 or -2 degrees
 * about Y. OffAnimation then stops the lerp and flips isDoorOpen. The opening clip plays at the
 * start of an open and the closing clip at the end of a close. AnimationEnd turns off root motion.
 */
using UnityEngine;

public class HomeScreenTheif : MonoBehaviour
{
    public GameObject door;
    private bool startDoorAnimation;
    private bool isDoorOpen;
    public AudioSource DoorOpen;
    public AudioSource DoorClose;

    
    // Use this for initialization
    void Start()
    {

    }
    public float speed = 1;
    public float Offspeed = 1;

    // Update is called once per frame
    void Update()
    {
        if (startDoorAnimation)
        {
            if (!isDoorOpen)
            {
              door.transform.localRotation = Quaternion.Lerp(door.transform.localRotation, Quaternion.Euler(0, 50, 0), Time.deltaTime*speed);
            }
            else
            {
                // Offspeed and speed scale how fast each direction's lerp closes in on its target
                // angle.
                door.transform.localRotation = Quaternion.Lerp(door.transform.localRotation, Quaternion.Euler(0, -2, 0), Time.deltaTime* Offspeed);
            }
        }
    }

    public void OpenDoor()
    {
        startDoorAnimation = true;
            DoorOpen.Play();
        Invoke("OffAnimation", 1);
    }
    public void CloseDoor()
    {
        startDoorAnimation = true;
        Invoke("OffAnimation", 1);
    }
    void OffAnimation()
    {
        isDoorOpen = !isDoorOpen;
        if (!isDoorOpen)
        {
            DoorClose.Play();
        }
        startDoorAnimation = false;
    }
    public void AnimationEnd()
    {
        GetComponent<Animator>().applyRootMotion = false;
    }
}
