/*
 * Builds each scene from code. Build clears the seen set and calls MainMenu or GamePlay, which
 * create objects through small helpers and fill the game scripts' fields, either directly or by
 * field name through Set. Ui and Btn add objects to seen so that Host.Show lists them beside the
 * texts. Objects meant to start hidden are created inactive, and the engine wakes their scripts on
 * the next frame once they and their parents are active. GamePlay's per-level arrays (objectives,
 * times, cash, level objects, bomb logic, bomb points) are all indexed 0 to 4 by level.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's two scenes in code, as the Unity editor would hold them: objects, components and
/// the inspector fields that the scripts read.
/// </summary>
public static class Scenes
{
	// Panels, buttons and puzzle parts that "show" lists beside the texts.
	public static readonly HashSet<GameObject> seen = new HashSet<GameObject>();

	/// <summary>
	/// Engine.Load destroys the old scene before calling this, so seen is cleared first to drop
	/// objects that no longer exist; an unknown name logs an error and leaves the scene empty.
	/// </summary>
	public static void Build(string scene)
	{
		seen.Clear();
		if (scene == "MainMenu") MainMenu();
		else if (scene == "GamePlay") GamePlay();
		else Debug.LogError("No scene named " + scene);
	}

	static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		// The object is deactivated before any script is added to it, so no OnEnable or OnDisable
		// is sent here; its scripts first wake on a frame when it is active in the hierarchy.
		var go = new GameObject(name) { tag = tag };
		// A null parent leaves the object at the root, and Engine.Load destroys the object through
		// that root.
		go.transform.SetParent(parent?.transform);
		go.SetActive(active);
		return go;
	}

	// A panel, button or puzzle part that the player sees.
	static GameObject Ui(string name, GameObject parent = null, bool active = true)
	{
		var go = Obj(name, parent, active);
		seen.Add(go);
		return go;
	}

	static GameObject Btn(string name, GameObject parent = null, bool active = true)
	{
		// Being built on Ui, every button is listed by Show, which adds "(disabled)" when the
		// button is not interactable.
		var go = Ui(name, parent, active);
		go.AddComponent<Button>();
		return go;
	}

	static Text Txt(string name, GameObject parent = null, string text = "")
	{
		// Texts are not added to seen; Show lists them through their Text component instead.
		var t = Obj(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// make is called with 0, 1, 2… in order, so Many(3, …) names objects such as Soldier0 to
	/// Soldier2.
	/// </summary>
	static GameObject[] Many(int count, System.Func<int, GameObject> make) { return Enumerable.Range(0, count).Select(make).ToArray(); }

	static GameObject At(string name, float x, bool active = true)
	{
		var go = Obj(name, null, active);
		// Only x is set: At("LevelStart2", 200) stands at (200, 0, 0).
		go.transform.position = new Vector3(x, 0, 0);
		return go;
	}

	static GameObject Body(string name, string tag, bool active = true)
	{
		// Characters get a collider, an Animator and a Rigidbody, so the host's enter, touch and
		// leave commands can reach them.
		var go = Obj(name, null, active, tag);
		go.AddComponent<CapsuleCollider>();
		go.AddComponent<Animator>();
		go.AddComponent<Rigidbody>();
		return go;
	}

	static void AdListeners()
	{
		// Both scenes create these listeners under fixed names; AppController registers its own
		// object name as the ad listener.
		Obj("AppController").AddComponent<AppController>();
		Obj("VungleScript").AddComponent<VungleScript>();
	}

	static void MainMenu()
	{
		var menu = Obj("MainMenu");
		var h = menu.AddComponent<MainMenuHandler>();
		h.GameAudio = menu.AddComponent<AudioSource>();
		h.buttonClik = new AudioClip();
		string[] panels = { "MenuPanel", "SoldierPanel", "LevelPanel", "StorePanel", "SettingsPanel" };
		// Only index 0 (MenuPanel) starts active; the order is relied on below: [1] soldiers, [2]
		// levels, [3] store, [4] settings.
		h.uIPanel = Many(panels.Length, i => Ui(panels[i], null, i == 0));
		h.rateusPanel = Ui("RateUsPanel", null, false);
		h.exitPanel = Ui("ExitPanel", null, false);
		h.loading = Ui("Loading", null, false);
		h.cash = Txt("Cash");

		var soldiers = h.uIPanel[1];
		// Only the first soldier and its detail text start visible.
		h.player = Many(3, i => Ui("Soldier" + i, soldiers, i == 0));
		h.PlayerDetail = Many(3, i => Txt("SoldierDetail" + i, soldiers, "Soldier " + i).gameObject);
		h.PlayerDetail[1].SetActive(false);
		h.PlayerDetail[2].SetActive(false);
		// Prices follow the soldier index: soldier 0 costs 0, soldier 2 costs 2500.
		h.playersPrice = new[] { 0, 1000, 2500 };
		h.playerPriceTxt = Txt("Price", soldiers);
		h.rightButton = Btn("RightArrow", soldiers);
		h.leftButton = Btn("LeftArrow", soldiers);
		h.nextButton = Btn("NextButton", soldiers);
		h.buyButton = Btn("BuyButton", soldiers);
		h.vehiclelock = Ui("Lock", soldiers);
		h.lesscoinError = Ui("LessCashError", null, false);

		var levels = h.uIPanel[2];
		h.levelPlayButton = Btn("PlayButton", levels, false);
		h.levelLock = Many(5, i => Ui("LevelLock" + i, levels));
		h.selectedLevel = Many(5, i => Btn("Level" + i, levels));
		h.SkipLevel = Many(5, i => Btn("SkipLevel" + i, levels));

		h.cashPack = Many(2, i => Ui("StoreTab" + i, h.uIPanel[3], i == 0));
		// Eight texts split over the two store tabs by i / 4: Videos0 to Videos3 go under
		// StoreTab0, Videos4 to Videos7 under StoreTab1.
		h.watchVideoTxt = Enumerable.Range(0, 8).Select(i => Txt("Videos" + i, h.cashPack[i / 4])).ToArray();

		var settings = h.uIPanel[4];
		// The music On button starts hidden and the Off button visible.
		h.OnButton = Btn("MusicOnButton", settings, false);
		h.OffButton = Btn("MusicOffButton", settings);
		h.gameVolume = Ui("VolumeSlider", settings).AddComponent<Slider>();
		h.gameVolume.value = 1;

		// The purchase manager exists only in the menu scene.
		Obj("MyIAPManager").AddComponent<MyIAPManager>();
		AdListeners();
	}

	static void GamePlay()
	{
		var root = Obj("GamePlay");
		var h = root.AddComponent<GamePlayHandler>();
		h.GameAudio = root.AddComponent<AudioSource>();
		h.buttonClick = new AudioClip();
		// Three inactive bodies tagged Player; this one array is shared by the bombs, the bomb
		// points and both vehicles.
		var players = h.playerSelected = Many(3, i => Body("Player" + i, "Player", false));

		h.uiGame = Ui("GameUI", null, false);
		h.playerUi = Ui("PlayerUI", null, false);
		h.playerCam = Obj("PlayerCam", null, false, "MainCamera");
		h.playerCam.AddComponent<RCC_Camera>();
		h.cash = Txt("Cash", h.uiGame);
		h.fade = Ui("Fade", null, false);
		h.fade.AddComponent<ObjectDestroy>().destroyTime = 3;
		h.ObjectivePanel = Ui("ObjectivePanel", null, false);
		h.objectiveTxt = Txt("ObjectiveText", h.ObjectivePanel);
		h.RateUsPanel = Ui("RateUsPanel", null, false);
		h.GamePausePanel = Ui("PausePanel", null, false);
		h.GameCompletePanel = Ui("CompletePanel", null, false);
		h.GameOverPanel = Ui("GameOverPanel", null, false);
		h.loading = Ui("Loading", null, false);
		h.levelObjective = new[] { "Cut the three wires in pairs.", "Stop the four sliders in their marks.",
			"Type the code shown on the bomb.", "Press the colours in order.", "Cut the four wires in pairs." };
		// Parallel to levelObjective: level 0 has the first objective, 60 and cash 200; level 4
		// has the last, 120 and 600.
		h.levelTime = new[] { 60, 90, 90, 120, 120 };
		h.EarnCash = new[] { 200, 300, 400, 500, 600 };
		h.Level = Many(5, i => Obj("Level" + i));
		h.LevelCheck = Many(5, i => Obj("LevelCheck" + i, null, false));
		// Level starts are 100 apart: x = 0, 100, 200, 300, 400.
		h.levelPostion = Many(5, i => At("LevelStart" + i, i * 100));

		var timer = Obj("Timer", h.uiGame).AddComponent<TimerScript>();
		// The timer's text sits on the Timer object itself, under the game UI.
		timer.timerTxt = timer.gameObject.AddComponent<Text>();

		var car = Vehicle("Car", h, players);
		var heli = Vehicle("Heli", h, players);
		h.car = car.gameObject;
		h.heli = heli.gameObject;
		var dummyCar = Obj("DummyCar", null, false);

		h.bombPoint = new GameObject[5];
		timer.bombLogic = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			var canvas = Obj("BombCanvas" + i);
			canvas.AddComponent<Image>().enabled = false;
			// Each level's bomb logic starts inactive under its own canvas; TimerScript activates
			// the current level's one when time runs out.
			var logic = timer.bombLogic[i] = Obj("BombLogic" + i, canvas, false);
			logic.AddComponent<Image>().enabled = false;
			var panel = Ui("DefusePanel" + i, logic);
			var bomb = Bomb(i, logic, panel);
			// Set resolves these names as public fields of the bomb script, so each name must
			// match a field exactly; a missing field makes GetField return null and the call
			// fails.
			Set(bomb, ("Player", players), ("AllUiCam", new[] { h.uiGame, h.playerUi, h.playerCam }), ("BlastCam", Obj("BlastCam" + i, null, false)),
				("blastFire", Many(2, k => Obj("Fire" + i + "_" + k, null, false))), ("difuePanel", panel), ("gameplayhandler", h),
				("Bang", logic.AddComponent<AudioSource>()), ("bombTimer", logic.AddComponent<AudioSource>()), ("bombDifuseSound", logic.AddComponent<AudioSource>()));

			// Standing at the bomb on even levels, sitting on odd ones.
			var point = h.bombPoint[i] = At("BombPoint" + i, i * 100 + 50, false);
			point.AddComponent<CapsuleCollider>();
			point.AddComponent<MeshRenderer>();
			// The point lies 50 past the level start: level 3 gives x = 350 and, being odd, a
			// BombPositionSit.
			MonoBehaviour position = i % 2 == 0 ? point.AddComponent<BombPosition>() : point.AddComponent<BombPositionSit>();
			// The player's stand spot is 10 short of the bomb point (level 3: 340) and is active
			// from the start.
			Set(position, ("BombLogic", logic), ("playerPos", At("BombStand" + i, i * 100 + 40)), ("player", players), ("dummyCar", dummyCar), ("playerCar", h.car));
		}

		// The briefing: the soldier walks to Paul, who gives the objective and walks off.
		Obj("LevelCam", null, true, "LevelCam");
		Body("Soldier", "soldier");
		var paul = Body("Paul", "Paul");
		// The path mover starts disabled on Paul.
		paul.AddComponent<SWS.splineMove>().enabled = false;
		var briefing = Obj("BriefingPoint").AddComponent<FirstAnimTriggerEnter>();
		briefing.LevelObjective = h.levelObjectivePanel = Ui("LevelObjective", null, false);
		var typed = Txt("Briefing", h.levelObjectivePanel, "Soldier, a bomb is set in this city. Find it and defuse it before the timer runs out.");
		briefing.typeWriter = typed.gameObject.AddComponent<TypeWriterEffect>();
		// Disabled before any frame, the typewriter's OnEnable does not run at wake; it runs when
		// the effect is enabled later, then captures the briefing text and types it from empty.
		briefing.typeWriter.enabled = false;
		Obj("PaulExit").AddComponent<OnTriggerEnterObjectDestroy>();
		Obj("Runners").AddComponent<Level1>().runPlayer = Many(3, i => Obj("Runner" + i));

		// The arrow is an active Ui, so it shows from the start.
		Obj("ArrowTrigger").AddComponent<ParkArrow>().Arrow = Ui("Arrow");
		Obj("CamStop").AddComponent<StopCamPos>().particle = Obj("CamStopParticle", null, false);
		AdListeners();
	}

	/// <summary>
	/// Assigns each named public field by reflection and returns the target so calls can be
	/// chained; SetValue throws if a value's type does not fit the field.
	/// </summary>
	static T Set<T>(T target, params (string field, object value)[] fields)
	{
		foreach (var (field, value) in fields) target.GetType().GetField(field).SetValue(target, value);
		return target;
	}

	// The level's puzzle: wires, sliders, keypad, colours, wires again.
	static MonoBehaviour Bomb(int level, GameObject logic, GameObject panel)
	{
		// Levels 0 to 3 each get their own puzzle; level 4, or any higher number, takes the
		// default branch.
		switch (level)
		{
		case 0:
			var wires = logic.AddComponent<DifuseBombLevel1>();
			// activeWire is assigned directly, the other wire fields through Set.
			wires.activeWire = Many(3, k => Ui("Wire" + k, panel));
			return Set(wires, ("noWires", 3), ("deActiveWire", Many(3, k => Ui("CutWire" + k, panel, false))),
				("aBtn", Many(3, k => Btn("A" + k, panel))), ("bBtn", Many(3, k => Btn("B" + k, panel))));
		case 1:
			MonoBehaviour[] bars = { Ui("Slider1", panel).AddComponent<DifuseBombLevelSlid1>(), Ui("Slider2", panel).AddComponent<DifuseBombLevelSlid2>(),
				Ui("Slider3", panel).AddComponent<DifuseBombLevelSlid3>(), Ui("Slider4", panel).AddComponent<DifuseBombLevelSlid4>() };
			// Each of the four sliders gets its own Slider and the same settings: factor 0.5,
			// range 0.4 to 0.6.
			foreach (var bar in bars) Set(bar, ("slider1", bar.gameObject.AddComponent<Slider>()), ("MultiplyFactor", 0.5f), ("min", 0.4f), ("max", 0.6f));
			var level2 = logic.AddComponent<DifuseBombLevel2>();
			level2.noSlider = 4;
			return level2;
		case 2:
			var keypad = Ui("Keypad", panel).AddComponent<DifuseBombCode>();
			keypad.codetxt = Txt("TypedCode", panel);
			keypad.readOnlyTxt = Txt("BombCode", panel);
			keypad.readOnlyCode = "4071";
			keypad.writeCode = "";
			// Ten key buttons, Key0 to Key9.
			keypad.countingBtn = Many(10, k => Btn("Key" + k, panel));
			return logic.AddComponent<DifuseBombLevel3>();
		case 3:
			var colors = Ui("ColorPad", panel).AddComponent<DifuseBombColorCode>();
			// The sequence holds indices into the four colour objects made below.
			colors.colorNoSquence = new[] { 2, 0, 3, 1 };
			colors.activeColor = Many(4, k => Ui("Color" + k, panel));
			colors.diActiveColor = Many(4, k => Ui("ColorDone" + k, panel, false));
			return logic.AddComponent<DifuseBombLevel4>();
		default:
			// Like level 0's wires, but with four wires and four pairs of buttons.
			return Set(logic.AddComponent<DifuseBombLevel5>(), ("noWires", 4), ("deActiveWire", Many(4, k => Ui("CutWire" + k, panel, false))),
				("aBtn", Many(4, k => Btn("A" + k, panel))), ("bBtn", Many(4, k => Btn("B" + k, panel))));
		}
	}

	// A car or heli with its camera, UI, in and out buttons, and the spot where the soldier gets out.
	static PlayerToCarSwitch Vehicle(string name, GamePlayHandler h, GameObject[] players)
	{
		var go = Obj(name);
		go.AddComponent<CapsuleCollider>();
		go.AddComponent<Rigidbody>();
		var marker = go.AddComponent<MapMarker>();
		(marker.enabled, marker.isActive) = (false, true);
		var cam = Obj(name + "Cam", null, false);
		var ui = Ui(name + "UI", null, false);
		// One out button is shared by the exit script and the vehicle switch.
		var outButton = Btn(name + "OutButton", null, false);
		var exit = Obj(name == "Car" ? "CarPark" : "HeliPad");
		// The car exits at a CarPark with ParkCarPlayerActive; the heli at a HeliPad with
		// LandHeliPlayerActive.
		MonoBehaviour leave = name == "Car" ? exit.AddComponent<ParkCarPlayerActive>() : exit.AddComponent<LandHeliPlayerActive>();
		// Both vehicles drop the soldier at x = 30; the last tuple picks the field name carMap or
		// heliMap by vehicle.
		Set(leave, ("fade", h.fade), ("playerPos", At(name + "ExitPos", 30)), ("player", players), ("playerUi", h.playerUi), ("playerCam", h.playerCam),
			("carUi", ui), ("carCam", cam), ("carOutbtn", outButton), (name == "Car" ? "carMap" : "heliMap", go));
		// The in button is created here, inactive, and known only to the switch.
		return Set(go.AddComponent<PlayerToCarSwitch>(), ("_playerCam", h.playerCam), ("_playerUI", h.playerUi), ("_Player", players), ("_carCam", cam),
			("_carUI", ui), ("fade", h.fade), ("carInBtn", Btn(name + "InButton", null, false)), ("carOutBtn", outButton), ("car", go));
	}
}
