/*
 * Switches on the car's bags, doors, boarding trigger and optional trunk one second after start,
 * and offers helpers to close open doors, open the first door and check whether loot has been
 * loaded.
 */
using UnityEngine;

public class carAssories : MonoBehaviour
{
    public GameObject bag1;
    public GameObject bag2;
    public GameObject bag3;
    public GameObject carBox;
    public GameObject[] carDoors;
    public GameObject player;
    public GameObject getInCar;
    public GameObject carTrunck;

    private void Start()
    {
        // Deferred through Invoke, so these objects stay inactive for the first second.
        Invoke(nameof(MakeObjectsOn),1f);
    }

    void MakeObjectsOn()
    {
        bag1.SetActive(true);
        bag2.SetActive(true);
        bag3.SetActive(true);

        for (int i = 0; i < carDoors.Length; i++)
        {
            carDoors[i].SetActive(true);
        }

        getInCar.SetActive(true);
        // Only the trunk is null-checked, so it is the one optional reference here.
        if(carTrunck)
            carTrunck.SetActive(true);
        
    }

    public void MakeTheDoorClose()
    {
        for (int i = 0; i < carDoors.Length; i++)
        {
            // Only doors reporting isOpen get PickUpItem, so closed doors are left as they are.
            if (carDoors[i].GetComponent<Door>().isOpen)
            {
                carDoors[i].GetComponent<Door>().PickUpItem();
            }
        }
    }

    public void OpenFirstDoor()
    {
        // Needs at least one entry in carDoors, or indexing throws.
        carDoors[0].GetComponent<Door>().PickUpItem();
    }

    /// <summary>
    /// Loot counts as loaded when any bag's first or second child is active, or the trunk, when
    /// assigned, holds more than three children.
    /// </summary>
    public bool isWeMoveSomeThing()
    {
        if( bag1.transform.GetChild(0).gameObject.activeSelf)
            return true;
        if( bag2.transform.GetChild(0).gameObject.activeSelf)
            return true;
        if( bag3.transform.GetChild(0).gameObject.activeSelf)
            return true;
        if( carTrunck && carTrunck.transform.childCount>3)
            return true;
        
        // Each bag needs a second child, or GetChild throws once the earlier checks fall through.
        if( bag1.transform.GetChild(1).gameObject.activeSelf)
            return true;
        if( bag2.transform.GetChild(1).gameObject.activeSelf)
            return true;
        if( bag3.transform.GetChild(1).gameObject.activeSelf)
            return true;
        if( carTrunck && carTrunck.transform.childCount>3)
            return true;
        return false;
    }
}
