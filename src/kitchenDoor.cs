/*
 * A cabinet door or drawer toggled by PickUpItem. Update moves it for 2 seconds, then OffAnimation
 * flips isOpen. Closing snaps the object exactly back to its starting pose, and child
 * SphereColliders are enabled only while it is open.
 */
using UnityEngine;

public class kitchenDoor : MonoBehaviour
{
    public bool isOpen;
    public bool isLeft;
    public bool isDrwer;
    private bool playDoorAnimation;

    /// <summary>
    /// Starting local pose, restored on every close because the lerp never reaches its target.
    /// </summary>
    Vector3 currpos;
    Quaternion currRot;

    public float doorDiraction = 1;
    // Use this for initialization
    void Start()
    {
        currpos = transform.localPosition;
        currRot = transform.localRotation;
    }
    public void PickUpItem()
    {
        if (!playDoorAnimation)
        {
            playDoorAnimation = true;
            Invoke("OffAnimation", 2);
        }
    }
    void OffAnimation()
    {
        playDoorAnimation = false;
        isOpen = !isOpen;
        
        // Closing ends in an exact snap; opening keeps wherever the 2-second lerp stopped.
        if (!isOpen)
        {
            transform.localPosition = currpos;
            transform.localRotation = currRot;

            Collider[] cols = transform.GetComponentsInChildren<SphereCollider>();
            for (int i = 0; i < cols.Length; i++)
            {
                cols[i].enabled = false;
            }
        }
        else
        {
            Collider[] cols = transform.GetComponentsInChildren<SphereCollider>();
            for (int i = 0; i < cols.Length; i++)
            {
                cols[i].enabled = true;
            }
        }
       
    }
    

    // Update is called once per frame
    void Update()
    {
        // Targets are picked by the state being left: while closed a drawer heads to local y 100,
        // and left or right doors head to 100 or 80 degrees, times doorDiraction. While open, the
        // targets are y 0, -10 or 210.
        if (isDrwer)
        {
            if (playDoorAnimation)
            {
                if (isOpen)
                {
                    transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(transform.localPosition.x, 0, transform.localPosition.z), Time.deltaTime);
                }
                else
                {
                    transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(transform.localPosition.x, 100, transform.localPosition.z), Time.deltaTime);
                }
            }
        }
        else if(isLeft)
        {
            if (playDoorAnimation)
            {
                if (isOpen)
                {
                    transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(-10*doorDiraction, 90, 90), Time.deltaTime);
                }
                else
                {
                    transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(100* doorDiraction, 90, 90), Time.deltaTime);
                }
            }
        }
        else
        {
            if (playDoorAnimation)
            {
                if (isOpen)
                {
                    transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(210* doorDiraction, 90, 90), Time.deltaTime);
                }
                else
                {
                    transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(80* doorDiraction, 90, 90), Time.deltaTime);
                }
            }
        }
    }
}
