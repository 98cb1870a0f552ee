/*
 * Watches the static flags of DifuseBombCode each frame and turns them into the level's outcome.
 * compltgame schedules GameComplt 3 seconds later, and overgame starts the explosion coroutine.
 * Each flag is cleared once handled, so it acts a single time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DifuseBombLevel3 : MonoBehaviour
{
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
        // Set true on every level start, so GameOver plays the player death animation unless
        // something clears it.
        DifuseBombLevel1.playerActiveBool = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (DifuseBombCode.compltgame)
        {
            Invoke("GameComplt", 3);
            bombDifuseSound.Play();
            DifuseBombCode.compltgame = false;
        }
        if (DifuseBombCode.overgame)
        {
            StartCoroutine("GameOver");
            DifuseBombCode.overgame = false;
        }
    }
    public void GameComplt()
    {
        gameplayhandler.GameCompleteMethod();
    }
    /// <summary>
    /// Hides the puzzle and UI, switches to the blast camera and ticks for 3 seconds. It then plays
    /// the death animation, the bang and the fire objects, and 2 seconds later shows the game-over
    /// panel.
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
