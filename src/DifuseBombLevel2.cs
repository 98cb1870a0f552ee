/*
 * Ends the slider defusal by polling two static fields each frame. When value reaches noSlider the
 * level completes, and when over is true the explosion starts. This class only reads and resets
 * them, and Start zeroes them because statics outlive a scene reload.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DifuseBombLevel2 : MonoBehaviour
{
    public static int value;
    public int noSlider;
    public static bool over;
    public GameObject[] Player;
    public GameObject[] AllUiCam;
    public GameObject BlastCam;
    public GamePlayHandler gameplayhandler;
    public GameObject[] blastFire;
    public GameObject difuePanel;
    public AudioSource Bang, bombTimer, bombDifuseSound;
    // Start is called before the first frame update
    void Start()
    {
        // The shared flag in DifuseBombLevel1 decides whether GameOver plays the death animation,
        // so it is set here for this level.
        DifuseBombLevel1.playerActiveBool = true;
        over = false;
        value = 0;
    }

    // Update is called once per frame
    void Update()
    {
        
        if (value==noSlider)
        {
            Debug.Log("value Return" + value);
            Invoke("GameComplt", 3);
            bombDifuseSound.Play();
            value = 0;
        }
        // Clearing over after starting the coroutine makes the explosion start only once per
        // failure.
        if (over)
        {
            StartCoroutine("GameOver");
            over = false;
            value = 0;
        }
        Debug.Log("Over Return" + over);
    }
    public void GameComplt()
    {
        gameplayhandler.GameCompleteMethod();
    }
    /// <summary>
    /// This is the same 5-second explosion as the other levels: 3 seconds of ticking, the blast,
    /// then 2 seconds before the game-over panel.
    /// </summary>
    public IEnumerator GameOver()
    {
        GetComponent<Image>().enabled = true;
        bombTimer.Play();
        AllUIAndCam();
        BlastCam.SetActive(true);
        difuePanel.SetActive(false);
        yield return new WaitForSeconds(3);
        if (DifuseBombLevel1.playerActiveBool)
        {
            Player[PlayerPrefs.GetInt("PlayerNo")].GetComponent<Animator>().SetTrigger("PlayerDie");
        }
        Bang.Play();
        bombTimer.Stop();

        for (int i = 0; i < blastFire.Length; i++)
        {
            blastFire[i].SetActive(true);
        }
        yield return new WaitForSeconds(2);
        gameplayhandler.GameOverMethod();
    }
    public void TimeOver()
    {
        StartCoroutine("GameOver");
    }
    public void AllUIAndCam()
    {
        for (int i = 0; i < AllUiCam.Length; i++)
        {
            AllUiCam[i].SetActive(false);
        }
    }
}
