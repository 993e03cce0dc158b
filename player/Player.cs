// The host's part: Unity would load the game's scenes and hand the scripts the player's taps. This console
// program builds the five scenes in build order on the engine stand-in, as the scene files would hold them,
// runs frames and takes typed commands, one a line: press, down, up, key, wait, show.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Player {
	/// <summary>
	/// Tap handlers, keyed by the button object. They are made once in Start and never emptied, so
	/// entries from earlier scenes stay. GameObject.Find searches only the loaded scene's objects,
	/// so only the current scene's buttons are reached.
	/// </summary>
	static Dictionary<GameObject, Action> clicks, downs, ups;

	/// <summary>
	/// Ends when input runs out or when a script calls Application.Quit, which sets Engine.quit.
	/// </summary>
	public static void Main () {
		Start ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) Run (line);
	}

	/// <summary>
	/// Registration order is the build order that Application.LoadLevel resolves against: index 0
	/// is MainMenu and index 4 is GameOver. Load (0) builds the menu and sends Awake, OnEnable and
	/// Start before the first command is read.
	/// </summary>
	public static void Start () {
		clicks = new Dictionary<GameObject, Action> ();
		downs = new Dictionary<GameObject, Action> ();
		ups = new Dictionary<GameObject, Action> ();
		Engine.scenes.Add (new KeyValuePair<string, Action> ("MainMenu", MainMenu));
		Engine.scenes.Add (new KeyValuePair<string, Action> ("TruckSelection", TruckSelection));
		Engine.scenes.Add (new KeyValuePair<string, Action> ("LevelSelection", LevelSelection));
		Engine.scenes.Add (new KeyValuePair<string, Action> ("GamePlay", GamePlay));
		Engine.scenes.Add (new KeyValuePair<string, Action> ("GameOver", GameOver));
		Engine.Load (0);
	}

	/// <summary>
	/// Echoes each command first, so a transcript shows what caused the output after it. Anything
	/// unknown, including an empty line, prints the command list.
	/// </summary>
	public static void Run (string line) {
		Console.WriteLine ("> " + line);
		// Splits only at the first space, so a name may hold spaces: "press Main Camera" gives
		// "press" and "Main Camera".
		string[] words = line.Trim ().Split (new[] { ' ' }, 2);
		string name = words.Length > 1 ? words[1] : "";
		switch (words[0]) {
		case "press": Tap (clicks, name); break;
		case "down": Tap (downs, name); break;
		case "up": Tap (ups, name); break;
		case "key":
			// The key is held for exactly one frame. An unknown name makes Enum.Parse throw, and
			// Run does not catch it.
			Input.held = (KeyCode)Enum.Parse (typeof (KeyCode), name);
			Engine.Frame ();
			// Setting None also clears Input.last, so GetKeyDown sees the next key command as a
			// new press.
			Input.held = KeyCode.None;
			break;
		case "wait":
			// Runs sixty frames per second of waiting, rounded: "wait 1.5" runs 90 frames and
			// "wait 0.005" runs none. The invariant culture reads a dot as the decimal mark on any
			// machine. The loop stops early once the game quits.
			for (int i = (int)Math.Round (double.Parse (name, CultureInfo.InvariantCulture) * 60); i > 0 && !Engine.quit; i--) Engine.Frame ();
			break;
		case "show":
			// Application.loadedLevel indexes the scene list, so this names the scene that Load
			// last built.
			Console.WriteLine ("Scene " + Engine.scenes[Application.loadedLevel].Key);
			foreach (GameObject o in Engine.objects) {
				// Only root objects start a walk; Show descends into children itself.
				if (!o.transform.parent) Show (o.transform, "  ");
			}
			break;
		default: Console.WriteLine ("Commands: press NAME, down NAME, up NAME, key NAME, wait SECONDS, show"); break;
		}
	}

	// A button runs its handler within a frame; a hidden one can't be pressed.
	static void Tap (Dictionary<GameObject, Action> handlers, string name) {
		// Find returns the first object with that name that is active in the hierarchy. A button
		// under an inactive dialog is therefore skipped, and an object never registered in this
		// map is refused.
		GameObject button = GameObject.Find (name);
		if (button == null || !handlers.ContainsKey (button)) {
			Console.WriteLine (name + " is not on the screen");
			return;
		}
		// The handler runs outside a frame, as a tap between frames would. The frame after it runs
		// updates and coroutines and applies any scene load the handler asked for.
		handlers[button] ();
		Engine.Frame ();
	}

	/// <summary>
	/// An inactive object hides its whole subtree. A Text component's string is printed after the
	/// name, for example "Details1: Load 10 t, 6 wheels".
	/// </summary>
	static void Show (Transform t, string indent) {
		if (!t.gameObject.activeSelf) return;
		Text text = t.GetComponent<Text> ();
		Console.WriteLine (indent + t.gameObject.name + (text ? ": " + text.text : ""));
		for (int i = 0; i < t.childCount; i++) Show (t.GetChild (i), indent + "  ");
	}

	/// <summary>
	/// The position is local to the parent, and the GameObject constructor adds the object to the
	/// scene. An object made inactive stays out of Find and Tap until a script activates it.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true, string tag = "Untagged") {
		GameObject o = new GameObject (name);
		o.tag = tag;
		if (parent) o.transform.parent = parent.transform;
		o.transform.localPosition = new Vector3 (x, y, z);
		o.SetActive (active);
		return o;
	}

	/// <summary>
	/// Registers a click handler; an object becomes tappable only through this map.
	/// </summary>
	static GameObject Button (string name, GameObject parent, Action click) {
		GameObject button = Make (name, parent);
		clicks[button] = click;
		return button;
	}

	/// <summary>
	/// Registers down and up handlers for controls held across commands, such as "down Race", then
	/// "wait 2", then "up Race".
	/// </summary>
	static GameObject Hold (string name, GameObject parent, Action down, Action up) {
		GameObject button = Make (name, parent);
		downs[button] = down;
		ups[button] = up;
		return button;
	}

	// An object with a Text child.
	static GameObject Panel (string name, GameObject parent = null) {
		GameObject panel = Make (name, parent);
		Make ("Text", panel).AddComponent<Text> ();
		return panel;
	}

	static void Box (GameObject o, float x, float y, float z, bool trigger = false) {
		BoxCollider box = o.AddComponent<BoxCollider> ();
		box.size = new Vector3 (x, y, z);
		box.isTrigger = trigger;
	}

	/// <summary>
	/// Yes and No sit under ExitDialog, so they can be tapped only while that dialog is active.
	/// Play, MoreApps and Feedback are roots.
	/// </summary>
	static void MainMenu () {
		MainMenuScript menu = Make ("MainMenu").AddComponent<MainMenuScript> ();
		menu.exitDialog = Make ("ExitDialog");
		Button ("Yes", menu.exitDialog, menu.OnYesButton);
		Button ("No", menu.exitDialog, menu.OnNoButton);
		Button ("Play", null, menu.OnPlayClick);
		Button ("MoreApps", null, menu.OnMoreAppsButtonClick);
		Button ("Feedback", null, menu.OnFeedBackButtonClick);
	}

	/// <summary>
	/// Only the first truck and its details start active. The details text for index i reads "Load
	/// 10+5i t, 6+2i wheels", so Details3 reads "Load 20 t, 10 wheels".
	/// </summary>
	static void TruckSelection () {
		TruckSelection selection = Make ("TruckSelection").AddComponent<TruckSelection> ();
		selection.vehicles = new GameObject[3];
		selection.Details = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			selection.vehicles[i] = Make ("Truck" + (i + 1), active: i == 0);
			selection.Details[i] = Make ("Details" + (i + 1), active: i == 0);
			selection.Details[i].AddComponent<Text> ().text = "Load " + (10 + 5 * i) + " t, " + (6 + 2 * i) + " wheels";
		}
		selection.leftbutton = Button ("Left", null, selection.LeftButtonClick);
		selection.rightbutton = Button ("Right", null, selection.RightButtonClick);
		Button ("Select", null, selection.OnSelectButtonClick);
		Button ("Back", null, selection.OnBackButtonClick);
	}

	static void LevelSelection () {
		LevelSelectionScript selection = Make ("LevelSelection").AddComponent<LevelSelectionScript> ();
		selection.unlockedSprite = new GameObject[10];
		selection.LevelImageMain = Make ("LevelImages");
		for (int i = 1; i <= 10; i++) {
			// A copy is made on each pass. Otherwise every lambda would capture the shared loop
			// variable, and every button would call OnNumberClick (11).
			int number = i;
			// Each LevelN button gets a Lock child, kept in unlockedSprite[N - 1]. Its matching
			// ImageN under LevelImages starts hidden.
			selection.unlockedSprite[i - 1] = Make ("Lock", Button ("Level" + i, null, () => selection.OnNumberClick (number)));
			Make ("Image" + i, selection.LevelImageMain, active: false);
		}
		selection.lockedDialog = Make ("LockedDialog");
		Button ("Ok", selection.lockedDialog, selection.OnOkButtonClicked);
		selection.loadingSprite = Make ("Loading");
		selection.textObjective = Make ("Objective").AddComponent<Text> ();
		Button ("Select", null, selection.OnSelectButtonClicked);
		Button ("Back", null, selection.OnBackButtonClicked);
	}

	// The road runs along z with its top at y = 0, ground beside it; level n starts at z = 3(n - 1) and
	// its checkpoints lie 20 m apart ahead of it. Behind the starts lie the NavMesh loop, the stone trap and
	// the falling stones, where the CopCar crosses.
	static void GamePlay () {
		GameManager manager = Make ("GameManager").AddComponent<GameManager> ();
		// The box is centred at y = -0.5 with height 1, so its top is at 0. Centred at z = 900
		// with length 2000, it spans z = -100 to 1900, and its width of 10 runs from x = -5 to 5.
		Box (Make ("Road", null, 0, -0.5f, 900, tag: "Road"), 10, 1, 2000);
		// Each ground is 200 wide and centred at x = ±105, so it runs from the road edge at |x| =
		// 5 out to 205. It is 10 deep and centred at y = -5, so its top is level with the road.
		Box (Make ("Ground", null, -105, -5, 900, tag: "Environment"), 200, 10, 2000);
		Box (Make ("Ground", null, 105, -5, 900, tag: "Environment"), 200, 10, 2000);
		// Mud sits on both road edges at z = -38, beside where the CopCar's path crosses at z =
		// -38.3.
		Make ("Mud", null, -3, 0, -38, tag: "Mud").AddComponent<ParticleSystem> ();
		Make ("Mud", null, 3, 0, -38, tag: "Mud").AddComponent<ParticleSystem> ();

		// All three trucks start inactive under Trucks, tagged car. Each carries a rigidbody, a
		// collider, and the drive and collision scripts.
		manager.VehicleParent = Make ("Trucks");
		for (int i = 1; i <= 3; i++) {
			GameObject truck = Make ("Truck" + i, manager.VehicleParent, active: false, tag: "car");
			truck.AddComponent<Rigidbody> ();
			Box (truck, 2, 2, 4);
			truck.AddComponent<VehicleControl> ();
			truck.AddComponent<collisionDetection> ();
		}
		manager.CubeParent = Make ("StartCubes");
		GameObject levels = Make ("LevelManager");
		// levelTargetCount is read right after AddComponent, before any Awake or Start, because
		// Load sends those only after this builder returns. So only values set when the component
		// is constructed count here.
		TargetObjectives objectives = levels.AddComponent<TargetObjectives> ();
		for (int n = 1; n <= 10; n++) {
			// Start cube n sits at z = 3(n - 1): level 1 at 0, level 10 at 27.
			Make ("Cube" + n, manager.CubeParent, 0, 1, 3 * (n - 1));
			GameObject level = Make ("Level " + n, levels, active: false);
			for (int k = 0; k < objectives.levelTargetCount[n - 1]; k++) {
				// Checkpoint k of level n sits at z = 3(n - 1) + 20k; for level 3, k = 2 gives 6 +
				// 40 = 46. Checkpoint k = 0 is the start trigger, and the rest are numbered finish
				// lines.
				GameObject checkpoint = Make (k == 0 ? "Start" : "Finish" + k, level, 0, 1, 3 * (n - 1) + 20 * k, tag: k == 0 ? "StartingPoint" : "FinishLine");
				Box (checkpoint, 10, 4, 2, true);
			}
		}
		manager.objectivedialog = Make ("ObjectiveDialog");
		manager.objectivedialog.AddComponent<Animation> ();
		// Three stones 10 m up, behind the starts, in a group that starts inactive.
		manager.fallingStones = Make ("FallingStones", active: false);
		Stone (manager.fallingStones, 0, -30);
		Stone (manager.fallingStones, 0, -34);
		Stone (manager.fallingStones, -1, -32);
		// A trigger box at z = -15; its SpawnPoint child is 8 m above it, at world y = 10.
		GameObject trap = Make ("StoneTrap", null, 0, 2, -15);
		Box (trap, 10, 4, 4, true);
		Make ("SpawnPoint", trap, 0, 8, 0);
		// Make adds every new object to the scene list, so this template is taken back out below.
		// InstantiateStonesFalling copies it back in through Object.Instantiate.
		GameObject prefab = Stone (null, 0, 0);
		Engine.objects.Remove (prefab);  // a prefab is not part of the scene
		trap.AddComponent<InstantiateStonesFalling> ().prefab = prefab;

		// Resume, Restart and Home stay out of Tap's reach until the pause dialog is activated.
		manager.pausedialog = Make ("PauseDialog", active: false);
		Button ("Resume", manager.pausedialog, manager.OnResumeButtonClick);
		Button ("Restart", manager.pausedialog, manager.OnRestartButtonClick);
		Button ("Home", manager.pausedialog, manager.OnHomeButtonClick);
		manager.Controls2d = Make ("Controls");
		Hold ("Race", manager.Controls2d, manager.OnRaceButtonDown, manager.OnRaceButtonUp);
		Hold ("Brake", manager.Controls2d, manager.OnBrakeButtonDown, manager.OnBrakeButtonUp);
		Button ("Pause", manager.Controls2d, manager.OnPauseButtonClick);
		Gear gear = null;
		// gear is declared first so the lambdas can refer to it. They run only on a later tap,
		// after the assignment on this line has finished, and both pass the Gear's own object.
		gear = Hold ("Gear", manager.Controls2d, () => gear.clickStart (gear.gameObject), () => gear.clickEnd (gear.gameObject)).AddComponent<Gear> ();
		gear.buttonImage = gear.gameObject.AddComponent<Image> ();
		gear.driveSprtie = new Sprite { name = "Drive" };
		gear.reverseSprite = new Sprite { name = "Reverse" };

		// The camera sits 3.5 m up and 6 m behind the origin. Engine.Frame passes its picture
		// through those of its components that have OnRenderImage, in the order added: sepia, then
		// twirl, then vortex.
		GameObject view = Make ("Main Camera", null, 0, 3.5f, -6);
		view.AddComponent<Camera> ();
		view.AddComponent<AudioListener> ();
		view.AddComponent<SmoothFollowCSharp> ();
		view.AddComponent<SepiaToneEffect> ().shader = new Shader { name = "Sepia" };
		view.AddComponent<TwirlEffect> ().shader = new Shader { name = "Twirl" };
		view.AddComponent<VortexEffect> ().shader = new Shader { name = "Vortex" };
		// The shake script lives on its own object and reaches the camera through this reference.
		Make ("CameraShake").AddComponent<CameraShake> ().camera = view.GetComponent<Camera> ();
		GameObject hud = Make ("HUD");
		LevelTimeAndLife timeAndLife = hud.AddComponent<LevelTimeAndLife> ();
		// Each bar is a panel with a Text child, so show prints the bar's text one level below it.
		timeAndLife.timebar = Panel ("TimeBar", hud);
		timeAndLife.lifebar = Panel ("LifeBar", hud);

		TrafficManager trafficManager = Make ("TrafficManager").AddComponent<TrafficManager> ();
		GameObject traffic = Make ("Traffic");
		trafficManager.traffic = traffic.transform;
		// Four starting times, as many as the vehicles placed under Traffic below.
		trafficManager.startingTime = new float[] { 2, 5, 8, 11 };
		// Paths are x, z pairs. The Car drives from (25, 70) over (0, 60) to (0, -90). The CopCar
		// crosses the road at z = -38.3 from x = -20 to 20. The Saloon crosses at z = 60 from x =
		// -20 to 20, and the SUV at z = 100 from x = 20 to -20.
		Vehicle ("Car", traffic, Path ("CarPath", 25, 70, 0, 60, 0, -90));
		Vehicle ("CopCar", traffic, Path ("CopCarPath", -20, -38.3f, 20, -38.3f));
		Vehicle ("Saloon", traffic, Path ("SaloonPath", -20, 60, 20, 60));
		Vehicle ("SUV", traffic, Path ("SUVPath", 20, 100, -20, 100));
		// A box that follows a NavMesh loop around the rectangle from (-10, -6) to (10, -10). Its
		// wheels at x = ±1, z = ±0.7 are set playing before the scene wakes.
		GameObject looping = Make ("NavCar", null, -10, 1, -6);
		Box (looping, 2, 2, 2);
		for (int i = 0; i < 4; i++) Make ("Wheel", looping, i < 2 ? -1 : 1, -0.5f, i % 2 == 0 ? 0.7f : -0.7f).AddComponent<Animation> ().Play ();
		looping.AddComponent<NavMeshAgent> ();
		looping.AddComponent<NavMeshTargetWaypoints> ().Path = Path ("NavPath", -10, -6, 10, -6, 10, -10, -10, -10);
		// Heads from z = -20 to a target 60 m ahead, at z = 40.
		GameObject heading = Make ("NavTruck", null, 20, 1, -20);
		heading.AddComponent<NavMeshAgent> ();
		heading.AddComponent<moveToTarget> ().target = Make ("NavTarget", null, 20, 1, 40).transform;
	}

	/// <summary>
	/// Each stone is made 10 m up, with a rigidbody, a 1 m box and an AddForce script, and is
	/// tagged Stones.
	/// </summary>
	static GameObject Stone (GameObject parent, float x, float z) {
		GameObject stone = Make ("Stone", parent, x, 10, z, tag: "Stones");
		stone.AddComponent<Rigidbody> ();
		Box (stone, 1, 1, 1);
		stone.AddComponent<AddForce> ();
		return stone;
	}

	// Waypoints one metre up, given as x and z pairs.
	static GameObject Path (string name, params float[] xz) {
		GameObject path = Make (name);
		// xz must hold whole pairs; an odd count makes xz[i + 1] run past the end. The path sits
		// at the origin with no parent, so each point's local position is also its world position.
		for (int i = 0; i < xz.Length; i += 2) Make ("Point", path, xz[i], 1, xz[i + 1]);
		return path;
	}

	// Starts at the path's first point, inactive until its time; its sensor looks ahead and down at the road.
	static void Vehicle (string name, GameObject traffic, GameObject path) {
		// The world position of the first point, so the path needs at least one point.
		Vector3 start = path.transform.GetChild (0).position;
		// Inactive and tagged traffic; the positional false is the active flag.
		GameObject vehicle = Make (name, traffic, start.x, start.y, start.z, false, "traffic");
		Make ("Body", vehicle).AddComponent<MeshRenderer> ();
		// Tires at x = ±1, z = ±1.5: i = 0 gives (-1, 1.5) and i = 3 gives (1, -1.5).
		for (int i = 0; i < 4; i++) Make ("Tire", vehicle, i < 2 ? -1 : 1, -0.5f, i % 2 == 0 ? 1.5f : -1.5f, tag: "Tire");
		Box (vehicle, 2, 2, 4);
		hoMove mover = vehicle.AddComponent<hoMove> ();
		mover.pathContainer = path;
		// While the mover stays disabled, it gets no Start or Update, even after its vehicle is
		// activated.
		mover.enabled = false;
		GameObject sensor = Make ("Sensor", vehicle, 0, 0, 1.5f);
		sensor.transform.localRotation = Quaternion.Euler (10, 0, 0);
		sensor.AddComponent<RayCastVehicle> ();
	}

	/// <summary>
	/// TimeUp and the rate dialog start hidden, so RateUs, Feedback and Dismiss can't be tapped
	/// until the dialog is activated. Next and Restart are kept on the script.
	/// </summary>
	static void GameOver () {
		GameOverScript over = Make ("GameOverScreen").AddComponent<GameOverScript> ();
		over.levelComplete = Make ("LevelComplete");
		over.timeUpSprite = Make ("TimeUp", active: false);
		over.gameOverSprite = Make ("GameOver");
		over.textLevelNumber = Make ("LevelNumber");
		over.textLevelNumber.AddComponent<Text> ();
		over.score = Panel ("Score");
		over.totalscore = Panel ("TotalScore");
		over.nextButton = Button ("Next", null, over.OnNextButtonClick);
		over.restartButton = Button ("Restart", null, over.OnRestartButtonClick);
		Button ("Home", null, over.OnHomeButtonClick);
		over.rateUsDialog = Make ("RateUsDialog", active: false);
		Button ("RateUs", over.rateUsDialog, over.OnRateUsButtonClick);
		Button ("Feedback", over.rateUsDialog, over.OnFeedBackButtonClick);
		Button ("Dismiss", over.rateUsDialog, over.OnDismissButtonClick);
		over.loadingSprite = Make ("Loading");
	}
}
