using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests : GameTest
{
	[Fact]
	public void LevelStart()
	{
		// Both prefs are set before the level starts so the scene reads them on entry: Music 0 is
		// expected to leave the GamePlay audio source disabled, and PlayerNo 1 to show Runner1
		// alone.
		PlayerPrefs.SetInt("PlayerNo", 1);
		PlayerPrefs.SetInt("Music", 0);
		PlayLevel(2);
		// Of the five level roots, only the one matching the index passed to PlayLevel is active.
		Assert.Equal(new[] { false, false, true, false, false }, Enumerable.Range(0, 5).Select(i => Shown("Level" + i)));
		Assert.True(Shown("LevelCheck2"));
		Assert.Equal(200f, Obj("Player1").transform.position.x);
		// The timer length depends on the level: 90 s here for level 2, while level 0 starts at
		// 01:00 in LevelTimer.
		Assert.Equal(90f, TimerScript.totalTime);
		Assert.False(Obj("GamePlay").GetComponent<AudioSource>().enabled);
		Assert.True(Shown("Runner1") && !Shown("Runner0") && !Shown("Runner2"));
	}

	[Fact]
	public void Briefing()
	{
		PlayLevel(0);
		Do("enter BriefingPoint Soldier", "wait 0.5");
		Assert.True(Shown("LevelObjective"));
		var text = Obj("Briefing").GetComponent<Text>().text;
		// Half a second after the soldier reaches the briefing point, the briefing text is only
		// bounded: it must be non-empty yet under 20 characters.
		Assert.True(text.Length > 0 && text.Length < 20);
		Assert.True(Obj("Paul").GetComponent<Animator>().GetBool("IsTalking"));
		Do("wait 15");
		// Paul starts moving along his spline only after the 15 s wait.
		Assert.True(Obj("Paul").GetComponent<SWS.splineMove>().enabled);

		Do("click GamePlay LevelTaskObjectiveMethod", "enter PaulExit Paul");
		Assert.False(Shown("Paul"));
		Assert.True(Shown("Fade") && !Shown("LevelObjective"));
		// The fade needs these 2 s before the briefing view is swapped for the player's camera, UI
		// and Player0.
		Do("wait 2");
		Assert.True(Shown("GameUI") && Shown("PlayerUI") && Shown("PlayerCam") && Shown("Player0") && Shown("BombPoint0"));
		Assert.False(Shown("LevelCam") || Shown("Soldier") || Shown("Player1"));
		Assert.True(Obj("Car").GetComponent<MapMarker>().enabled && Obj("Heli").GetComponent<MapMarker>().enabled);
		Assert.True(TimerScript.isRunning);
	}

	[Fact]
	public void LevelTimer()
	{
		PastBriefing();
		Do("wait 1");
		// Level 0 runs 60 s, shown as mm:ss. One second gives "00:59", the next 59 reach zero and
		// set off the blast, and 5 s after that the fire and the game-over panel appear.
		Assert.Equal("00:59", Obj("Timer").GetComponent<Text>().text);
		Do("wait 59");
		Assert.True(Shown("BlastCam0") && !Shown("GameUI"));
		Do("wait 5");
		Assert.True(Shown("Fire0_0") && Shown("GameOverPanel"));
		Assert.Contains("PlayerDie", Obj("Player0").GetComponent<Animator>().triggers);
	}

	[Fact]
	public void Pause()
	{
		PastBriefing();
		Do("click GamePlay GamePauseMethod", "wait 2");
		Assert.True(Shown("PausePanel"));
		// After 2 paused seconds the timer still reads 01:00, so time does not run while paused;
		// after Resume, one second takes it to 00:59.
		Assert.Equal("01:00", Obj("Timer").GetComponent<Text>().text);
		Assert.True(Obj("Player0").GetComponent<Rigidbody>().isKinematic);
		Do("click GamePlay Resume", "wait 1");
		Assert.False(Shown("PausePanel") || Obj("Player0").GetComponent<Rigidbody>().isKinematic);
		Assert.Equal("00:59", Obj("Timer").GetComponent<Text>().text);
	}

	[Fact]
	public void ObjectiveAndRespawn()
	{
		PastBriefing(1);
		Do("click GamePlay GamePauseMethod", "click GamePlay LevelObjectiveMethod");
		Assert.Equal("Stop the four sliders in their marks.", Obj("ObjectiveText").GetComponent<Text>().text);
		Do("click GamePlay ObjectivePanelClose");
		Assert.False(Shown("ObjectivePanel"));
		// Closing the objective panel alone sets the timer running again, even though the pause
		// that opened it was never resumed.
		Assert.True(TimerScript.isRunning);

		// Moving the player away checks that ReSpawn puts it back at its start, which is x 100 on
		// level 1.
		Obj("Player0").transform.position = new Vector3(5, 5, 5);
		Do("click GamePlay ReSpawn");
		Assert.Equal(100f, Obj("Player0").transform.position.x);
	}

	[Fact]
	public void AtTheBomb()
	{
		PastBriefing();
		Do("enter BombPoint0 Player0");
		// Reaching the bomb snaps the player to x 40 and switches off the bomb point's collider
		// and renderer.
		Assert.Equal(40f, Obj("Player0").transform.position.x);
		Assert.Contains("StandDifuse", Obj("Player0").GetComponent<Animator>().triggers);
		Assert.True(Shown("DefusePanel0") && Obj("BombCanvas0").GetComponent<Image>().enabled);
		Assert.False(Obj("BombPoint0").GetComponent<CapsuleCollider>().enabled || Obj("BombPoint0").GetComponent<MeshRenderer>().enabled);
		Assert.True(Shown("DummyCar") && !Shown("Car"));
	}

	[Fact]
	public void WirePuzzle()
	{
		PlayToBomb(0);
		// Pressing A then B with the same index cuts that wire. The order within a pair does not
		// matter, as the B-first press for wire 0 shows, while a mismatched pair sets off the bomb
		// in WrongMovesBlast.
		Do("click BombLogic0 A_ButtonMethod 1", "click BombLogic0 B_ButtonMethod 1");
		Assert.True(Shown("CutWire1") && !Shown("Wire1"));
		Do("click BombLogic0 B_ButtonMethod 0", "click BombLogic0 A_ButtonMethod 0", "click BombLogic0 A_ButtonMethod 2", "click BombLogic0 B_ButtonMethod 2");
		Assert.False(Shown("DefusePanel0"));
		// Cutting the third wire hides the panel at once, but the complete panel and the saved
		// unlock value come only after 3 s.
		Do("wait 3");
		Assert.True(Shown("CompletePanel"));
		Assert.Equal(1, Saved("UnLockLevelNO"));
	}

	[Fact]
	public void SliderPuzzle()
	{
		// Level 1 uses the sitting pose, unlike the standing one on level 0. The first press on
		// each bar comes after a 1 s wait; pressing Slider1 straight away, as WrongMovesBlast
		// does, sets off the bomb.
		PlayToBomb(1);
		Assert.Contains("SitDifuse", Obj("Player0").GetComponent<Animator>().triggers);
		// A second press on a stopped bar counts nothing.
		Do("wait 1", "click Slider1 SliderBarMethod", "click Slider1 SliderBarMethod", "click Slider2 SliderBarMethod", "click Slider2 SliderBarMethod",
			"click Slider3 SliderBarMethod", "click Slider3 SliderBarMethod", "wait 3");
		Assert.False(Shown("CompletePanel"));
		Do("wait 1", "click Slider4 SliderBarMethod", "wait 3");
		Assert.True(Shown("CompletePanel"));
		Assert.Equal(2, Saved("UnLockLevelNO"));
	}

	[Fact]
	public void KeypadPuzzle()
	{
		PlayToBomb(2);
		// Typing 4, 0, 7, 1 fills the code shown as "4071" and leaves a pressed key disabled; a
		// wrong first digit, 5, sets off the bomb instead.
		Do("click Keypad CountingMethod 4", "click Keypad CountingMethod 0", "click Keypad CountingMethod 7", "click Keypad CountingMethod 1");
		Assert.Equal("4071", Obj("TypedCode").GetComponent<Text>().text);
		Assert.False(Obj("Key4").GetComponent<Button>().interactable);
		Do("wait 3");
		// Across the puzzles, the saved unlock value is the level just finished plus one: 1, 2, 3
		// and 4 for levels 0 to 3.
		Assert.Equal(3, Saved("UnLockLevelNO"));
	}

	[Fact]
	public void ColourPuzzle()
	{
		PlayToBomb(3);
		// The colours must be pressed in the order 2, 0, 3, 1; starting with 0 sets off the bomb.
		Do("click ColorPad ColorCodeMethod 2", "click ColorPad ColorCodeMethod 0", "click ColorPad ColorCodeMethod 3", "click ColorPad ColorCodeMethod 1", "wait 3");
		Assert.True(Shown("ColorDone3") && !Shown("Color3"));
		Assert.Equal(4, Saved("UnLockLevelNO"));
	}

	[Fact]
	public void Complete()
	{
		PlayLevel(0);
		// Completing level 0 saves unlock value 1 and 200 cash.
		Do("click GamePlay GameCompleteMethod");
		Assert.True(Shown("CompletePanel"));
		Assert.Equal(1, Saved("UnLockLevelNO"));
		Assert.Equal(200, Saved("TotalCash"));

		// From the third level the rate prompt comes first, until rated.
		Do("click GamePlay NextLevel", "click GamePlay NextLevel", "click GamePlay GameCompleteMethod");
		Assert.True(Shown("RateUsPanel") && !Shown("CompletePanel"));
		Do("click GamePlay RateUsLater");
		Assert.True(Shown("CompletePanel") && !Shown("RateUsPanel"));
		Do("click GamePlay Restart", "click GamePlay GameCompleteMethod", "click GamePlay RateUsNow");
		Assert.Equal(1, Saved("RateUs"));
		// Cash rises from 200 to 1000 across the two level-2 completions and the rating. Once
		// RateUs is 1, completing level 3 shows no prompt and saves unlock value 4.
		Assert.Equal(1000, Saved("TotalCash"));
		Assert.Contains(AdsIds.reviewUrl, Application.openedURLs);
		Assert.True(Shown("CompletePanel") && !Shown("RateUsPanel"));
		Do("click GamePlay NextLevel", "click GamePlay GameCompleteMethod");
		Assert.True(Shown("CompletePanel") && !Shown("RateUsPanel"));
		Assert.Equal(4, Saved("UnLockLevelNO"));
	}

	[Fact]
	public void FailureAndNavigation()
	{
		PlayLevel(3);
		Do("click GamePlay GameOverMethod");
		Assert.True(Shown("GameOverPanel"));
		Do("click GamePlay Restart");
		Assert.False(Shown("GameOverPanel"));
		// Restart replays the same level, so LevelNO stays 3.
		Assert.Equal(3, Saved("LevelNO"));
		Do("click GamePlay NextLevel");
		Assert.Equal(4, Saved("LevelNO"));
		Assert.True(Shown("Level4"));
		// The last level stays the last.
		Do("click GamePlay NextLevel");
		Assert.Equal(4, Saved("LevelNO"));
		Do("click GamePlay Home");
		Assert.True(Shown("MainMenu"));
	}

	[Fact]
	public void SkipLevel()
	{
		PlayLevel(1);
		Do("click GamePlay SkipLevel", "wait 0.1");
		// With the GameTest defaults, a ready Unity ad with a finished result, skipping advances
		// LevelNO by one after 0.1 s.
		Assert.Equal(2, Saved("LevelNO"));
		Assert.True(Shown("Level2"));
	}

	[Fact]
	public void AdFallback()
	{
		PlayLevel(0);
		// A skipped ad, or none ready, grants nothing.
		Advertisement.result = ShowResult.Skipped;
		Do("click GamePlay SkipLevel", "wait 0.1");
		Advertisement.ready = false;
		Do("click GamePlay SkipLevel", "wait 0.1");
		Assert.Equal(0, Saved("LevelNO"));

		// With Unity Ads not ready, a ready AppLovin ad is used next and grants the skip.
		AppLovin.ready = true;
		Do("click GamePlay SkipLevel", "wait 0.1");
		Assert.Equal(1, Saved("LevelNO"));

		AppLovin.ready = false;
		Vungle.available = true;
		Do("click GamePlay SkipLevel");
		Assert.Equal(2, Saved("LevelNO"));
		// After the Vungle reward, the volume is back at 1 and both ad flags are cleared.
		Assert.Equal(1f, AudioListener.volume);
		Assert.False(VungleScript.rewardedAd || AppController.adShowing);
	}

	[Fact]
	public void IntoAVehicle()
	{
		PastBriefing();
		// Touching the car shows the enter button, and leaving it hides the button.
		Do("touch Car Player0");
		Assert.True(Shown("CarInButton"));
		Do("leave Car Player0");
		Assert.False(Shown("CarInButton"));
		Do("touch Car Player0", "click Car CarInButtonClick", "click Car CarInMethod");
		Assert.True(Shown("Fade") && !Shown("CarInButton"));
		// Entering starts a fade and turns off the car's map marker; after 2 s the car camera and
		// UI replace the player's.
		Assert.False(Obj("Car").GetComponent<MapMarker>().isActive);
		Do("wait 2");
		Assert.True(Shown("CarCam") && Shown("CarUI") && Shown("CarOutButton"));
		Assert.False(Shown("Player0") || Shown("PlayerCam") || Shown("PlayerUI"));
		Assert.Equal("Car", Obj("Car").tag);
		Assert.True(PlayerToCarSwitch.CarIsOn);
		// HeliInMethod turns off the helicopter's marker in the same way.
		Do("click Heli HeliInMethod");
		Assert.False(Obj("Heli").GetComponent<MapMarker>().isActive);
	}

	[Fact]
	public void OutOfAVehicle()
	{
		PastBriefing();
		Do("click Car CarInButtonClick", "wait 2", "click CarPark CarOutButtonClick");
		Assert.True(Shown("Fade") && !Shown("CarOutButton"));
		// Leaving makes the car's rigidbody kinematic; after the 2 s fade the player stands at x
		// 30 and the car's marker is on again.
		Assert.True(Obj("Car").GetComponent<Rigidbody>().isKinematic);
		Do("wait 2");
		Assert.True(Shown("Player0") && Shown("PlayerCam") && !Shown("CarCam"));
		Assert.Equal(30f, Obj("Player0").transform.position.x);
		Assert.True(Obj("Car").GetComponent<MapMarker>().isActive);

		// Lifting off hides the out button and landing brings it back, but not once the soldier is out.
		Do("click Heli CarInButtonClick", "click Heli HeliInMethod", "wait 2", "leave Heli HeliPad");
		Assert.False(Shown("HeliOutButton"));
		Do("touch Heli HeliPad");
		Assert.True(Shown("HeliOutButton"));
		Do("click HeliPad CarOutButtonClick", "wait 2");
		Assert.True(Shown("Player0") && !Shown("HeliCam") && !Shown("HeliUI"));
		Assert.False(PlayerToCarSwitch.HeliIsOn);
		Do("touch Heli HeliPad");
		Assert.False(Shown("HeliOutButton"));
	}

	[Fact]
	public void WayMarks()
	{
		PastBriefing();
		Do("enter ArrowTrigger Player0", "enter CamStop Player0");
		// Entering the arrow trigger hides the arrow at once, but the camera stop shows its
		// particle and disables the RCC camera only after 2 s.
		Assert.False(Shown("Arrow"));
		Do("wait 2");
		Assert.True(Shown("CamStopParticle"));
		Assert.False(Obj("PlayerCam").GetComponent<RCC_Camera>().enabled);
		// The fade shown by the briefing hides itself 3 s after it was shown.
		Assert.False(Shown("Fade"));
	}

	[Fact]
	public void WrongMovesBlast()
	{
		// Each case restarts the host without rerunning the constructor, so PlayerPrefs are not
		// cleared between cases; the unlock check still expects 0 because no case completes a
		// level.
		foreach (var (level, moves) in new[] {
			(4, new[] { "click BombLogic4 A_ButtonMethod 0", "click BombLogic4 B_ButtonMethod 1" }),
			(1, new[] { "click Slider1 SliderBarMethod" }),
			(2, new[] { "click Keypad CountingMethod 5" }),
			(3, new[] { "click ColorPad ColorCodeMethod 0" }) })
		{
			Host.Start();
			PlayToBomb(level);
			Do(moves);
			Do("wait 0.1");
			// Within 0.1 s of a wrong move, the blast camera replaces the puzzle panel; the
			// game-over panel follows 5 s later.
			Assert.True(Shown("BlastCam" + level) && !Shown("DefusePanel" + level));
			Do("wait 5");
			Assert.True(Shown("GameOverPanel"));
			Assert.Equal(0, Saved("UnLockLevelNO"));
		}
	}
}
