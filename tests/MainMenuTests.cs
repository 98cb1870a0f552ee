using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : GameTest
{
	[Fact]
	public void Panels()
	{
		// Panel 3 shows the store alone among the five panels, and StorePanelMethod 1 switches it
		// to its second tab.
		Do("click MainMenu UIPanelMethod 3", "click MainMenu StorePanelMethod 1");
		Assert.Equal(new[] { false, false, false, true, false }, new[] { "MenuPanel", "SoldierPanel", "LevelPanel", "StorePanel", "SettingsPanel" }.Select(Shown));
		Assert.False(Shown("StoreTab0"));
		Assert.True(Shown("StoreTab1"));
	}

	[Fact]
	public void SoldierChoice()
	{
		// Argument 0 steps to the next soldier and 1 to the previous one. Two steps from soldier 0
		// reach soldier 2, the last, which is saved as PlayerNo, disables the right arrow and
		// shows it locked at 2500.
		Do("click MainMenu UIPanelMethod 1", "click MainMenu PlayerSelectionMethod 0", "click MainMenu PlayerSelectionMethod 0");
		Assert.True(Shown("Soldier2") && Shown("SoldierDetail2") && !Shown("Soldier1") && !Shown("Soldier0"));
		Assert.Equal(2, Saved("PlayerNo"));
		Assert.False(Obj("RightArrow").GetComponent<Button>().interactable);
		Assert.Equal("2500", Obj("Price").GetComponent<Text>().text);
		Assert.True(Shown("BuyButton") && Shown("Lock") && !Shown("NextButton"));

		Do("click MainMenu PlayerSelectionMethod 1", "click MainMenu PlayerSelectionMethod 1");
		Assert.True(Shown("Soldier0") && !Shown("Soldier2"));
		Assert.False(Obj("LeftArrow").GetComponent<Button>().interactable);
		Assert.True(Obj("RightArrow").GetComponent<Button>().interactable);
		Assert.True(Shown("NextButton") && !Shown("BuyButton") && !Shown("Lock"));
	}

	[Fact]
	public void BuyASoldier()
	{
		PlayerPrefs.SetInt("TotalCash", 1500);
		// Soldier 1 costs 1000: buying it takes cash from 1500 to 500 and marks it as purchased.
		Do("click MainMenu UIPanelMethod 1", "click MainMenu PlayerSelectionMethod 0", "click MainMenu BuyMethod");
		Assert.Equal(1, Saved("PurchasedPlayer1"));
		Assert.Equal(500, Saved("TotalCash"));
		Assert.True(Shown("NextButton") && !Shown("Lock"));

		// Too little cash for the next one.
		Do("click MainMenu PlayerSelectionMethod 0", "click MainMenu BuyMethod");
		// Soldier 2 costs 2500, more than the 500 left, so nothing is bought or spent and the
		// error panel opens.
		Assert.Equal(0, Saved("PurchasedPlayer2"));
		Assert.Equal(500, Saved("TotalCash"));
		Assert.True(Shown("LessCashError"));
		Do("click MainMenu LessCashClose");
		Assert.False(Shown("LessCashError"));
	}

	[Fact]
	public void Levels()
	{
		PlayerPrefs.SetInt("UnLockLevelNO", 2);
		// The host is started again so the menu reads the unlock value set after the constructor's
		// start. With 2, levels 0 to 2 are open, and only level 3, the next locked one, offers a
		// skip.
		Host.Start();
		Do("click MainMenu UIPanelMethod 2");
		Assert.Equal(new[] { false, false, false, true, true }, new[] { 0, 1, 2, 3, 4 }.Select(i => Shown("LevelLock" + i)));
		Assert.Equal(new[] { false, false, false, true, false }, new[] { 0, 1, 2, 3, 4 }.Select(i => Shown("SkipLevel" + i)));

		Do("click MainMenu GameLevelSelection 1");
		Assert.Equal(1, Saved("LevelNO"));
		Assert.False(Obj("Level1").GetComponent<Button>().interactable);
		Assert.True(Shown("PlayButton"));
		Do("click MainMenu GamePlayScene");
		Assert.True(Shown("GamePlay"));
	}

	[Fact]
	public void MusicAndVolume()
	{
		var audio = Obj("MainMenu").GetComponent<AudioSource>();
		Do("click MainMenu UIPanelMethod 4", "click MainMenu MusicOff");
		Assert.Equal(0, Saved("Music"));
		Assert.False(audio.enabled);
		Assert.True(Shown("MusicOnButton") && !Shown("MusicOffButton"));
		Do("click MainMenu MusicOn");
		Assert.True(audio.enabled);

		Obj("VolumeSlider").GetComponent<Slider>().value = 0.25f;
		Do("wait 0.1");
		// The slider value is saved after a frame and carried into the GamePlay scene's audio
		// volume.
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("Volume"));
		Do("click MainMenu GamePlayScene", "wait 0.1");
		Assert.Equal(0.25f, Obj("GamePlay").GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void Leaving()
	{
		Do("key Escape");
		// Before the game has been rated, Escape opens the rate prompt first; RateUsLater then
		// goes on to the exit panel.
		Assert.True(Shown("RateUsPanel"));
		Do("unkey Escape", "click MainMenu RateUsLater");
		Assert.True(Shown("ExitPanel") && !Shown("RateUsPanel"));
		Do("click MainMenu NoExit", "click MainMenu RateUsMethod", "click MainMenu RateUsNow");
		Assert.Equal(1, Saved("RateUs"));
		Assert.Contains(AdsIds.reviewUrl, Application.openedURLs);

		// Once rated, Escape goes straight to the exit panel.
		Do("click MainMenu NoExit", "key Escape");
		Assert.True(Shown("ExitPanel") && !Shown("RateUsPanel"));
		Do("click MainMenu MoreGames", "click MainMenu YesExit");
		Assert.Contains(AdsIds.moreGames, Application.openedURLs);
		Assert.True(Application.quit);
	}

	[Fact]
	public void StoreAds()
	{
		Do("click MainMenu UIPanelMethod 3", "click MainMenu StoreMethod 1", "wait 0.02");
		Assert.Equal(1, Saved("Pack2"));
		// Each watched video adds one to its pack count, shown against the target as "1 /25" for
		// the second pack, and grants no cash until the target is reached.
		Assert.Equal("1 /25", Obj("Videos1").GetComponent<Text>().text);
		Assert.Equal(0, Saved("TotalCash"));

		// A pack is granted only at its target, and its count starts again.
		PlayerPrefs.SetInt("Pack1", 14);
		PlayerPrefs.SetInt("Pack3", 39);
		Do("click MainMenu StoreMethod 0", "click MainMenu StoreMethod 2");
		Assert.Equal(0, Saved("Pack1") + Saved("Pack3"));
		// Pack1 goes from 14 to 15 and Pack3 from 39 to 40; both reset to 0 and together grant
		// 5000.
		Assert.Equal(5000, Saved("TotalCash"));
		// At 69, one more video brings the count to 70, which unlocks every level and soldier.
		PlayerPrefs.SetInt("UnLockGameAll", 69);
		Do("click MainMenu StoreMethod 3");
		Assert.Equal(5, Saved("UnLockLevelNO"));
		Assert.Equal(1, Saved("PurchasedPlayer2"));

		Do("click MainMenu StoreMethod 4");
		Assert.Equal(5000 + Data.FreeCashGift, Saved("TotalCash"));

		PlayerPrefs.SetInt("UnLockLevelNO", 1);
		Do("click MainMenu StoreMethod 5");
		// StoreMethod 5 unlocks one more level, from 1 to 2, which also moves the skip button to
		// level 3.
		Assert.Equal(2, Saved("UnLockLevelNO"));
		Assert.True(!Obj("LevelLock2").activeSelf && Obj("SkipLevel3").activeSelf);
	}

	[Fact]
	public void InAppPurchases()
	{
		// While UnityPurchasing.paid is false, the purchase methods grant nothing; once it is
		// true, method 7 gives 2500 cash and method 10 unlocks everything.
		Do("click MainMenu StoreMethod 6", "click MainMenu StoreMethod 9");
		Assert.Equal(0, Saved("TotalCash") + Saved("UnLockLevelNO") + Saved("PurchasedPlayer1"));

		UnityPurchasing.paid = true;
		Do("click MainMenu StoreMethod 7");
		Assert.Equal(2500, Saved("TotalCash"));
		Do("click MainMenu StoreMethod 10");
		Assert.Equal(5, Saved("UnLockLevelNO"));
		Assert.Equal(1, Saved("PurchasedPlayer2"));
	}

	[Fact]
	public void UnlockAll()
	{
		Do("click MainMenu UnLockAllGame");
		Assert.Equal(5, Saved("UnLockLevelNO"));
		Assert.Equal(3, Saved("PurchasedPlayer0") + Saved("PurchasedPlayer1") + Saved("PurchasedPlayer2"));
	}

	[Fact]
	public void ResetAndFill()
	{
		Do("click MainMenu SetAllPlayerPrefs", "click MainMenu UIPanelMethod 2");
		// SetAllPlayerPrefs sets cash to 100000 and opens every level; DeleteALLPlayerPrefs clears
		// both.
		Assert.Equal(100000, Saved("TotalCash"));
		Assert.False(Shown("LevelLock4"));
		Do("click MainMenu DeleteALLPlayerPrefs", "click MainMenu UIPanelMethod 2");
		Assert.Equal(0, Saved("TotalCash"));
		Assert.True(Shown("LevelLock4"));
	}
}
