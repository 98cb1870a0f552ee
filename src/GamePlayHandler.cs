/*
 * Drives one play session of the gameplay scene from saved settings, where PlayerPrefs "LevelNO"
 * and "PlayerNo" choose the level objects, start spot, time limit and player model. It moves the
 * run through its panels, from the objective intro to play, pause, complete or game over. It
 * starts and stops the shared TimerScript by setting its static fields. Completing a level can
 * save unlock progress and adds cash in PlayerPrefs, and NextLevel, Restart and Home reload scenes
 * by name. A rewarded ad can come from whichever of three ad networks is ready first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GamePlayHandler : MonoBehaviour
{
    [Header("Player Selected")]
    public GameObject[] playerSelected;
    [Header("Level Selected")]
    public GameObject[] Level;
    /// <summary>
    /// Level, LevelCheck, levelPostion, levelTime, levelObjective, bombPoint and EarnCash are all
    /// indexed by the same level number, so each needs an entry for every level in use.
    /// </summary>
    public GameObject[] LevelCheck;
    public GameObject[] levelPostion;
    public GameObject ObjectivePanel;
    public Text objectiveTxt;
    public string[] levelObjective;
    public int[] levelTime;
    public GameObject levelObjectivePanel;

    [Header("Game Play")]
    public GameObject playerUi;
    public GameObject playerCam;
    public GameObject uiGame;
    public GameObject[] bombPoint;
    public GameObject fade;

    [Header("Rate Us")]
    public GameObject RateUsPanel;

    [Header("Game Pause")]
    public GameObject GamePausePanel;

    [Header("Game Complete")]
    public GameObject GameCompletePanel;
    public int[] EarnCash;

    [Header("Game Over")]
    public GameObject GameOverPanel;

    [Header("Music")]
    public AudioSource GameAudio;
    public AudioClip buttonClick;

    [Header("Other Game Handling")]
    public Text cash;
    public GameObject loading;

    public GameObject car, heli;

    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < Level.Length; i++)
        {
            // Only the chosen level is switched on and placed; LevelCheck is activated for it but
            // is not turned off for the others here.
            if (i == PlayerPrefs.GetInt("LevelNO"))
            {
                Level[i].SetActive(true);
                LevelCheck[i].SetActive(true);
                levelPostion[i].SetActive(true);
                playerSelected[PlayerPrefs.GetInt("PlayerNo")].transform.position = levelPostion[i].transform.position;
                playerSelected[PlayerPrefs.GetInt("PlayerNo")].transform.rotation = levelPostion[i].transform.rotation;
                // The level's time limit goes into the static TimerScript.totalTime before play
                // starts.
                TimerScript.totalTime = levelTime[i];
            }
            else
            {
                Level[i].SetActive(false);
                levelPostion[i].SetActive(false);
            }
        }
        // Music defaults to on when the key was never saved.
        if (PlayerPrefs.GetInt("Music", 1) == 1)
        {
            GameAudio.enabled = true;
            GameAudio.volume = PlayerPrefs.GetFloat("Volume");
        }
        else
        {
            GameAudio.enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshed every frame, so cash earned in GameCompleteMethod shows at once.
        cash.text = PlayerPrefs.GetInt("TotalCash").ToString();
    }

    public void GamePauseMethod()
    {
        GamePausePanel.SetActive(true);
        // Halts the timer; Resume and ObjectiveClose run it again.
        TimerScript.isRunning = false;
        // Making the player's Rigidbody kinematic freezes it in place; Resume turns physics back
        // on.
        GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>().isKinematic = true;
        GameAudio.PlayOneShot(buttonClick);
    }

    public void GameCompleteMethod()
    {
        // From the third level on, the rate prompt replaces the complete panel until "RateUs" is
        // set; RateUsNow and RateUsLater then show the complete panel.
        if (PlayerPrefs.GetInt("LevelNO") >= 2 && PlayerPrefs.GetInt("RateUs") == 0)
        {
            RateUsPanel.SetActive(true);
            GameCompletePanel.SetActive(false);
        }
        else
        {
            GameCompletePanel.SetActive(true);
            RateUsPanel.SetActive(false);
        }
        TimerScript.isRunning = false;
        // Unlock progress only moves forward. Example: finishing level 2 with UnLockLevelNO 2 sets
        // it to 3, while replaying level 1 leaves it at 3.
        if (PlayerPrefs.GetInt("LevelNO") >= PlayerPrefs.GetInt("UnLockLevelNO"))
        {
            PlayerPrefs.SetInt("UnLockLevelNO", PlayerPrefs.GetInt("LevelNO") + 1);
        }
        // Cash is added on every call, so each call pays again. Example: 500 total with EarnCash
        // 200 becomes 700.
        PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") + EarnCash[PlayerPrefs.GetInt("LevelNO")]);

    }

    public void GameOverMethod()
    {
        GameOverPanel.SetActive(true);
        // Each level script's explosion coroutine calls this at its end, 5 seconds after it
        // starts.
        TimerScript.isRunning = false;
    }

    public void Resume()
    {
        GamePausePanel.SetActive(false);
        TimerScript.isRunning = true;
        GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>().isKinematic = false;
        GameAudio.PlayOneShot(buttonClick);
    }

    public void NextLevel()
    {
        loading.SetActive(true);
        // On the last level the number stays the same, so that level reloads. Example: with 5
        // levels and LevelNO 4, the scene reloads level 4.
        if (PlayerPrefs.GetInt("LevelNO") < Level.Length - 1)
        {
            int nextlevel = PlayerPrefs.GetInt("LevelNO") + 1;
            PlayerPrefs.SetInt("LevelNO", nextlevel);
            if (PlayerPrefs.GetInt("LevelNO") >= PlayerPrefs.GetInt("UnLockLevelNO"))
            {
                PlayerPrefs.SetInt("UnLockLevelNO", nextlevel);
            }
        }
        SceneManager.LoadScene("GamePlay");
        GameAudio.PlayOneShot(buttonClick);
    }

    /// <summary>
    /// Restart reloads the scene without changing LevelNO, so the same level starts over.
    /// </summary>
    public void Restart()
    {
        loading.SetActive(true);
        SceneManager.LoadScene("GamePlay");
        GameAudio.PlayOneShot(buttonClick);
    }

    public void Home()
    {
        loading.SetActive(true);
        SceneManager.LoadScene("MainMenu");
        GameAudio.PlayOneShot(buttonClick);
    }

    public void SkipLevel()
    {
        ShowRewardedAd();
        // Data.RewardedAdWatched reads 7 as: a finished ad moves on to the next level.
        Data.watchVideoAds = 7;
        GameAudio.PlayOneShot(buttonClick);
       
    }

    public void RateUsNow()
    {
        PlayerPrefs.SetInt("RateUs",1);
        // Setting RateUs to 1 stops GameCompleteMethod from showing this prompt again.
        Application.OpenURL(AdsIds.reviewUrl);
        RateUsPanel.SetActive(false);
        GameCompletePanel.SetActive(true);
        GameAudio.PlayOneShot(buttonClick);
    }

    public void RateUsLater()
    {
        RateUsPanel.SetActive(false);
        GameCompletePanel.SetActive(true);
        GameAudio.PlayOneShot(buttonClick);
    }
    public void LevelObjectiveMethod()
    {
        objectiveTxt.text = levelObjective[PlayerPrefs.GetInt("LevelNO")];
        ObjectivePanel.SetActive(true);
    }
    public void ObjectivePanelClose()
    {
        ObjectivePanel.SetActive(false);
        TimerScript.isRunning = true;
        GameAudio.PlayOneShot(buttonClick);
    }
     /// <summary>
     /// Puts the chosen player back on the current level's start spot without reloading anything.
     /// </summary>
     public void ReSpawn()
    {
        playerSelected[PlayerPrefs.GetInt("PlayerNo")].transform.position = levelPostion[PlayerPrefs.GetInt("LevelNO")].transform.position;
        playerSelected[PlayerPrefs.GetInt("PlayerNo")].transform.rotation = levelPostion[PlayerPrefs.GetInt("LevelNO")].transform.rotation;
    }

    public void LevelTaskObjectiveMethod()
    {
        // The soldier, Paul and LevelCam objects are found by tag, so one active object with each
        // tag must exist when this and ObjectiveClose run.
        GameObject.FindGameObjectWithTag("soldier").GetComponent<Animator>().SetBool("IsSalute", true);
        levelObjectivePanel.SetActive(false);
        fade.SetActive(true);
        // ObjectiveClose runs 2 seconds later, after the fade starts, and hides the soldier and
        // the level camera.
        Invoke("ObjectiveClose", 2);
        GameObject.FindGameObjectWithTag("Paul").GetComponent<SWS.splineMove>().enabled = true;
        GameObject.FindGameObjectWithTag("Paul").GetComponent<Animator>().SetBool("IsWalking",true);

    }
    public void ObjectiveClose()
    {
        uiGame.SetActive(true);
        playerCam.SetActive(true);
        playerUi.SetActive(true);
        GameObject.FindGameObjectWithTag("LevelCam").SetActive(false);
        GameObject.FindGameObjectWithTag("soldier").SetActive(false);
       
        // Only the chosen player model stays active; all others are switched off.
        for (int i = 0; i < playerSelected.Length; i++)
        {
            if (i == PlayerPrefs.GetInt("PlayerNo"))
            {
                playerSelected[i].SetActive(true);
            }
            else
            {
                playerSelected[i].SetActive(false);
            }
        }
        // Opens the bomb point for the current level and starts the timer, so the countdown begins
        // only once the intro ends.
        bombPoint[PlayerPrefs.GetInt("LevelNO")].SetActive(true);
        car.GetComponent<MapMarker>().enabled = true;
        heli.GetComponent<MapMarker>().enabled = true;
        TimerScript.isRunning = true;
    }

    public void ShowRewardedAd()
    {
        // Networks are tried in order: Unity Ads, then AppLovin, then Vungle. Only the first ready
        // one plays, and if none is ready nothing happens.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            // Only this path reports its result to HandleShowResult.
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else if(AppLovin.IsIncentInterstitialReady())
            {
                AppLovin.ShowRewardedInterstitial();
            }
        else if (Vungle.isAdvertAvailable(VungleScript.vunglePlacementID))
        {
            // The Vungle path also marks the ad as showing and mutes all audio.
            Vungle.playAd(VungleScript.vunglePlacementID);
            VungleScript.rewardedAd = true;
            AppController.adShowing = true;
            AudioListener.volume = 0;
        }

    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // Only a finished ad calls Data.RewardedAdWatched; skipped or failed ads just log.
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                Data.RewardedAdWatched();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
