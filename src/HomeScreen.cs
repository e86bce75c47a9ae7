/*
 * Main menu that resets timeScale and hides the load button when no save flag exists. Start hides
 * the progress bar and loops the title's iTween move. onPlayBtnClick checks internet reachability.
 * With a connection, it disables both buttons, stores the choice, shows the bar and stops the
 * thief's Animator. Without one, it shows internetPannel. LoadYourAsyncScene loads build scene 1
 * with activation held back. Activation is released after a short wait, or by endVideo when
 * gameLoad is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HomeScreen : MonoBehaviour
{
    public GameObject theif;
    public GameObject TheifHolder;
    public GameObject bar;
    public GameObject title;
    public GameObject LoadGameBtn;
    public GameObject[] thingGointToOff;
    public bool gameLoad;
    AsyncOperation asyncLoad;
    public GameObject playBtn;
    public GameObject loadBtn;
    public GameObject internetPannel;
    
    private void OnEnable()
    {
        Time.timeScale = 1;
        if (PlayerPrefs.GetInt("isGameSave")==0)
        {
            LoadGameBtn.SetActive(false);
        }
    }
    private void OnDisable()
    {
    }
    void endVideo(VideoPlayer source)
    {
        asyncLoad.allowSceneActivation = true;
    }

    void Start()
    {
        bar.SetActive(false);
        // Moves the title to local z 716 over 216 seconds, looping.
        iTween.MoveTo(title, iTween.Hash("z", 716f, "time", 216f, "islocal", true, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void RotatePlayer(Animator anim)
    {
        theif.transform.SetParent(TheifHolder.transform);
        TheifHolder.transform.localRotation = Quaternion.Euler(0, -91, 0);
        anim.applyRootMotion = true;
    }
    public void onPlayBtnClick(int i)
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            playBtn.GetComponent<Button>().interactable = false;
            loadBtn.GetComponent<Button>().interactable = false;
            // Choice 0 also resets isShownProgress; either way the choice goes into isloadGame.
            if (i == 0)
            {
                PlayerPrefs.SetInt("isShownProgress", 0);
            }
            PlayerPrefs.SetInt("isloadGame", i);
            theif.GetComponent<Animator>().enabled = false;
            bar.SetActive(true);
            bar.transform.parent.GetComponent<Animation>().Play();
            // With no arguments iTween.Stop halts every tween, including the title's loop.
            iTween.Stop();
        }
        else
        {
            internetPannel.SetActive(true);
        }
    }

    IEnumerator LoadYourAsyncScene()
    {
        yield return new WaitForSeconds(1);
        // The Application loads the Scene in the background as the current Scene runs.
        
            asyncLoad = SceneManager.LoadSceneAsync(1);
            asyncLoad.allowSceneActivation = false;

            // Wait until the asynchronous scene fully loads
            while (!asyncLoad.isDone)
            {
                // Unity keeps progress at 0.9 while activation is held; unless gameLoad is set,
                // activation follows half a second later.
                if (!gameLoad && asyncLoad.progress >= 0.9f)
                {
                    yield return new WaitForSeconds(.5f);
                    asyncLoad.allowSceneActivation = true;
                }
            yield return null;
            }
        
    }
}
