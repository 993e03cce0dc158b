/*
 * Drives the game the way a player would, by handing text commands such as press, key, down, up
 * and wait to Player.Run. It then checks the result through GameObject.Find, PlayerPrefs,
 * Engine.scenes and the console text collected in log. Play and Win are shortcuts that put a test
 * straight into a level or onto the game-over screen. Many assertions depend on timing, such as a
 * level loading about a second after Select, so the lengths of the waits carry meaning.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One short test a job, through the player's scenes and commands. Each test starts the game as a new start
// of the app would: static fields back to their first values and cleared PlayerPrefs, then the main menu.
public class GameTests {
	/// <summary>
	/// Reads every static field that is not a constant from every type in the game's assembly (the
	/// one holding GameManager), skipping types whose names begin with "&lt;". This happens once,
	/// when the class is first used, and each field's value is kept as the object it held then.
	/// </summary>
	static Dictionary<FieldInfo, object> firstValues = typeof (GameManager).Assembly.GetTypes ()
		.Where (t => !t.Name.StartsWith ("<")).SelectMany (t => t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where (f => !f.IsLiteral).ToDictionary (f => f, f => f.GetValue (null));
	/// <summary>
	/// Receives all console output of one test; assertions search it for the lines about opened
	/// URLs, ads and the banner.
	/// </summary>
	StringWriter log = new StringWriter ();

	public GameTests () {
		foreach (KeyValuePair<FieldInfo, object> first in firstValues) {
			first.Key.SetValue (null, first.Value);
			// Putting a field back restores the same object, so anything added to a collection
			// would remain; any value with a public parameterless Clear is therefore emptied. A
			// collection that was filled by its initializer comes back empty, and null values are
			// skipped.
			if (first.Value != null) first.Value.GetType ().GetMethod ("Clear", Type.EmptyTypes)?.Invoke (first.Value, null);
		}
		// Redirected before Player.Start, so output written while the game starts up also lands in
		// this test's log.
		Console.SetOut (log);
		Player.Start ();
	}

	static void Run (params string[] commands) {
		foreach (string command in commands) Player.Run (command);
	}
	static GameObject Find (string name) { return GameObject.Find (name); }
	/// <summary>
	/// The name stored at the loaded level's index in Engine.scenes.
	/// </summary>
	static string Scene { get { return Engine.scenes[Application.loadedLevel].Key; } }
	static string Text (string name) { return Find (name).GetComponentInChildren<Text> ().text; }
	/// <summary>
	/// Only meaningful once a level is playing, when GameManager holds the active vehicle.
	/// </summary>
	static Transform Truck { get { return GameManager.currentlyVehiclActive.transform; } }

	// Through the menus into the level, the highest one unlocked.
	static void Play (int level, int truck = 0) {
		// Setting UnlockedLevel to the level itself makes that level's button open. truck is a
		// zero-based index: Play (3, truck: 2) presses Right twice and shows Truck3.
		PlayerPrefs.SetInt ("UnlockedLevel", level);
		Run ("press Play");
		for (int i = 0; i < truck; i++) Run ("press Right");
		// The final wait of one second relies on the level loading in that time;
		// LevelSelectionOpensOnlyUnlockedLevels finds it still loading at 0.9 s and playing by 1.1
		// s.
		Run ("press Select", "press Level" + level, "press Select", "wait 1");
	}

	static void Win (int level, int unlocked) {
		// The game-over screen reads Level and UnlockedLevel, so they are set before the scenario
		// is triggered. The short wait lets that screen load.
		PlayerPrefs.SetInt ("Level", level);
		PlayerPrefs.SetInt ("UnlockedLevel", unlocked);
		GameManager.GameOverScenerio ("LevelComplete");
		Run ("wait 0.1");
	}

	[Fact]
	public void MainMenuOpensLinksPlaysAndExits () {
		Assert.False (Find ("ExitDialog"));
		Run ("press MoreApps", "press Feedback");
		Assert.Contains ("Open URL https://store.example.com/developer/more-apps", log.ToString ());
		Assert.Contains ("Open URL mailto:feedback@example.com", log.ToString ());
		Run ("press Play");
		Assert.Equal ("TruckSelection", Scene);
		// Back returns to the main menu, where Escape opens the exit dialog instead of changing
		// scene.
		Run ("press Back", "key Escape");
		Assert.True (Find ("ExitDialog"));
		Assert.Contains ("Ad show interstitial-on-exit at GameExit", log.ToString ());
		Run ("press No");
		Assert.False (Find ("ExitDialog"));
		Run ("key Escape", "press Yes");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void TruckSelectionShowsEachTruckAndStoresIt () {
		Run ("press Play", "wait 0.02");
		// Left is hidden on the first truck and Right on the last. Right twice reaching the end
		// means there are three trucks.
		Assert.False (Find ("Left"));
		Run ("press Right");
		Assert.True (Find ("Truck2") && Find ("Details2") && !Find ("Truck1"));
		// The stored Truck value is zero-based, so showing the second truck saves 1.
		Assert.Equal (1, PlayerPrefs.GetInt ("Truck"));
		Run ("press Right");
		Assert.False (Find ("Right"));
		Run ("press Left");
		Assert.True (Find ("Truck2") && !Find ("Truck3"));
		Run ("key Escape");
		Assert.Equal ("MainMenu", Scene);
		Run ("press Play", "press Select");
		Assert.Equal ("LevelSelection", Scene);
	}

	[Fact]
	public void LevelSelectionOpensOnlyUnlockedLevels () {
		PlayerPrefs.SetInt ("UnlockedLevel", 2);
		Run ("press Play", "press Select", "press Back");
		Assert.Equal ("TruckSelection", Scene);
		Run ("press Select");
		// With UnlockedLevel 2, the first child of the Level3 button is shown and that of Level2
		// is hidden.
		Assert.False (Find ("Level2").transform.GetChild (0).gameObject.activeSelf);
		Assert.True (Find ("Level3").transform.GetChild (0).gameObject.activeSelf);
		Run ("press Level3", "press Select");
		// Selecting a locked level still shows its image but opens LockedDialog instead of
		// loading.
		Assert.True (Find ("Image3") && !Find ("Image1") && Find ("LockedDialog"));
		Run ("press Ok", "press Level2", "press Select");
		Assert.True (Find ("Loading") && !Find ("LockedDialog"));
		Run ("wait 0.9");
		Assert.Equal ("LevelSelection", Scene);
		Run ("wait 0.2");
		Assert.Equal ("GamePlay", Scene);
		Assert.Equal (2, PlayerPrefs.GetInt ("Level"));
	}

	[Fact]
	public void TheChosenTruckStandsAtTheLevelsStart () {
		Play (3, truck: 2);
		Assert.True (Find ("Truck3") && !Find ("Truck1"));
		// Level 3 starts at Cube3, and the truck is placed exactly on that position.
		Assert.Equal (Find ("Cube3").transform.position, Truck.position);
		Assert.Contains ("Banner hidden True", log.ToString ());
	}

	[Fact]
	public void RaceDrivesGearReversesAndBrakeStops () {
		Play (2);
		float start = Truck.position.z;
		Run ("down Race", "wait 1", "up Race");
		Assert.True (Truck.position.z > start + 1);
		Run ("down Brake", "wait 1", "up Brake");
		Assert.True (Truck.GetComponent<Rigidbody> ().velocity.magnitude < 0.1f);
		start = Truck.position.z;
		// One press of Gear switches to reverse, so the same Race input then moves the truck along
		// -z.
		Run ("down Gear", "up Gear");
		Assert.Equal ("Reverse", Find ("Gear").GetComponent<Image> ().sprite.name);
		Run ("down Race", "wait 1", "up Race");
		Assert.True (Truck.position.z < start - 1);
	}

	[Fact]
	public void PauseStopsTheGameUntilResumeRestartOrHome () {
		Play (1);
		Run ("press Pause");
		Assert.Equal (0, Time.timeScale);
		Assert.True (Find ("PauseDialog") && !Find ("Controls"));
		Assert.False (Find ("Main Camera").GetComponent<AudioListener> ().enabled);
		Run ("press Resume");
		Assert.Equal (1, Time.timeScale);
		Assert.True (!Find ("PauseDialog") && Find ("Controls"));
		Assert.True (Find ("Main Camera").GetComponent<AudioListener> ().enabled);
		// Restart reloads the level: two seconds later the camera shake has begun but no stones
		// fall yet, the same opening as a fresh start.
		Run ("press Pause", "press Restart", "wait 2");
		Assert.True (Find ("CameraShake") && !Find ("FallingStones"));
		Assert.Contains ("Ad show interstitial-on-restart at GamePlay", log.ToString ());
		Run ("press Pause", "press Home");
		// Home must also clear the pause state, or the next level would start paused.
		Assert.True (Scene == "MainMenu" && !GameManager.isPause);
		Assert.Contains ("Ad show interstitial-pause-to-home at MainMenu", log.ToString ());
	}

	[Fact]
	public void CheckpointsCompleteTheLevel () {
		Play (1);
		// Race stays held. After 1.5 s an objective is being announced and the level is still
		// running; by 2.5 s it is complete with a score of 100.
		Run ("down Race", "wait 1.5");
		Assert.True (Find ("ObjectiveDialog").GetComponent<Animation> ().isPlaying);
		Assert.Equal ("GamePlay", Scene);
		Run ("wait 1");
		Assert.Equal ("LevelComplete", PlayerPrefs.GetString ("GameOver"));
		Assert.Equal ("100", Text ("Score"));
		Run ("press Home");
		Play (2);
		// On a fresh level 2, the first objective is the checkpoint named Start.
		Assert.Equal ("Start", Find ("LevelManager").GetComponent<TargetObjectives> ().getNextObjective ().name);
		Run ("down Race", "wait 2.5");
		Assert.Equal ("GamePlay", Scene);
		Run ("wait 0.8", "up Race", "wait 1");
		Assert.Equal ("GameOver", Scene);
		Assert.Equal ("LevelComplete", PlayerPrefs.GetString ("GameOver"));
	}

	[Fact]
	public void HittingTrafficEndsTheRunAsGameOver () {
		Play (2);
		// The 12-second wait gives the traffic time to come out before the truck drives into it.
		Run ("wait 12", "down Race", "wait 3");
		Assert.Equal ("GameOver", Scene);
		Assert.True (Find ("GameOver") && !Find ("Next"));
		Assert.Equal ("0", Text ("Score"));
	}

	[Fact]
	public void TimeOutEndsAsTimeUpAndLivesOutAsGameOver () {
		Play (1);
		Run ("wait 10");
		// The clock counts down from ten minutes: after 10 s it reads 9:50, hence the "9:" prefix.
		Assert.StartsWith ("9:", Text ("TimeBar"));
		// At 599 s in total the level is still running. By 601.5 s the run ends as TimeUp rather
		// than GameOver, and the score is 0.
		Run ("wait 589");
		Assert.Equal ("GamePlay", Scene);
		Run ("wait 2.5");
		Assert.True (Find ("TimeUp") && !Find ("GameOver"));
		Assert.Equal ("0", Text ("Score"));
		Run ("press Home");
		Play (1);
		// Five lives taken bring the life bar to 0, which ends the run as GameOver within 1.5 s.
		for (int i = 0; i < 5; i++) LevelTimeAndLife.ConsumeLife ();
		Assert.Equal ("0", Text ("LifeBar"));
		Run ("wait 1.5");
		Assert.True (Find ("GameOver") && !Find ("TimeUp"));
		Assert.Equal ("GameOver", PlayerPrefs.GetString ("GameOver"));
	}

	[Fact]
	public void CameraShakesThenStonesFallAndItFollowsTheTruck () {
		Play (2);
		// On level 2 the camera shakes from before 2.5 s, and by 3.5 s the shake has stopped and
		// the stones are falling.
		Run ("wait 2.5");
		Assert.True (Find ("CameraShake") && !Find ("FallingStones"));
		Run ("wait 1");
		Assert.True (!Find ("CameraShake") && Find ("FallingStones"));
		Run ("down Race", "wait 2");
		Vector3 view = Find ("Main Camera").transform.position;
		// The camera stays more than 5 units behind the truck on z and more than 1 above it.
		Assert.True (view.z < Truck.position.z - 5 && view.y > Truck.position.y + 1);
	}

	[Fact]
	public void StonesFallFreezeOnTheRoadAndHitWhatTheyMeet () {
		Play (2);
		Run ("wait 3.2");
		Transform stones = Find ("FallingStones").transform;
		Rigidbody onRoad = stones.GetChild (0).GetComponent<Rigidbody> ();
		Run ("wait 0.3");
		// The first stone keeps x at exactly 0, while the third has moved past x = -2.
		Assert.True (stones.GetChild (2).position.x < -2 && onRoad.transform.position.x == 0);
		// Polls in 0.05 s steps for at most 20 steps, so the stone has up to one more second to
		// freeze.
		for (int i = 0; i < 20 && !onRoad.isKinematic; i++) Run ("wait 0.05");
		GameObject[] mud = GameObject.FindGameObjectsWithTag ("Mud");
		Assert.True (onRoad.isKinematic && mud.All (m => m.GetComponent<ParticleSystem> ().enableEmission));
		Run ("wait 1");
		// The mud particles stop emitting within a second of the stone freezing.
		Assert.True (mud.All (m => !m.GetComponent<ParticleSystem> ().enableEmission));
		Run ("wait 4");
		Assert.Equal ("copcar", Find ("CopCar").GetComponentInChildren<MeshRenderer> ().material.mainTexture.name);
		// Reversing into the stones ends the run as GameOver within about 5.5 s.
		Run ("down Gear", "up Gear", "down Race", "wait 2.5");
		Assert.True (Find ("Stone(Clone)"));
		Run ("wait 3");
		Assert.Equal ("GameOver", PlayerPrefs.GetString ("GameOver"));
	}

	[Fact]
	public void TrafficStartsOnTimeTurnsItsTiresAndWaitsForTheTruck () {
		Play (2);
		Transform copCar = Find ("Traffic").transform.GetChild (1);  // six tires
		// Tire-tagged children added here to the cop car are expected to turn along with its own
		// tires, as the last assertion checks on child 7.
		for (int i = 0; i < 2; i++) new GameObject ("Tire") { tag = "Tire" }.transform.parent = copCar;
		Run ("wait 1.5");
		// The car comes out between 1.5 s and 2.5 s after the level starts.
		Assert.False (Find ("Car"));
		Run ("wait 1");
		Transform car = Find ("Car").transform;
		car.GetChild (5).localRotation = Quaternion.identity;  // its sensor looks level, over the road
		Assert.False (Find ("CopCar"));
		Vector3 start = car.position;
		Quaternion tire = car.GetChild (1).localRotation;
		Run ("wait 0.5");
		Assert.NotEqual (start, car.position);
		Assert.NotEqual (tire, car.GetChild (1).localRotation);
		Run ("wait 10");
		Vector3 waiting = car.position;
		Run ("wait 1");
		// After 11 s the car has stopped less than 12 units ahead of the truck, and it keeps still
		// for a full second.
		Assert.Equal (waiting, car.position);
		Assert.True (waiting.z - Truck.position.z < 12);
		Run ("down Gear", "up Gear", "down Race", "wait 0.8", "up Race", "down Brake", "wait 1", "up Brake");
		// Once the truck backs away, the car moves on toward -z.
		Assert.True (car.position.z < waiting.z - 1);
		Assert.NotEqual (Quaternion.identity, copCar.GetChild (7).localRotation);
	}

	[Fact]
	public void NavMeshTrafficLoopsAndWaitsWhileTheTruckTouchesIt () {
		Play (2);
		NavMeshTargetWaypoints looping = Find ("NavCar").GetComponent<NavMeshTargetWaypoints> ();
		List<int> targets = new List<int> ();
		// Samples the current target every 0.25 s for 20 s and keeps only the changes. Range (0,
		// 4) assumes four waypoints; First throws if the target is none of them.
		for (int i = 0; i < 80; i++) {
			Run ("wait 0.25");
			int target = Enumerable.Range (0, 4).First (k => looping.Path.transform.GetChild (k).gameObject == looping.currenttarget);
			if (targets.Count == 0 || targets.Last () != target) targets.Add (target);
		}
		// The car heads first for waypoint 1 and wraps from 3 back to 0.
		Assert.Equal (new[] { 1, 2, 3, 0, 1 }, targets.Take (5));
		Assert.True ((Find ("NavTruck").transform.position - Find ("NavTarget").transform.position).magnitude < 0.1f);
		Animation[] wheels = looping.gameObject.GetComponentsInChildren<Animation> ();
		Run ("down Gear", "up Gear", "down Race", "wait 1.5", "up Race", "down Brake");
		// Waits up to 15 s, in 0.25 s steps, for the reversing truck to reach the car and stop its
		// wheel animations.
		for (int i = 0; i < 60 && wheels[0].enabled; i++) Run ("wait 0.25");
		Vector3 stopped = looping.transform.position;
		Run ("wait 1");
		Assert.True (wheels.All (w => !w.enabled));
		Assert.Equal (stopped, looping.transform.position);
		// Gear again switches back to forward, so the truck drives off. The car's wheels then
		// restart and it moves away from where it stopped.
		Run ("up Brake", "down Gear", "up Gear", "down Race", "wait 0.8", "up Race", "down Brake", "wait 0.5");
		Assert.True (wheels.All (w => w.enabled));
		Assert.NotEqual (stopped, looping.transform.position);
	}

	[Fact]
	public void GameOverScreenUnlocksOnceAndAsksForARatingOnTheThirdAndFifthWin () {
		Win (3, 3);
		// Winning the highest unlocked level, 3, unlocks 4; winning level 2 later leaves it at 4.
		Assert.Equal (4, PlayerPrefs.GetInt ("UnlockedLevel"));
		Assert.Equal ("3", Text ("LevelNumber"));
		Win (2, 4);
		Assert.False (Find ("RateUsDialog"));
		Run ("press Next", "wait 0.9");
		Assert.Equal ("GameOver", Scene);
		Run ("wait 0.2");
		Assert.Equal ("GamePlay", Scene);
		Assert.Equal (3, PlayerPrefs.GetInt ("Level"));
		Assert.Equal (4, PlayerPrefs.GetInt ("UnlockedLevel"));
		Win (10, 10);
		// Counting wins: 3, 2 and 10 make three, so the rating dialog appears on the third. Win 10
		// has no Next button, and the fifth win, level 5, asks again.
		Assert.True (!Find ("Next") && Find ("RateUsDialog"));
		Run ("press Dismiss");
		Assert.False (Find ("RateUsDialog"));
		Win (4, 4);
		Assert.False (Find ("RateUsDialog"));
		Win (5, 5);
		Run ("press RateUs");
		Assert.Equal (1, PlayerPrefs.GetInt ("RateUs"));
		Assert.Contains ("Open URL https://store.example.com/apps/truck-game", log.ToString ());
	}

	[Fact]
	public void GameOverScenerioSavesTheResultThatTheScreenShows () {
		PlayerPrefs.SetInt ("Level", 1);
		PlayerPrefs.SetInt ("TotalScore", 300);
		GameManager.GameOverScenerio ("LevelComplete");
		GameManager.GameOverScenerio ("LevelComplete");
		Run ("wait 0.1");
		Assert.Equal ("LevelComplete", PlayerPrefs.GetString ("GameOver"));
		Assert.True (Find ("LevelComplete") && !Find ("GameOver") && !Find ("TimeUp"));
		Assert.Equal ("100", Text ("Score"));
		// Two LevelComplete calls in a row take TotalScore from 300 to 500 while Score shows 100;
		// the GameOver that follows adds nothing.
		Assert.Equal ("500", Text ("TotalScore"));
		GameManager.GameOverScenerio ("GameOver");
		Run ("wait 0.1");
		Assert.True (Find ("GameOver") && !Find ("LevelComplete"));
		Assert.Equal ("0", Text ("Score"));
		Assert.Equal ("500", Text ("TotalScore"));
		GameManager.GameOverScenerio ("TimeUp");
		Run ("wait 0.1");
		Assert.Equal ("TimeUp", PlayerPrefs.GetString ("GameOver"));
		Assert.True (Find ("TimeUp") && !Find ("GameOver"));
		Assert.Equal ("0", Text ("Score"));
	}

	[Fact]
	public void TheCamerasFrameGoesThroughEachImageEffect () {
		Play (1);
		Run ("wait 0.1");
		GameObject view = Find ("Main Camera");
		Material sepia = view.GetComponent<SepiaToneEffect> ().material, twirl = view.GetComponent<TwirlEffect> ().material, vortex = view.GetComponent<VortexEffect> ().material;
		RenderTexture frame = view.GetComponent<Camera> ().frame;
		// The frame is built as a chain in which each effect's source is the previous one's
		// output: sepia first, then twirl, then vortex last.
		Assert.Same (vortex, frame.material);
		Assert.Same (twirl, frame.source.material);
		Assert.Same (sepia, frame.source.source.material);
		Assert.Equal (50f, twirl.values["_Angle"]);
		Assert.Equal (new Vector2 (0.5f, 0.5f), twirl.values["_Center"]);
		Assert.Equal (new Vector2 (0.3f, 0.3f), twirl.values["_Radius"]);
		Assert.Equal (new Vector2 (0.4f, 0.4f), vortex.values["_Radius"]);
	}
}
