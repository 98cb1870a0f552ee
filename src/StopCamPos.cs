using UnityEngine;
using UnityEngine.SceneManagement;
using RCC_CustomInspector;


public class StopCamPos : MonoBehaviour 
{
	public GameObject particle;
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
		if (other.tag == "Player") 
		{
			// Waits 2 seconds, then shows the particle and freezes the camera in place.
			Invoke ("stopcam", 2);
		}

	}
void stopcam()
{
		particle.SetActive (true);
		// Stops the camera from following so the view stays still.
		GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<RCC_Camera> ().enabled = false;
}
}
