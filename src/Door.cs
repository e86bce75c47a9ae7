/*
 * Runs a door, lid or car door that the player toggles, which may be locked behind a timed
 * lockpicking view. PickUpItem is the player's entry. On a locked door it switches to the door's
 * child camera and lock UI. Otherwise it sets playDoorAnimation, so Update eases the door toward
 * an angle until OffAnimation flips isOpen 2 seconds later. StartOpenDoor sets an unlock deadline.
 * When Update sees the deadline pass, it clears isLocked, opens through PickUpItem and restores
 * the normal view with EndOpenDoor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Door : MonoBehaviour
{
    /// <summary>
    /// Flipped only by OffAnimation at the end of a swing, so during a swing it still holds the
    /// state the door is leaving.
    /// </summary>
    public bool isOpen;
    /// <summary>
    /// Makes Update swing the door about the local X axis, and makes each toggle start carTrunk.
    /// </summary>
    public bool isCar;

    /// <summary>
    /// True for the 2 seconds of a swing; while it is set, PickUpItem and OpenDoor do nothing.
    /// </summary>
    private bool playDoorAnimation;
    public bool InitialyLocked;
    [HideInInspector]
    public bool isLocked;
    bool canStartUnlock;
    float StartUnlocktime;
    /// <summary>
    /// Seconds of lockpicking: StartOpenDoor at Time.time 12 with the default 5 sets
    /// StartUnlocktime to 17.
    /// </summary>
    public float UnLockTime=5;

    /// <summary>
    /// Found in StartOpenDoor as the second child of the first child; EndOpenDoor puts back the
    /// rotation saved in KnobstartRotation.
    /// </summary>
    GameObject Knob;
    Quaternion KnobstartRotation;
    public bool isCarDoor;
    public bool IsSafe;
    public float doorDiraction = 1;
    /// <summary>
    /// Local Euler angles taken at Start; the axes not being swung keep these values, and a closing
    /// car door snaps back to them.
    /// </summary>
    public Vector3 currentRot;
    public DoorType doorTyp = DoorType.HomeDoor;
    // Use this for initialization
    void Start()
    {
        isLocked = InitialyLocked;
        // Delayed 2 seconds, so PickUpItem on a HomeDoor in that window finds no AudioSource yet
        // and plays no sound.
        Invoke("AddComponents", 2);
        currentRot = transform.localRotation.eulerAngles;
    }

    /// <summary>
    /// Gives a HomeDoor a 3D AudioSource that fades linearly to silence at 50 units, and gives an
    /// object with no collider a convex MeshCollider.
    /// </summary>
    void AddComponents()
    {
        if (doorTyp == DoorType.HomeDoor)
        {
            gameObject.AddComponent<AudioSource>();
            GetComponent<AudioSource>().playOnAwake = false;
            GetComponent<AudioSource>().spatialBlend = 1;
            GetComponent<AudioSource>().rolloffMode = AudioRolloffMode.Linear;
            GetComponent<AudioSource>().maxDistance = 50;
            GetComponent<AudioSource>().clip = Singleton<ReferanceManager>.Instance.HomeDoorSound.clip;
        }

        if (!transform.GetComponent<Collider>())
        {
            print(transform.name);
            MeshCollider mc = gameObject.AddComponent<MeshCollider>();
            mc.convex = true;
            mc.inflateMesh = true;
            mc.skinWidth = .05f;
        }
    }

    public void PickUpItem()
    {
        if (!playDoorAnimation)
        {
            if (doorTyp == DoorType.HomeDoor && !isLocked && GetComponent<AudioSource>())
            {
                GetComponent<AudioSource>().Play();
            }
            // Locked: the door becomes LevelManager.CurrentDoor and its child camera is enabled.
            // The weapon and player cameras' far clip planes drop to 0.47 and 0.23, so they draw
            // almost nothing, and EndOpenDoor restores all of this.
            if (isLocked)
            {
                Singleton<LevelManager>.Instance.ShowInstruction(5);
                Singleton<LevelManager>.Instance.CurrentDoor = gameObject;
                GetComponentInChildren<Camera>().enabled = true;
                GetComponentInChildren<Camera>().clearFlags = CameraClearFlags.Color;
                Singleton<ReferanceManager>.Instance.WeaponCamera.GetComponent<Camera>().farClipPlane = 0.47f;
                Singleton<ReferanceManager>.Instance.playerCamera.GetComponent<Camera>().farClipPlane = 0.23f;
                Singleton<ReferanceManager>.Instance.openLock.SetActive(true);
                Singleton<ReferanceManager>.Instance.ExitopenLock.SetActive(true);
                Singleton<ReferanceManager>.Instance.playerControles.SetActive(false);
                Singleton<ReferanceManager>.Instance.crossHair.GetComponent<Image>().enabled = false;
            }
            else
            {
                playDoorAnimation = true;
                if (!isOpen && doorTyp == DoorType.CarDoor)
                {
                    Singleton<ReferanceManager>.Instance.carDoorOpenSound.Play();
                }
                // Shown once per PlayerPrefs flag, only while opening and not under roots named
                // car or Kitchen Cabinet NEW.
                if (PlayerPrefs.GetInt("IsInstructionShown") == 0 && transform.root.name != "car" && transform.root.name != "Kitchen Cabinet NEW" && !isOpen)
                {
                    Singleton<LevelManager>.Instance.ShowInstruction(2);
                    PlayerPrefs.SetInt("IsInstructionShown", 1);
                }
                if (doorTyp == DoorType.HomeDoor && GetComponent<AudioSource>())
                {
                    GetComponent<AudioSource>().Play();
                }
                Invoke("OffAnimation", 2);
            }
        }
    }

    /// <summary>
    /// Toggles the door without checking isLocked; a running unlock is ended first so its cameras
    /// and UI are restored.
    /// </summary>
    public void OpenDoor()
    {
        if (!playDoorAnimation)
        {
            if (canStartUnlock)
            {
                EndOpenDoor();
            }
            playDoorAnimation = true;
            Invoke("OffAnimation", 2);
        }
    }
    /// <summary>
    /// Update's Lerp uses Time.deltaTime as its factor, so after 2 seconds about e^-2, roughly 14
    /// percent, of the angle remains; a closing car door therefore snaps to currentRot here.
    /// </summary>
    void OffAnimation()
    {
        playDoorAnimation = false;
        isOpen = !isOpen;
        if (!isOpen && doorTyp == DoorType.CarDoor)
        {
            Singleton<ReferanceManager>.Instance.carDoorCloseSound.Play();
        }
        if (isCar)
        {

            // Each toggle of an isCar door starts carTrunk, which shows instruction 11 ten seconds
            // later.
            StartCoroutine(carTrunk());
        }
        if (doorTyp == DoorType.CarDoor && !isOpen)
        {
            transform.localRotation = Quaternion.Euler(currentRot);
        }
        if (doorTyp == DoorType.HomeDoor)
        {
            GetComponent<AudioSource>().Stop();
        }
    }

    void Update()
    {
        if (canStartUnlock)
        {
            if (StartUnlocktime <= Time.time)
            {
                // isLocked is cleared first so PickUpItem opens the door instead of re-entering
                // the lock view.
                isLocked = false;
            
                PickUpItem();
                EndOpenDoor();
            }
        }
        // Cars swing about X, safes about Z and other doors about Y. While closed the target is
        // 100, 100 or 90 degrees, and while open it is -14, -14 or -12, each times doorDiraction.
        if (isCar)
        {
            if (playDoorAnimation)
            {
                if (!isOpen)
                {
                    transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(100 * doorDiraction, currentRot.y, currentRot.z), Time.deltaTime);
                }
                else
                {
                    transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler((-14) * doorDiraction, currentRot.y, currentRot.z), Time.deltaTime);
                }
            }
        }
        else if (IsSafe)
        {
            if (playDoorAnimation)
            {
                if (!isOpen)
                {
                    transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(currentRot.x, currentRot.y, 100 * doorDiraction), Time.deltaTime);
                }
                else
                {
                    transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(currentRot.x, currentRot.y, (-14) * doorDiraction), Time.deltaTime);
                }
            }
        }
        else
        {
            if (playDoorAnimation)
            {
                if (!isOpen)
                {
                    transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(currentRot.x, 90 * doorDiraction, currentRot.z), Time.deltaTime);
                }
                else
                {
                    transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(currentRot.x, -12 * doorDiraction, currentRot.z), Time.deltaTime);
                }
            }
        }
    }
    /// <summary>
    /// Needs a first child with an Animator and a knob at GetChild(0).GetChild(1); it sets that
    /// Animator's Open bool and the deadline UnLockTime seconds ahead.
    /// </summary>
    public void StartOpenDoor()
    {
        Singleton<ReferanceManager>.Instance.OpenLockSound.Play();
        Knob = transform.GetChild(0).GetChild(1).gameObject;
        transform.GetChild(0).GetComponent<Animator>().SetBool("Open", true);
        KnobstartRotation = Knob.transform.localRotation;
        StartUnlocktime = Time.time + UnLockTime;
        canStartUnlock = true;
        Singleton<LevelManager>.Instance.isplayerOppningLock = true;
    }

    /// <summary>
    /// Leaves the lock view whether or not the unlock finished, restoring far clip planes of 15 and
    /// 150, controls, crosshair and lock UI.
    /// </summary>
    public void EndOpenDoor()
    {
        Singleton<ReferanceManager>.Instance.OpenLockSound.Stop();
        canStartUnlock = false;
        GetComponentInChildren<Camera>().enabled = false;
        Singleton<ReferanceManager>.Instance.WeaponCamera.GetComponent<Camera>().farClipPlane = 15;
        Singleton<ReferanceManager>.Instance.playerCamera.GetComponent<Camera>().farClipPlane = 150;
        transform.GetChild(0).GetComponent<Animator>().SetBool("Open", false);
        Singleton<ReferanceManager>.Instance.playerControles.SetActive(true);
        Singleton<ReferanceManager>.Instance.crossHair.GetComponent<Image>().enabled = true;
        Singleton<ReferanceManager>.Instance.openLock.SetActive(false);
        Singleton<ReferanceManager>.Instance.ExitopenLock.SetActive(false);
        Singleton<LevelManager>.Instance.isplayerOppningLock = false;

        if (Knob != null)
            Knob.transform.localRotation = KnobstartRotation;
    }
    IEnumerator carTrunk()
    {
        yield return new WaitForSeconds(10);
        Singleton<LevelManager>.Instance.ShowInstruction(11);
    }
}
