/*
 * Sits on an enterable vehicle. Contact with the Player-tagged object shows the enter button, and
 * losing contact hides it. Clicking the button starts the fade, and two seconds later changeTime
 * switches to the vehicle camera and UI, hides the saved character, tags this object Car and lets
 * physics move it again. The static CarIsOn and HeliIsOn flags are read and cleared by the ParkCar
 * and LandHeli exit handlers.
 */
using UnityEngine;
using RCC_CustomInspector;


public class PlayerToCarSwitch : MonoBehaviour 
{

	public GameObject _playerCam;
	public GameObject _playerUI;
	public GameObject[] _Player;
	public GameObject _carCam;
	public GameObject _carUI;
	public GameObject fade;
	public GameObject carInBtn;
	public GameObject carOutBtn;
	public static bool CarIsOn;
	public static bool HeliIsOn;
	public GameObject car;
	private bool outbtnActive;

	// Use this for initialization
	void Start () 
	{
		// Static fields keep their values across scene loads, so Start resets them.
		CarIsOn = false;
		HeliIsOn = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.tag == "Player") 
		{
			carInBtn.SetActive (true);
		}
		// After the heli has lost contact, the next contact brings the out button back once.
		if (outbtnActive) 
		{
			carOutBtn.SetActive (true);
			outbtnActive = false;
		}
	}

	public void OnCollisionExit(Collision col)
	{
		// This runs whenever any contact ends, whatever the other object's tag, as long as
		// HeliIsOn is set.
		if (HeliIsOn) {
			carOutBtn.SetActive (false);
			outbtnActive = true;
		}
		if (col.gameObject.tag == "Player") 
		{
			
			carInBtn.SetActive (false);
		}
	}
	public void CarInButtonClick()
	{
		fade.SetActive (true);
		Invoke ("changeTime", 2);
		carInBtn.SetActive (false);
	}

	public void changeTime()
	{
		// The Car tag lets the exit handlers find this object with FindGameObjectWithTag and
		// freeze it again.
		this.gameObject.tag = "Car";
		_playerCam.SetActive (false);
		_Player [PlayerPrefs.GetInt ("PlayerNo")].SetActive (false);
		_playerUI.SetActive (false);
		_carCam.SetActive (true);
		_carUI.SetActive (true);
		this.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
		carOutBtn.SetActive (true);
		DifuseBombLevel1.playerActiveBool = false;
	}

	public void CarInMethod()
	{
		CarIsOn = true;
		car.GetComponent<MapMarker> ().isActive = false;
	}

	public void HeliInMethod()
	{
		HeliIsOn = true;
		car.GetComponent<MapMarker> ().isActive = false;
	}
}
