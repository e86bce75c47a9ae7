/*
 * Runs the garage-lock hacking sequence: PickUpItem swaps the player's arms for the hands holding
 * the device and starts StartHacking. StartHacking freezes the controls, plays sounds and texture
 * changes, flickers a sprite, then opens the gate through its Animator and restores the arms and
 * controls. State is shared through the ReferanceManager and LevelManager singletons.
 * LevelManager's isPlayerOpeningGarageLock stays true from the start of the coroutine until 1.5
 * seconds after the gate animation begins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HackingDevice : MonoBehaviour
{
    /// <summary>
    /// Becomes true only near the end of StartHacking; while it is false, PickUpItem starts the
    /// sequence.
    /// </summary>
    public bool isOPend;
    public void PickUpItem()
    {
        if(isOPend == false)
        {
            Singleton<ReferanceManager>.Instance.playerWeapon.GetComponent<PlayerWeapons>().selectWeaponLocal(0);
            Singleton<ReferanceManager>.Instance.playerArms.SetActive(false);
            Singleton<ReferanceManager>.Instance.handsWithHackingDevice.SetActive(true);

            StartCoroutine(StartHacking());
        }
    }

    IEnumerator StartHacking()
    {
        Singleton<LevelManager>.Instance.isPlayerOpeningGarageLock = true;

        Singleton<ReferanceManager>.Instance.playerControles.SetActive(false);

        yield return new WaitForSeconds(1f);
        Singleton<ReferanceManager>.Instance.NumbersSound.Play();
        Singleton<ReferanceManager>.Instance.HackingDevice.GetComponent<SkinnedMeshRenderer>().material.SetTexture("_MainTex", Singleton<ReferanceManager>.Instance.hackingDeviceTextures[1]);

        Singleton<ReferanceManager>.Instance.HackedDevice.transform.GetChild(0).gameObject.SetActive(true);
        // Cycles sprites 0, 1, 2 through i % 3, giving 25 full rounds; each wait lasts at least
        // one frame, so the flicker takes about 75 frames rather than 0.075 seconds.
        for (int i = 0; i < 75; i++)
        {
            Singleton<ReferanceManager>.Instance.HackedDevice.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = Singleton<ReferanceManager>.Instance.HackedDeviceTextire[i % 3];
            yield return new WaitForSeconds(0.001f);
        }

        Singleton<ReferanceManager>.Instance.NumbersSound.Stop();


        Singleton<ReferanceManager>.Instance.BeepSound.Play();
        Singleton<ReferanceManager>.Instance.HackingDevice.GetComponent<SkinnedMeshRenderer>().material.SetTexture("_MainTex", Singleton<ReferanceManager>.Instance.hackingDeviceTextures[2]);

        yield return new WaitForSeconds(1f);
        Singleton<ReferanceManager>.Instance.playerControles.SetActive(true);

        Singleton<ReferanceManager>.Instance.GarageGateSound.Play();

        Singleton<ReferanceManager>.Instance.garageGate.GetComponent<Animator>().Play("OpenGarageGate");
        Singleton<ReferanceManager>.Instance.handsWithHackingDevice.SetActive(false);
        Singleton<ReferanceManager>.Instance.playerArms.SetActive(true);

        isOPend = true;
        // Disables the sphere collider on HackedDevice's parent once the gate is opening.
        Singleton<ReferanceManager>.Instance.HackedDevice.transform.parent.GetComponent<SphereCollider>().enabled = false;

        yield return new WaitForSeconds(1.5f);

        Singleton<ReferanceManager>.Instance.GarageGateSound.Stop();
        Singleton<LevelManager>.Instance.isPlayerOpeningGarageLock = false;
    }
}
