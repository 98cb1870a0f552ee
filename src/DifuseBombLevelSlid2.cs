/*
 * Bounces a slider between zero and its own maximum at MultiplyFactor per second each frame. One
 * press stops it and scores the stop: a value strictly between min and max adds one to
 * DifuseBombLevel2.value, and any other value sets DifuseBombLevel2.over.
 */
using UnityEngine;
using UnityEngine.UI;

public class DifuseBombLevelSlid2 : MonoBehaviour {
	public Slider slider1;
	public float slidvalue;
	public float MultiplyFactor;
	private bool IsIncrement = true;
	private float MaxValue;
	public float max;
	public float min;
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
			// This check follows the rise in the same frame, so the step that reaches the top also
			// takes one step back down.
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
        if (slidvalue > min && slidvalue < max)
        {
            DifuseBombLevel2.value = DifuseBombLevel2.value + 1;
            Debug.Log("can defuse");
            }
        else
        {
            DifuseBombLevel2.over = true; Debug.Log("can Blast");
        }
    }
}
