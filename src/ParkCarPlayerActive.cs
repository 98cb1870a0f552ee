/*
 * Leaves the car in two steps. CarOutButtonClick hides the button, starts the fade, re-enables the
 * car map marker, freezes the object tagged Car and clears PlayerToCarSwitch.CarIsOn. Two seconds
 * later CarChangePlayer restores the player's camera and UI, hides the vehicle's, and places the
 * saved character at playerPos.
 */
using UnityEngine;
using RCC_CustomInspector;

public class ParkCarPlayerActive : MonoBehaviour {

	public GameObject fade;
	public GameObject playerPos;
	public GameObject[] player;
	public GameObject playerUi;
	public GameObject playerCam;
	public GameObject carUi;
	public GameObject carCam;
	public GameObject carOutbtn;
	public GameObject carMap;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}


	public void CarOutButtonClick()
	{
		carOutbtn.SetActive (false);
		fade.SetActive (true);
		carMap.GetComponent<MapMarker> ().isActive = true;
		GameObject.FindGameObjectWithTag ("Car").GetComponent<Rigidbody>().isKinematic=true;
		Invoke ("CarChangePlayer", 2);
		PlayerToCarSwitch.CarIsOn = false;
	}
	public void CarChangePlayer()
	{

		playerUi.SetActive (true);
		playerCam.SetActive (true);
		carUi.SetActive (false);
		carCam.SetActive (false);
		player[PlayerPrefs.GetInt("PlayerNo")].SetActive (true);
		player [PlayerPrefs.GetInt ("PlayerNo")].transform.position = playerPos.transform.position;
		DifuseBombLevel1.playerActiveBool = true;
		// Untagging this marker object means later tag lookups no longer match it.
		carMap.tag= "Untagged";
	}
}
