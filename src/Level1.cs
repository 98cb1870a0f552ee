using UnityEngine;
using UnityEngine.SceneManagement;
using RCC_CustomInspector;

public class Level1 : MonoBehaviour 
{

	public GameObject[] runPlayer;
	// Use this for initialization
	void Start () 
	{
		// Exactly one runner is active: the one whose index matches the saved PlayerNo, which
		// defaults to 0.
		for (int i = 0; i < runPlayer.Length; i++) 
		{
			if (i == PlayerPrefs.GetInt ("PlayerNo")) {
				runPlayer [i].SetActive (true);
			} 
			else 
			{
				runPlayer [i].SetActive (false);
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
