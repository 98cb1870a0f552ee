/*
 * Runs the wire-matching defusal, where each wire has a button on side A and side B and the player
 * must press the pair with the same index. A and B presses may come in either order, and the
 * second press of a pair decides it. A matching pair swaps that wire's intact and cut objects and
 * adds to the count that Update watches, while a mismatch starts the explosion. Both outcomes end
 * by handing off to GamePlayHandler.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DifuseBombLevel1 : MonoBehaviour
{
    public GameObject[] Player;
    public GameObject[] AllUiCam;
    public GameObject BlastCam;

    public GameObject[] activeWire;
    public GameObject[] deActiveWire;

    public GameObject[] aBtn;
    public GameObject[] bBtn;

    public GamePlayHandler gameplayhandler;

    public GameObject[] blastFire;
    public GameObject difuePanel;

    public AudioSource Bang, bombTimer,bombDifuseSound;
    public int noWires;
    /// <summary>
    /// These are static, so they outlive a scene reload; Start puts them back to zero.
    /// </summary>
    static int countWires;
    static int a_btnNo;
    static int b_btnNo;
    /// <summary>
    /// The other level scripts' explosion code reads this flag too; when it is false the player
    /// death animation is skipped.
    /// </summary>
    public static bool playerActiveBool;
    bool aPicked, bPicked;
    // Start is called before the first frame update
    void Start()
    {
        a_btnNo = 0;
        b_btnNo = 0;
        countWires = 0;

        playerActiveBool = true;
        
    }

    // Update is called once per frame
    void Update()
    {
        // Polled every frame; resetting countWires to 0 keeps completion from firing again on
        // later frames. GameComplt runs 3 seconds later.
        if (countWires == noWires)
        {
            GetComponent<Image>().enabled = true;
            Invoke("GameComplt", 3);
            difuePanel.SetActive(false);
            bombDifuseSound.Play();
            countWires = 0;
        }
       
    }
    //this function accept the a wire btn
    public void A_ButtonMethod(int indexA)
    {
        a_btnNo = indexA;
        aPicked = true;
        // Only the pressed button is disabled, so each A button can be used once.
        for (int i = 0; i <= aBtn.Length; i++)//btn loop
        {
            if (i==indexA)//if loops
            {
                aBtn[i].GetComponent<Button>().interactable = false;//deactivated the a btn
            }
        }
        // Example: A 2 then B 2 cuts wire 2; A 2 then B 3 starts GameOver. Both picks are cleared
        // either way, so the next pair starts fresh.
        if (bPicked)//check b btn true?
        {
            if (a_btnNo == b_btnNo)//check the a btn equaal to b btn
            {
                deActiveWire[a_btnNo].SetActive(true);//deactive the wire
                activeWire[a_btnNo].SetActive(false);
                countWires++;//count the no of wires
            }
            if (a_btnNo != b_btnNo)//check the a btn not equil to b btn
            {
                StartCoroutine("GameOver");//game over
            }
            aPicked = false;
            bPicked = false;
        }
    }
    public void B_ButtonMethod(int indexB)
    {
        b_btnNo = indexB;
        bPicked = true;
        for (int i = 0; i <= bBtn.Length; i++)
        {
            if (i == indexB)
            {
                bBtn[i].GetComponent<Button>().interactable = false;
            }
        }
        if (aPicked)
        {
            if (a_btnNo == b_btnNo)
            {
                deActiveWire[a_btnNo].SetActive(true);
                activeWire[a_btnNo].SetActive(false);
                countWires++;
            }
            if (a_btnNo != b_btnNo)
            {
                StartCoroutine("GameOver");
            }
            aPicked = false;
            bPicked = false;
        }
    }

    public void GameComplt()
    {
        gameplayhandler.GameCompleteMethod();
    }
    public IEnumerator GameOver()
    {
        GetComponent<Image>().enabled = true;
        bombTimer.Play();
        BlastCam.SetActive(true);
        difuePanel.SetActive(false);
        AllUIAndCam();
        // The explosion lasts 5 seconds in all: 3 seconds of ticking, then the blast, then 2 more
        // before the game-over panel.
        yield return new WaitForSeconds(3);
        if (playerActiveBool)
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
        for (int i=0;i<AllUiCam.Length;i++)
        {
            AllUiCam[i].SetActive(false);
        }
    }
}
