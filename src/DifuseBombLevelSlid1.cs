/*
 * Sweeps a UI slider from zero up to the slider's maximum and back again, at MultiplyFactor units
 * per second, until SliderBarMethod is pressed. That press freezes the bar and scores the stop
 * through static fields on DifuseBombLevel2: a stop inside the min–max window adds one to value,
 * and a stop outside it sets over.
 */
using UnityEngine;
using UnityEngine.UI;

public class DifuseBombLevelSlid1 : MonoBehaviour {
	public Slider slider1;
	public float slidvalue;
	public float MultiplyFactor;
	private bool IsIncrement = true;
	public float max;
	public float min;
	private float MaxValue;
	private bool IsDecrement;
	private bool IsStoped;

	void  Start (){
		MaxValue=slider1.maxValue;
	}

	void Update () {
		if(!IsStoped){
			if(IsIncrement){
				slidvalue+=MultiplyFactor*Time.deltaTime;
				if(slidvalue>=MaxValue){
					slidvalue=MaxValue;
					IsIncrement=false;
					IsDecrement=true;
				}
			}
			if(IsDecrement){
				slidvalue-=MultiplyFactor*Time.deltaTime;

				if(slidvalue<=0){
					slidvalue=0;
					IsIncrement=true;
					IsDecrement=false;
				}
			}
			slider1.value=slidvalue;
		}
	}
    
    public void SliderBarMethod()
    {
        // A stopped bar counts once; a second press changes nothing.
        if (IsStoped) return;
        IsStoped = true;
        // Both bounds are exclusive: with min 40 and max 60, a stop at exactly 40 or 60 sets over
        // instead of adding one.
        if (slidvalue > min && slidvalue < max)
        {
            Debug.Log("can defuse");
            DifuseBombLevel2.value = DifuseBombLevel2.value + 1;
        }

        else
        {
            DifuseBombLevel2.over = true; Debug.Log("can Blast");
        }
    }
    
}
