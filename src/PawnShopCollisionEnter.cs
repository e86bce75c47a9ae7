/*
 * Reacts to a Player-tagged collider entering and leaving this trigger: entering hides the drop
 * button and map, and leaving shows the drop button again. If the stored sell flag is 1 when the
 * player leaves, it fills the progress bar from the stored sold-item total and shows the progress
 * panel. It then clears the flag, adds one UI row per entry in the StealManager item list, and
 * empties that list.
 */
using UnityEngine;
using UnityEngine.UI;
public class PawnShopCollisionEnter : MonoBehaviour
{
    public GameObject DropBtn;
    public GameObject SteelingProgressPanel;

    public Image stealingProgressBar;

    public GameObject gridViewParent;
    public GameObject prefabItemSold;
    public GameObject StealManagerObj;
    public GameObject Map;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            DropBtn.SetActive(false);
            Map.SetActive(false);
        }
    }
    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            print("player stay");
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            DropBtn.SetActive(true);
            print("player exit");
            // The flag must be reset below so that a later exit with no new sale does not rebuild
            // the rows.
            if (PlayerPrefs.GetInt("IsplayerSell") == 1)
            {
                print("player exit1");

                int totalItems = PlayerPrefs.GetInt("totalSellItem");

                // A total of 185 fills the bar; 37 items gives 0.2. The float divisor avoids
                // integer division, which would give 0.
                stealingProgressBar.fillAmount = totalItems / 185f;

                SteelingProgressPanel.SetActive(true);

                PlayerPrefs.SetInt("IsplayerSell", 0);

                for (int i = 0; i < StealManagerObj.GetComponent<StealManager>().itemList.Count; i++)
                {
                    print(Singleton<StealManager>.Instance.itemList[i].name);
                    GameObject item = Instantiate(prefabItemSold, prefabItemSold.transform.position, prefabItemSold.transform.rotation);

                    item.transform.GetChild(0).GetComponent<Image>().sprite = StealManagerObj.GetComponent<StealManager>().itemList[i].image;
                    item.transform.GetChild(1).GetComponent<Text>().text = StealManagerObj.GetComponent<StealManager>().itemList[i].name;
                    item.transform.GetChild(2).GetComponent<Text>().text = "1";

                    item.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                    item.transform.GetChild(0).GetComponent<Image>().SetNativeSize();
                    // SetParent keeps world scale by default, which changes the local scale, so
                    // the 0.8 scale is applied again after parenting.
                    item.transform.SetParent(gridViewParent.transform);
                    item.SetActive(true);
                    item.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                }
                // Emptying the list stops the next sale from listing these items again.
                StealManagerObj.GetComponent<StealManager>().itemList.Clear();
            }
            
        }
    }
    
}
