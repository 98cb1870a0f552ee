using UnityEngine;

public class OnTriggerEnterObjectDestroy : MonoBehaviour 
{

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
		// Removes Paul once his walk route carries him into this trigger.
		if (other.tag == "Paul") 
		{
			Destroy (other.gameObject);
		}
	}


}
