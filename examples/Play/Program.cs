// Plays the engine's part for the scripts in src/, and no more: it builds each scene's objects in code and
// wires their public fields as the scene would, runs frames, and hands each typed line to the scripts as a
// click, a shot or a contact ("wait SECONDS" or "OBJECT METHOD [VALUE]"). After each line it prints what is
// on screen. Not part of the game.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Play {
	/// <summary>
	/// Sets SceneLoader before the first LoadScene, because LoadScene clears the scene and then
	/// calls SceneLoader to build the named scene; without it, Splash would open with no objects at
	/// all.
	/// </summary>
	static void Main () {
		Engine.SceneLoader = Build;
		SceneManager.LoadScene("Splash");
		Show();
		// The loop ends when a script calls Application.Quit or when input runs out; the loop's
		// third clause prints the screen after every line, including lines that do nothing.
		for (string line; !Engine.QuitRequested && (line = Console.ReadLine()) != null; Show()) {
			// RemoveEmptyEntries makes repeated spaces harmless; a blank line gives zero words,
			// matches no branch and prints nothing.
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// "wait 1.5" runs 75 frames of Engine.Step. The invariant culture keeps the dot as the
			// decimal mark in any locale. Any other line needs an active object with the first
			// word as its name, because Find skips inactive objects. A third word that names an
			// active object with a Collider is passed as that collider, as a contact; otherwise
			// the word itself is passed, and Call converts it to the method's parameter type, so
			// "Player PlayerHealthDamage 41" arrives as the int 41.
			if (words.Length == 2 && words[0] == "wait")
				Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
			else if (words.Length > 1 && GameObject.Find(words[0]) is GameObject target)
				target.SendMessage(words[1], words.Length < 3 ? null : (object)GameObject.Find(words[2])?.GetComponent<Collider>() ?? words[2]);
			else if (words.Length > 0)
				Console.WriteLine("Nothing here is called " + words[0]);
		}
	}

	/// <summary>Builds the named scene's objects, as loading it in the engine would.</summary>
	public static void Build (string scene) {
		// Runs after LoadScene has emptied Engine.Scene, so each scene is built fresh; a name that
		// matches no branch leaves the scene empty.
		if (scene == "Splash") {
			var splash = Add<SplashLoading>("Splash");
			// The splash's two seconds are what MenuTests time against: the scene is still Splash
			// at 1.9 s and MainMenu at 2.1 s.
			splash.waitToLoadScene = 2;
			splash.loadToScene = "MainMenu";
		}
		if (scene == "MainMenu") BuildMenu();
		if (scene == "GameScene") BuildGame();
	}

	/// <summary>
	/// Only the main panel, the quit button and the score label start active; the other panels are
	/// created inactive, so neither Find nor Show sees them until a menu call activates them.
	/// </summary>
	static void BuildMenu () {
		var menu = Add<MainMenu>("Menu");
		menu.mainPanel = Obj("MainPanel");
		menu.quitButton = Obj("QuitButton");
		menu.settingPanel = Obj("SettingPanel", false);
		menu.loadingPanel = Obj("LoadingPanel", false);
		menu.gunSelectonalPanel = Obj("GunSelectionPanel", false);
		menu.levelSelectionPanel = Obj("LevelSelectionPanel", false);
		menu.enviromentPanel = Obj("EnvironmentPanel", false);
		// Row appends the index to the name, so this creates LevelButton0 to LevelButton2.
		menu.levelsButtons = Row("LevelButton", 3, true);
		menu.lockButtons = Row("LevelLock", 3, true);
		// The locks start at 0.8 so that a scale tween toward 1 can be seen in the printed scale.
		foreach (var levelLock in menu.lockButtons) levelLock.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		menu.gunSpex = Row("GunSpec", 3, false);
		menu.gunslockButtons = Row("GunLock", 2, true);
		// Each gun lock gets its own child named Buy. The two children share the name, and
		// Transform.Find tells them apart by their parent.
		foreach (var gunLock in menu.gunslockButtons) Obj("Buy").transform.parent = gunLock.transform;
		menu.modeScrolls = Row("ModeScroll", 2, false);
		menu.gunsBuyText = Row("GunPrice", 2, true).Select(g => g.AddComponent<Text>()).ToArray();
		menu.totalScoreText = new[] { Obj("Score").AddComponent<Text>() };
	}

	static void BuildGame () {
		var controller = Add<GameController>("GameController");
		// Tags default to "Untagged", so these objects are only found by FindGameObjectWithTag
		// once their tag is set here.
		controller.gameObject.tag = "GameController";
		controller.loseDialog = Obj("LoseDialog", false);

		var player = Add<Player>("Player");
		player.gameObject.tag = "Player";
		player.maxHealth = 100;
		player.playerHealth = Obj("HealthBar");

		// The zombie is placed 8 units from the player, who stands at the origin.
		var zombie = Add<ZombieAI>("Zombie", 0, 0, 8);
		zombie.anims = new[] { "walk", "attack" };
		zombie.gameObject.AddComponent<Animation>();
		var agent = zombie.gameObject.AddComponent<NavMeshAgent>();
		agent.speed = 2;
		agent.stoppingDistance = 1.5f;

		var soldier = Add<WayPoint>("Soldier", 5, 0, 0);
		soldier.waypoint = Points("SoldierPoint", new Vector3(5, 0, 3), new Vector3(8, 0, 3));
		soldier.anims = new[] { "walk" };
		soldier.pauseDuration = 1;
		soldier.dampingLook = 5;
		soldier.gameObject.AddComponent<CharacterController>();
		soldier.gameObject.AddComponent<Animation>();

		var runner = Add<WayPointRun>("Runner", -5, 0, 0);
		runner.waypoint = Points("RunnerPoint", new Vector3(-5, 0, 3), new Vector3(-8, 0, 3));
		runner.anims = new[] { "run" };
		runner.patrolSpeed = 5;
		runner.dampingLook = 5;
		runner.gameObject.AddComponent<CharacterController>();
		runner.gameObject.AddComponent<Animation>();

		var helicopter = Add<AirWayPoint>("Helicopter", 0, 10, -5);
		helicopter.waypoint = Points("AirPoint", new Vector3(0, 10, 0), new Vector3(4, 10, 0));
		helicopter.loop = false;
		helicopter.pauseDuration = 0.5f;
		helicopter.dampingLook = 5;
		helicopter.gameObject.AddComponent<CharacterController>();

		var barrel = Add<BarrelDestroy>("Barrel", -3, 0, 4);
		barrel.health = 10;
		// PlayOneShot prints these clip names, which GameTests counts.
		barrel.Sounds = new[] { new AudioClip { name = "Blast" }, new AudioClip { name = "Debris" } };
		barrel.explosion = Obj("Explosion", false).transform;
		barrel.gameObject.AddComponent<AudioSource>();

		// These objects carry only a Collider and a tag, so a typed contact or a test's Touch has
		// a collider to pass.
		Add<Collider>("DeadBody", 2, 0, -4).gameObject.tag = "deadbody";
		Add<Collider>("Destroyer", -2, 0, -4).gameObject.tag = "Destroy";

		var fan = Add<RotatingObj>("Fan");
		fan.dir = new Vector3(0, 1, 0);
		fan.speed = 90;
		Add<RotatingInner>("InnerRing");
		Add<RotatingOuter>("OuterRing");
		Add<RotatingSmall>("SmallRotor");

		var mission = Add<AnimatedText>("MissionText");
		mission.TextArea = mission.gameObject.AddComponent<Text>();
		mission.MissionStateMent = new[] { "Destroy the enemy base" };
	}

	/// <summary>
	/// The GameObject constructor adds the object to Engine.Scene, so inactive objects are still in
	/// the scene and are only skipped by Find, FindGameObjectWithTag and Show.
	/// </summary>
	static GameObject Obj (string name, bool active = true) {
		var obj = new GameObject(name);
		obj.SetActive(active);
		return obj;
	}

	static GameObject[] Row (string name, int count, bool active) =>
		Enumerable.Range(0, count).Select(i => Obj(name + i, active)).ToArray();

	static Transform[] Points (string name, params Vector3[] places) => places.Select((place, i) => {
		var point = Obj(name + i).transform;
		point.position = place;
		return point;
	}).ToArray();

	/// <summary>
	/// The constraint matches AddComponent's, which creates the component with new T().
	/// </summary>
	static T Add<T> (string name, float x = 0, float y = 0, float z = 0) where T : Component, new() {
		var obj = Obj(name);
		obj.transform.position = new Vector3(x, y, z);
		return obj.AddComponent<T>();
	}

	/// <summary>
	/// Prints one header line and then one line per active object, in the order the objects were
	/// created; a part is shown only where it differs from its default.
	/// </summary>
	static void Show () {
		Console.WriteLine($"[{Engine.SceneName} at {Time.time:0.00} s] volume {AudioListener.volume}; ads: {string.Join(", ", AdsScript.OnScreen)}");
		foreach (var obj in Engine.Scene.Where(g => g.activeSelf)) {
			var t = obj.transform;
			Console.WriteLine("  " + obj.name + Part(" at ", t.position, Vector3.zero) + Part(" turned ", t.rotation.eulerAngles, Vector3.zero)
				+ Part(" scale ", t.localScale, new Vector3(1, 1, 1)) + (obj.GetComponent<Text>() is Text text ? $" \"{text.text}\"" : "")
				+ (obj.GetComponent<Animation>()?.playing is string clip ? " playing " + clip : ""));
		}
	}

	/// <summary>
	/// Compares the printed forms, which are rounded to one decimal, so float drift such as a
	/// position of (0.04, 0, 0) counts as zero and prints nothing.
	/// </summary>
	static string Part (string label, Vector3 value, Vector3 normal) => value.ToString() == normal.ToString() ? "" : label + value;
}
