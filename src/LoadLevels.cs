using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadLevels : MonoBehaviour
{
    public AdManager_StartGame StartGamePlacement;
    // Start is called before the first frame update
    void Start()
    {
        StartGamePlacement = FindObjectOfType<AdManager_StartGame>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void LoadLevel()
    {
      StartGamePlacement.ShowAd();
      // The string must match LoadAd's name; the delay lets the ad start before build scene 1
      // loads.
      Invoke("LoadAd", 1.0f);
    }
    public void LoadAd()
    {
        Application.LoadLevel(1);
    }
   public void EnableBarAnimator()
    {
        gameObject.transform.GetChild(0).GetComponent<Animator>().enabled = true;
    }
}
