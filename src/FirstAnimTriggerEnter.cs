/*
 * When an object tagged soldier enters this trigger, shows the level objective, starts the
 * typewriter text and sets talking flags on the soldier's and Paul's animators. Fifteen seconds
 * later PaulWalkAway makes the soldier salute and starts Paul's spline movement and walk
 * animation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using RCC_CustomInspector;

public class FirstAnimTriggerEnter : MonoBehaviour 
{
	public GameObject LevelObjective;
	public TypeWriterEffect typeWriter;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void OnTriggerEnter(Collider other)
	{
		if (other.tag== "soldier") 
		{
			LevelObjective.SetActive(true);
			typeWriter.enabled = true;
			other.GetComponent<Animator> ().SetBool ("IsAgree", true);
			GameObject.FindGameObjectWithTag ("Paul").GetComponent<Animator> ().SetBool ("IsTalking", true);
			// Each entry schedules its own call, so re-entering within fifteen seconds queues
			// another.
			Invoke ("PaulWalkAway", 15);
		}

	}

	public void PaulWalkAway()
	{
		GameObject.FindGameObjectWithTag ("soldier").GetComponent<Animator> ().SetBool ("IsSalute", true);
		GameObject.FindGameObjectWithTag ("Paul").GetComponent<SWS.splineMove> ().enabled = true;
		GameObject.FindGameObjectWithTag ("Paul").GetComponent<Animator> ().SetBool ("IsWalking", true);
	}

}
