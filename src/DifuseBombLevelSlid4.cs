/*
 * Moves a slider up to its maximum and back down to 0 each frame until SliderBarMethod freezes it.
 * Where it freezes decides the result in DifuseBombLevel2: inside the open range min to max it
 * raises value, and otherwise it sets over.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DifuseBombLevelSlid4 : MonoBehaviour
{
    public Slider slider1;
    public float slidvalue;

    /// <summary>
    /// Per-second step, scaled by Time.deltaTime so the speed does not depend on frame rate; 1 per
    /// second at 0.02 s per frame moves 0.02 a frame.
    /// </summary>
    public float MultiplyFactor;


    float MaxValue;
    public float max;
    public float min;
    // Start is called before the first frame update
    void Start()
    {
        // Cached at start, so the sweep ignores later edits to the slider's maxValue.
        MaxValue = slider1.maxValue;
    }
    bool IsIncrement = true;
    bool IsDecrement;
    bool IsStoped;
    // Update is called once per frame
    void Update()
    {
        if (!IsStoped)
        {
            if (IsIncrement)
            {
                slidvalue += MultiplyFactor * Time.deltaTime;
                if (slidvalue >= MaxValue)
                {
                    slidvalue = MaxValue;
                    IsIncrement = false;
                    IsDecrement = true;
                }

            }
            // Runs in the same frame the top is hit, because IsDecrement has just been set above.
            if (IsDecrement)
            {

                slidvalue -= MultiplyFactor * Time.deltaTime;
                if (slidvalue <= 0)
                {
                    slidvalue = 0;
                    IsIncrement = true;
                    IsDecrement = false;
                }

            }
            slider1.value = slidvalue;
        }
    }

    public void SliderBarMethod()
    {
        // A stopped bar counts once; a second press changes nothing.
        if (IsStoped) return;
        IsStoped = true;

        // A stop exactly on min or max fails this test and leads to the blast branch.
        if (slidvalue > min && slidvalue < max)
        {
            DifuseBombLevel2.value++;
            Debug.Log("can defuse");
        }

        else
        {
            DifuseBombLevel2.over = true;
            Debug.Log("can Blast");
        }
    }

}
