/*
 * Checks each pressed color against a fixed sequence, one step per press, and raises static flags
 * that DifuseBombLevel4 polls to end the level.
 */
using UnityEngine;

public class DifuseBombColorCode : MonoBehaviour
{
    public GameObject[] activeColor;
    public GameObject[] diActiveColor;
    public int[] colorNoSquence;
    int count;
    public static bool overgame;
    public static bool compltgame;
    // Start is called before the first frame update
    void Start()
    {
        count = 0;
        overgame = false;
        compltgame = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void ColorCodeMethod(int colorNo)
    {
        DeactiveColorCodeMethod(colorNo);
    }
    public void DeactiveColorCodeMethod(int code)
    {
        // count moves on after every press, right or wrong. Example: with sequence {2,0,1},
        // pressing 2 swaps the first color pair and count becomes 1; pressing 1 next sets
        // overgame.
        if (colorNoSquence[count] == code)
        {
            activeColor[count].SetActive(false);
            diActiveColor[count].SetActive(true);
            if (colorNoSquence.Length-1 == count)
            {
                compltgame = true;
            }
        }
        else
        {
            overgame = true;
        }
        count++;
    }

}
