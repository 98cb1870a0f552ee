using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keypad puzzle: digits must be pressed in the exact order of readOnlyCode; the static flags are
/// polled by DifuseBombLevel3.
/// </summary>
public class DifuseBombCode : MonoBehaviour
{
    public Text codetxt;
    public Text readOnlyTxt;
    public string writeCode;
    public string readOnlyCode;
    public GameObject[] countingBtn;
    string[] codeDigits;
    int counter;
    public static bool overgame;
    public static bool compltgame;
    int btncounter;
    
    // Start is called before the first frame update
    void Start()
    {
        readOnlyTxt.text = readOnlyCode;
        // One entry per character, so a code of "4071" expects presses 4, 0, 7, 1.
        codeDigits = new string[readOnlyCode.Length];
        foreach (char a in readOnlyCode)
        {
            codeDigits[counter]=a.ToString();
            counter++;
        }
        overgame = false;
        compltgame = false;
        
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void CountingMethod(int no)
    {
        string word = no.ToString();
        Eliminate(word);
        writeCode += no.ToString();
        codetxt.text = writeCode;
    }
    void Eliminate(string word)
    {
        // A wrong digit ends the game at once; there is no retry. Presses after the last digit run
        // past codeDigits and throw, unless buttons are disabled first.
        if (codeDigits[btncounter] == word)
        {
            codetxt.text = writeCode;
            // Only the last correct digit disables the keypad and raises compltgame.
            if (codeDigits.Length - 1 == btncounter)
            {
                for (int i = 0; i < countingBtn.Length; i++)
                {
                    countingBtn[i].GetComponent<Button>().interactable = false;
                }
                compltgame = true;
            }
        }
        else
        {
            overgame= true;
        }
        btncounter++;
    }
}
