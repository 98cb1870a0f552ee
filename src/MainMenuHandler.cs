/*
 * Drives the main menu from PlayerPrefs. It shows one panel at a time, steps through characters
 * and sells them for saved cash, unlocks and selects levels, loads GamePlay, and routes store
 * buttons to rewarded ads or in-app purchases. Update rereads cash, price, music and pack counters
 * every frame, so the labels follow changes made anywhere. The current character lives in
 * playerIndex and is mirrored to the PlayerNo key that the gameplay scripts read.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using DarkArtsStudios.ScreenshotCreator;

public class MainMenuHandler : MonoBehaviour {

	/// <summary>
	/// Found by object name in Start, and stays null when no object named MyIAPManager exists.
	/// StoreMethod cases 6 to 10 call it.
	/// </summary>
	MyIAPManager inAppScript;

	[Header("Main Menu")]
	public GameObject[] uIPanel;
	public GameObject rateusPanel;
	public GameObject exitPanel;
	public GameObject loading;
	public Text cash;

	[Header("Player Selection")]
	public GameObject[] player;
	public GameObject[] PlayerDetail;
	/// <summary>
	/// Indexed by character number, in step with player and PlayerDetail.
	/// </summary>
	public int[] playersPrice;
	/// <summary>
	/// Starts at 0, the first character, which Start and Update treat as owned.
	/// </summary>
	int playerIndex;
	public Text playerPriceTxt;
	public GameObject rightButton;
	public GameObject leftButton;
	public GameObject nextButton;
	public GameObject buyButton;
	public GameObject vehiclelock;
	public GameObject lesscoinError;

	[Header("Level Selection")]
	public GameObject levelPlayButton;
	public GameObject[] levelLock;
	public GameObject[] selectedLevel;
	public GameObject[] SkipLevel;

	[Header("Game Store")]
	public GameObject[] cashPack;
	public Text[] watchVideoTxt;

	[Header("Setting Menu")]
	public AudioSource GameAudio;
	public AudioClip buttonClik;
	public GameObject OnButton;
	public GameObject OffButton;
	public Slider gameVolume;
	public GameObject[] controlsButton;

	void Awake()
	{
		// Music counts as on when the key was never saved, because GetInt is given a default of 1.
		if (PlayerPrefs.GetInt ("Music", 1) == 1) {
			GameAudio.enabled = true;
		} else {
			GameAudio.enabled = false;
		}
	}

	// Use this for initialization
	void Start () 
	{
		// The left arrow starts disabled because index 0 is the first character.
		leftButton.GetComponent<Button> ().interactable = false;
		if(playerIndex==0)
		{
			buyButton.SetActive (false);
			nextButton.SetActive (true);
			vehiclelock.SetActive (false);
		}

		// Level 0 is always open and never offers a skip.
		levelLock [0].SetActive (false);
		SkipLevel [0].SetActive (false);
		// UnLockLevelNO is the highest open level index. With a value of 2, locks 0 through 2 are
		// hidden and the others keep their scene state.
		for (int i = 0; i < levelLock.Length; i++) 
		{
			if (i <= PlayerPrefs.GetInt ("UnLockLevelNO"))
			{
				levelLock [i].SetActive (false);
			}
		}
		// Only the level right after the last open one gets a skip button; with UnLockLevelNO 2
		// that is entry 3.
		for (int i = 0; i < SkipLevel.Length; i++) 
		{
			if (i == PlayerPrefs.GetInt ("UnLockLevelNO") + 1) 
			{
				SkipLevel [i].SetActive (true);
			} 
			else 
			{
				SkipLevel [i].SetActive (false);
			}
		}
		if (GameObject.Find("MyIAPManager"))
		{
			inAppScript = GameObject.Find("MyIAPManager").GetComponent<MyIAPManager>();
		}
	}

	// Update is called once per frame
	void Update () 
	{
		// SelectedVehicle sets the buy, next and lock objects from the purchase key. The index-0
		// block below then overrides it, so the first character always shows as owned.
		SelectedVehicle ();

		// The price label reads the saved PlayerNo, which PlayerSelectionMethod keeps equal to
		// playerIndex.
		playerPriceTxt.text = playersPrice [PlayerPrefs.GetInt ("PlayerNo")].ToString();
		if (playerIndex == 0) 
		{
			buyButton.SetActive (false);
			nextButton.SetActive (true);
			vehiclelock.SetActive (false);
		}
		cash.text = PlayerPrefs.GetInt ("TotalCash").ToString ();

		if (Input.GetKey (KeyCode.Escape)) 
		{
			// Until RateUsNow has stored RateUs as 1, Escape shows the rating prompt; after that
			// it goes straight to the exit panel.
			if (PlayerPrefs.GetInt ("RateUs") != 1) 
			{
				rateusPanel.SetActive (true);
			} else 
			{
				rateusPanel.SetActive (false);
				exitPanel.SetActive (true);
			}
		}

		if (PlayerPrefs.GetInt ("Music", 1) == 1) 
		{
			GameAudio.enabled = true;
			GameAudio.volume = gameVolume.value;
			// The slider volume is saved every frame, but only while music is on.
			PlayerPrefs.SetFloat ("Volume", gameVolume.value);
		} 
		else 
		{
			GameAudio.enabled = false;
		}
		// Each label shows a saved progress counter against a fixed goal, and entries 4 to 7 show
		// the same four counters again.
		watchVideoTxt [0].text = PlayerPrefs.GetInt ("Pack1").ToString() + " /15" ;
		watchVideoTxt [1].text = PlayerPrefs.GetInt ("Pack2").ToString() + " /25" ;
		watchVideoTxt [2].text = PlayerPrefs.GetInt ("Pack3").ToString() + " /40" ;
		watchVideoTxt [3].text = PlayerPrefs.GetInt ("UnLockGameAll").ToString() + " /70" ;
		watchVideoTxt [4].text = PlayerPrefs.GetInt ("Pack1").ToString() + " /15" ;
		watchVideoTxt [5].text = PlayerPrefs.GetInt ("Pack2").ToString() + " /25" ;
		watchVideoTxt [6].text = PlayerPrefs.GetInt ("Pack3").ToString() + " /40" ;
		watchVideoTxt [7].text = PlayerPrefs.GetInt ("UnLockGameAll").ToString() + " /70" ;

	}
		
	public void RateUsMethod()
	{
		if (PlayerPrefs.GetInt ("RateUs") != 1) 
		{
			rateusPanel.SetActive (true);
		} else 
		{
			rateusPanel.SetActive (false);
			exitPanel.SetActive (true);
		}
	}

	public void YesExit()
	{
		Application.Quit();
		GameAudio.PlayOneShot (buttonClik);
	}

	public void NoExit()
	{
		exitPanel.SetActive (false);
		GameAudio.PlayOneShot (buttonClik);
	}

	public void RateUsNow()
	{
		// Storing 1 stops Escape and RateUsMethod from showing the prompt again.
		PlayerPrefs.SetInt ("RateUs",1);
		Application.OpenURL (AdsIds.reviewUrl);
		rateusPanel.SetActive (false);
		exitPanel.SetActive (true);
		GameAudio.PlayOneShot (buttonClik);
	}

	public void RateUsLater()
	{
		rateusPanel.SetActive (false);
		exitPanel.SetActive (true);
		GameAudio.PlayOneShot (buttonClik);
	}

	public void MoreGames()
	{
		Application.OpenURL(AdsIds.moreGames);
		Debug.Log ("More Games Link");
		GameAudio.PlayOneShot (buttonClik);
	}

	/// <summary>
	/// Shows only uIPanel[index] and hides the rest; an out-of-range index hides them all.
	/// </summary>
	public void UIPanelMethod(int index)
	{
		for (int i = 0; i < uIPanel.Length; i++) 
		{
			if (i == index) 
			{
				uIPanel [i].SetActive (true);
			}
			else
			{
				uIPanel [i].SetActive (false);
			}
		}
		GameAudio.PlayOneShot (buttonClik);
	}

	/// <summary>
	/// Index 0 steps right and index 1 steps left. Each step shows the matching character and
	/// detail panel, saves the index as PlayerNo and updates the arrows: the right arrow is
	/// disabled at the last index and the left arrow at 0. Other indices only play the click.
	/// </summary>
	public void PlayerSelectionMethod(int index)
	{
		switch (index) {
		case 0:
			playerIndex++;

			for (int i = 0; i < player.Length; i++) 
			{
				player [i].SetActive (false);
				if (i == playerIndex) 
				{
					player [i].SetActive (true);
					PlayerDetail [i].SetActive (true);
					PlayerPrefs.SetInt ("PlayerNo", i);
					leftButton.GetComponent<Button> ().interactable = true;
				} 
				else 
				{
					player [i].SetActive (false);
					PlayerDetail [i].SetActive (false);
				}
				if (playerIndex == (player.Length - 1)) 
				{
					rightButton.GetComponent<Button> ().interactable = false;
					leftButton.GetComponent<Button> ().interactable = true;
				}
			}
			break;
		case 1:
			playerIndex--;
			for (int i = 0; i < player.Length; i++) 
			{
				if (i == playerIndex) 
				{
					player [i].SetActive (true);
					PlayerDetail [i].SetActive (true);
					PlayerPrefs.SetInt ("PlayerNo", i);
					rightButton.GetComponent<Button> ().interactable = true;
				} 
				else 
				{
					player [i].SetActive (false);
					PlayerDetail [i].SetActive (false);
				}
				if (playerIndex == 0) 
				{
					rightButton.GetComponent<Button> ().interactable = true;
					leftButton.GetComponent<Button> ().interactable = false;
				}
			}
			break;
		}
		GameAudio.PlayOneShot (buttonClik);

	}

	/// <summary>
	/// A purchase marks PurchasedPlayer plus the index as 1 and subtracts the price from TotalCash;
	/// with 500 cash and a price of 300, 200 remains. On the next frame, Update's SelectedVehicle
	/// swaps the buy button for the next button.
	/// </summary>
	public void BuyMethod()
	{
		if (PlayerPrefs.GetInt ("TotalCash") >= playersPrice [playerIndex]) 
		{
			PlayerPrefs.SetInt ("PurchasedPlayer" + playerIndex.ToString(), 1);
			PlayerPrefs.SetInt ("TotalCash", PlayerPrefs.GetInt ("TotalCash") - playersPrice [PlayerPrefs.GetInt ("PlayerNo")]);
		}
		else
		{
			lesscoinError.SetActive (true);
		}
		GameAudio.PlayOneShot (buttonClik);
	}

	public void LessCashClose()
	{
		lesscoinError.SetActive (false);
		GameAudio.PlayOneShot (buttonClik);
	}

	public void SelectedVehicle()
	{
		// The key is PurchasedPlayer followed by the index, for example PurchasedPlayer2. A
		// missing key reads as 0, so that character counts as not bought.
		if (PlayerPrefs.GetInt ("PurchasedPlayer" + playerIndex.ToString()) == 1) 
		{
			buyButton.SetActive (false);
			nextButton.SetActive (true);
			vehiclelock.SetActive (false);
		} 
		else 
		{
			buyButton.SetActive (true);
			nextButton.SetActive (false);
			vehiclelock.SetActive (true);
		}
	}

	public void GameLevelSelection(int index)
	{
		// Saves the chosen level for the gameplay scene. It disables that level's button so it
		// reads as selected and shows the play button.
		PlayerPrefs.SetInt ("LevelNO", index);
		for (int i = 0; i < selectedLevel.Length; i++) 
		{
			if (i == index) 
			{
				selectedLevel [i].GetComponent<Button> ().interactable = false;
				levelPlayButton.SetActive (true);
			} 
			else 
			{
				selectedLevel [i].GetComponent<Button> ().interactable = true;
			}
		}
		GameAudio.PlayOneShot (buttonClik);
	}

	public void GamePlayScene()
	{
		loading.SetActive (true);
		SceneManager.LoadSceneAsync ("GamePlay");
		GameAudio.PlayOneShot (buttonClik);
	}

	public void SkipLevelAfterAd()
	{
		// Raises the unlock index by one, then reapplies Start's lock and skip rules. For example,
		// 2 becomes 3, which opens level 3 and moves the skip button to entry 4.
		int skipLevel=PlayerPrefs.GetInt ("UnLockLevelNO") + 1;
		PlayerPrefs.SetInt ("UnLockLevelNO", skipLevel);
		for (int i = 0; i < levelLock.Length; i++) 
		{
			if (i <= PlayerPrefs.GetInt ("UnLockLevelNO")) 
			{
				levelLock [i].SetActive (false);
			}
		}
		for (int i = 0; i < SkipLevel.Length; i++) 
		{
			if (i == PlayerPrefs.GetInt ("UnLockLevelNO") + 1) 
			{
				SkipLevel [i].SetActive (true);
			} 
			else 
			{
				SkipLevel [i].SetActive (false);
			}
		}
	}

	/// <summary>
	/// Only stores the flag and swaps the buttons; Update applies it to GameAudio on the next
	/// frame.
	/// </summary>
	public void MusicOn()
	{
		PlayerPrefs.SetInt ("Music", 1);
		OnButton.SetActive (false);
		OffButton.SetActive (true);
	}

	public void MusicOff()
	{
		PlayerPrefs.SetInt ("Music", 0);
		OnButton.SetActive (true);
		OffButton.SetActive (false);
	}

	public void UnLockAllGame()
	{
		// Saving the level count as the unlock index opens every level under the i <= rule.
		PlayerPrefs.SetInt ("UnLockLevelNO", selectedLevel.Length);
		for (int i = 0; i < player.Length; i++) 
		{
			PlayerPrefs.SetInt ("PurchasedPlayer" + i.ToString(), 1);
		}
		GameAudio.PlayOneShot (buttonClik);

	}


	public void StorePanelMethod(int index)
	{
		// Uses the same show-one, hide-the-rest toggle as UIPanelMethod, here for the store's cash
		// pack panels.
		for (int i = 0; i < cashPack.Length; i++) 
		{
			if (i == index) 
			{
				cashPack [i].SetActive (true);
			} 

			else 
			{
				cashPack [i].SetActive (false);
			}
		}
	}

	public void StoreMethod(int index)
	{
		// Indices 0 to 5 start a rewarded ad and record reward 1 to 6 in Data.watchVideoAds.
		// Indices 6 to 10 buy a product by purchaseIDController entry with the cash amount given.
		// Any other index only logs.
		switch (index) 
		{
		case 0:
			ShowRewardedAd ();
			Data.watchVideoAds = 1;
			break;
		case 1:
			ShowRewardedAd ();
			Data.watchVideoAds = 2;
			break;
		case 2:
			ShowRewardedAd ();
			Data.watchVideoAds = 3;
			break;
		case 3:
			ShowRewardedAd ();
			Data.watchVideoAds = 4;
			break;
		case 4:
			ShowRewardedAd ();
			Data.watchVideoAds = 5;
			break;
		case 5:
			ShowRewardedAd ();
			Data.watchVideoAds = 6;
			break;
		case 6:
			inAppScript.BuyProductID (MyIAPManager.purchaseIDController [0].purchaseID, 1000);
			break;
		case 7:
			inAppScript.BuyProductID (MyIAPManager.purchaseIDController [1].purchaseID, 2500);
			break;
		case 8:
			inAppScript.BuyProductID (MyIAPManager.purchaseIDController [2].purchaseID, 4000);
			break;
		case 9:
			inAppScript.BuyProductID (MyIAPManager.purchaseIDController [3].purchaseID, 0);
			break;
		case 10:
			inAppScript.BuyProductID (MyIAPManager.purchaseIDController [4].purchaseID, 0);
			break;
		default:
			Debug.Log ("store selection is wrong!!");
			break;
		}
		GameAudio.PlayOneShot (buttonClik);

	}

	public void DeleteALLPlayerPrefs()
	{
		// Wipes all saved progress, then reloads the menu so Start rebuilds everything from
		// defaults.
		PlayerPrefs.DeleteAll ();
		SceneManager.LoadScene ("MainMenu");
	}

	public void SetAllPlayerPrefs()
	{
		PlayerPrefs.SetInt ("UnLockLevelNO", selectedLevel.Length);
		// Opens every level and sets cash to 100000, then reloads the menu so the labels and locks
		// pick up the new values.
		PlayerPrefs.SetInt ("TotalCash", 100000);
		SceneManager.LoadScene ("MainMenu");
	}

	/// <summary>
	/// Ads Part here onwards
	/// </summary>
	public void ShowRewardedAd()
	{
		// Tries the Unity Ads rewarded placement first, then AppLovin, then Vungle; if none is
		// ready, nothing is shown. Only the Unity path reports back through HandleShowResult. The
		// Vungle path flags the reward as pending and sets AudioListener volume to zero.
		if (Advertisement.IsReady ("rewardedVideo"))
		{
			ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show ("rewardedVideo", options);
		}
		else if (AppLovin.IsIncentInterstitialReady ())
		{
			AppLovin.ShowRewardedInterstitial ();
		}
		else if (Vungle.isAdvertAvailable (VungleScript.vunglePlacementID))
		{
			Vungle.playAd (VungleScript.vunglePlacementID);
			VungleScript.rewardedAd = true;
			AppController.adShowing = true;
			AudioListener.volume = 0f;
		}
	}

    private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		// Only a finished ad grants the reward through Data.RewardedAdWatched; skipped and failed
		// ads only log.
		case ShowResult.Finished:
			print ("The ad was successfully shown.");
			Data.RewardedAdWatched ();
			break;
		case ShowResult.Skipped:
			print ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}
}
