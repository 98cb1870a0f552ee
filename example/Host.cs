/*
 * Drives the game from typed commands. Start gives the engine Scenes.Build as its scene builder,
 * loads MainMenu and steps one frame. Run splits each line into words, acts on the first word and
 * then steps one 1/60 s frame, except after wait, show and unknown commands. Objects are looked up
 * by name among active objects through Found. Click reaches a button's handler by reflection on
 * the object's scripts.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: loads the scenes, runs frames of 1/60 s and turns typed commands into clicks,
/// triggers, collisions and keys.
/// </summary>
public static class Host
{
	public const float Frame = 1f / 60;

	public static void Start()
	{
		Engine.sceneBuilder = Scenes.Build;
		Engine.Load("MainMenu");
		// Stepping once at the start wakes the menu's scripts (Awake, OnEnable, Start) before the
		// first command is read.
		Engine.Step(Frame);
	}

	// Runs one command, then a frame; "wait" runs its frames instead.
	public static void Run(string line)
	{
		// Removing empty entries lets extra spaces pass; a blank line gives no words and returns
		// without stepping a frame.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		switch (words[0])
		{
		// The invariant culture makes "0.5" mean half a second on any locale; a wait with a
		// missing or unparsable number falls through to the default case.
		case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
			// Frames are counted by rounding: "wait 1" runs 60 frames, "wait 0.01" gives 0.6 and
			// runs 1, and zero or a negative time runs none.
			for (int i = 0; i < Math.Round(seconds / Frame); i++) Engine.Step(Frame);
			return;
		case "show":
			Show();
			return;
		case "click" when words.Length is 3 or 4:
			Click(words);
			break;
		case "enter" when words.Length == 3:
			if (Found(words[1], out var trigger) && Found(words[2], out var other))
			{
				// The message is skipped when the entering object has no collider or the trigger's
				// collider is disabled; a trigger object with no collider at all still gets it,
				// because null compared with false is false.
				if (other.GetComponent<Collider>() == null || trigger.GetComponent<Collider>()?.enabled == false) Console.WriteLine("No trigger between " + words[1] + " and " + words[2]);
				else trigger.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
			}
			break;
		case "touch" when words.Length == 3:
		case "leave" when words.Length == 3:
			if (Found(words[1], out var body) && Found(words[2], out var with))
				body.SendMessage(words[0] == "touch" ? "OnCollisionEnter" : "OnCollisionExit", new Collision(with));
			break;
		case "key" when words.Length == 2:
		case "unkey" when words.Length == 2:
			if (!Enum.TryParse<KeyCode>(words[1], out var key)) Console.WriteLine("Unknown key " + words[1]);
			else if (words[0] == "key") Input.held.Add(key);
			else Input.held.Remove(key);
			break;
		default:
			Console.WriteLine("Unknown command: " + line);
			// Unknown commands return before the frame step, so they cost no game time.
			return;
		}
		// Each handled command steps one frame, even when it only printed that an object or method
		// was not found.
		Engine.Step(Frame);
	}

	static bool Found(string name, out GameObject go)
	{
		go = GameObject.Find(name);
		if (go == null) Console.WriteLine("No active object named " + name);
		return go != null;
	}

	// A button press: the public method of the object's component that has it.
	static void Click(string[] words)
	{
		if (!Found(words[1], out var go)) return;
		// A fourth word that parses as an int becomes the single argument, as in "click X M 2";
		// otherwise the method is looked up with no parameters.
		object[] args = words.Length == 4 && int.TryParse(words[3], out var n) ? new object[] { n } : new object[0];
		// GetMethod matches a public method by name and exact parameter types; the first component
		// that has one wins, in the order the components were added.
		var target = go.GetComponents<MonoBehaviour>().Select(c => (c, m: c.GetType().GetMethod(words[2], args.Select(a => a.GetType()).ToArray()))).FirstOrDefault(t => t.m != null);
		if (target.m == null) Console.WriteLine(words[1] + " has no method " + words[2] + (args.Length == 1 ? "(int)" : "()"));
		else
		{
			// An exception inside the handler is unwrapped and logged, so the session goes on and
			// the frame is still stepped.
			try { target.m.Invoke(target.c, args); }
			catch (System.Reflection.TargetInvocationException e) { Debug.LogError(e.InnerException); }
		}
	}

	// What the player sees: texts, panels, buttons, puzzle parts, and the saved values.
	public static void Show()
	{
		foreach (var go in Engine.Objects.Where(g => g.activeInHierarchy))
		{
			var text = go.GetComponent<Text>();
			// Objects with a Text are always listed; any other object is listed only when Scenes
			// marked it as seen.
			if (text == null && !Scenes.seen.Contains(go)) continue;
			var button = go.GetComponent<Button>();
			var slider = go.GetComponent<Slider>();
			Console.WriteLine(go.name + (text != null ? ": " + text.text : "") + (button != null && !button.interactable ? " (disabled)" : "")
				+ (slider != null ? " at " + slider.value.ToString("0.00", CultureInfo.InvariantCulture) : ""));
		}
		// Saved values come out in key order, since PlayerPrefs keeps them in a sorted dictionary.
		Console.WriteLine("Saved: " + string.Join(", ", PlayerPrefs.All.Select(p => p.Key + "=" + p.Value)));
	}
}
