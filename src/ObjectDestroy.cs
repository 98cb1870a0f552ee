using UnityEngine;

public class ObjectDestroy : MonoBehaviour 
{

	public float destroyTime;
	// Use this for initialization
	void OnEnable () 
	{
		// Runs on each enable, so a reused object hides itself again after destroyTime seconds.
		Invoke ("ObjectActiveFalse", destroyTime);
	}

	// Update is called once per frame
	void Update () 
	{
		
	}

	public void ObjectActiveFalse()
	{
		gameObject.SetActive (false);
	}
}
