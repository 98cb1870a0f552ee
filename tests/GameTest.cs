using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

// The engine stand-in is static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game fresh in the MainMenu scene, as the example does, and drives it with the example's commands.
/// </summary>
public abstract class GameTest
{
	protected GameTest()
	{
		PlayerPrefs.DeleteAll();
		Input.held.Clear();
		Application.quit = false;
		Application.openedURLs.Clear();
		(Advertisement.ready, Advertisement.result, AppLovin.ready, Vungle.available, UnityPurchasing.paid) = (true, ShowResult.Finished, false, false, false);
		AudioListener.volume = 1;
		TimerScript.isRunning = false;
		Host.Start();
	}

	protected static void Do(params string[] commands)
	{
		foreach (var command in commands) Host.Run(command);
	}

	// The object of that name, the active one first.
	protected static GameObject Obj(string name)
	{
		return Engine.Objects.Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).First();
	}

	protected static bool Shown(string name) { return GameObject.Find(name) != null; }

	protected static int Saved(string key) { return PlayerPrefs.GetInt(key); }

	protected static void PlayLevel(int level)
	{
		Do("click MainMenu GameLevelSelection " + level, "click MainMenu GamePlayScene");
	}

	// Past the briefing, with the timer running.
	protected static void PastBriefing(int level = 0)
	{
		PlayLevel(level);
		Do("enter BriefingPoint Soldier", "click GamePlay LevelTaskObjectiveMethod", "wait 2");
	}

	// On to the bomb, with its puzzle shown.
	protected static void PlayToBomb(int level)
	{
		PastBriefing(level);
		Do("enter BombPoint" + level + " Player0");
	}
}
