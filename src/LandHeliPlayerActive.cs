/*
 * Leaves the helicopter in two steps. CarOutButtonClick hides the button, starts the fade,
 * re-enables the heli map marker, freezes the object tagged Car and clears
 * PlayerToCarSwitch.HeliIsOn. Two seconds later CarChangePlayer swaps the vehicle camera and UI
 * back to the player's and places the saved character at playerPos.
 */
using UnityEngine;
using RCC_CustomInspector;

public class LandHeliPlayerActive : MonoBehaviour {

	public GameObject fade;
	public GameObject playerPos;
	public GameObject[] player;
	public GameObject playerUi;
	public GameObject playerCam;
	public GameObject carUi;
	public GameObject carCam;
	public GameObject carOutbtn;
	public GameObject heliMap;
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
		heliMap.GetComponent<MapMarker> ().isActive = true;
		GameObject.FindGameObjectWithTag ("Car").GetComponent<Rigidbody>().isKinematic=true;
		Invoke ("CarChangePlayer", 2);
		PlayerToCarSwitch.HeliIsOn = false;
	}
	public void CarChangePlayer()
	{

		playerUi.SetActive (true);
		playerCam.SetActive (true);
		carUi.SetActive (false);
		carCam.SetActive (false);
		// The PlayerNo key saved by the menu selects the character, so it must be a valid index
		// into player.
		player[PlayerPrefs.GetInt("PlayerNo")].SetActive (true);
		player [PlayerPrefs.GetInt ("PlayerNo")].transform.position = playerPos.transform.position;
		DifuseBombLevel1.playerActiveBool = true;
		heliMap.tag= "Untagged";
	}
}
