using UnityEngine;

public class ParkArrow : MonoBehaviour {

	public GameObject Arrow;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnTriggerEnter(Collider other)
	{
		// Hides the arrow whether the player arrives on foot or by car.
		if (other.tag == "Player" || other.tag == "Car") 
		{
			Arrow.SetActive (false);
		}
	}
}
