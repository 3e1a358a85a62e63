/*
 * Plays the game through Program.Run as a player would, pressing scripts' public methods, holding
 * keys and waiting whole frames, then checks positions, active flags, saved progress and printed
 * output. The constructor captures the console, resets UIController's static isRun and isWeapon
 * and the saved progress, and restarts at the menu; Level(n) loads a level from there. Engine
 * state, Time, PlayerPrefs and the console are static, which is why parallel runs are switched
 * off.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		Console.SetOut(output);
		UIController.isRun = false;
		UIController.isWeapon = false;
		PlayerPrefs.SetInt("LevelsUnlocked", 0);
		Program.Start();
	}

	static void Play(params string[] lines)
	{
		foreach (string line in lines)
			Program.Run(line);
	}

	static GameObject Get(string name) { return Engine.objects.Find(o => o.name == name); }
	static Vector3 At(string name) { return Get(name).transform.position; }
	/// <summary>
	/// Loading from the menu waits about a second before the level appears (see the splash test),
	/// so 1.1 s, or 55 frames, is enough.
	/// </summary>
	static void Level(int n)
	{
		Program.Start();
		Play("press MainMenu LoadParticularLevel " + n, "wait 1.1");
	}
	/// <summary>
	/// At WalkSpeed 3, 2.2 s carries the player about 6.6 units along z, within 2 units (radii 0.5
	/// + 1.5) of the car at z = 8, so EnterDoor can work.
	/// </summary>
	static void EnterCar() { Play("hold w", "wait 2.2", "release w", "press UIController EnterDoor"); }

	[Fact]
	public void MenuOpensTheLevelsThatTheSavedProgressUnlocks()
	{
		PlayerPrefs.SetInt("LevelsUnlocked", 3);
		Program.Start();
		// Three unlocked levels open the first three buttons; a saved 6, more than there are
		// levels, opens all five.
		Assert.Equal(new[] { true, true, true, false, false }, Array.ConvertAll(Get("MainMenu").GetComponent<MainMenuController>().LevelsButton, b => b.GetComponent<Button>().interactable));
		PlayerPrefs.SetInt("LevelsUnlocked", 6);
		Program.Start();
		Assert.All(Get("MainMenu").GetComponent<MainMenuController>().LevelsButton, b => Assert.True(b.GetComponent<Button>().interactable));
		Assert.DoesNotContain("Exception", output.ToString());
	}

	[Fact]
	public void PlayOpensLevelSelectionAndBackReturns()
	{
		Play("press MainMenu Play");
		Assert.True(Get("LevelSelection").activeSelf);
		Assert.False(Get("MainPanel").activeSelf);
		Assert.Contains("Interstitial ad asked for: LevelSelection", output.ToString());
		Play("press MainMenu BackToMainPanel");
		Assert.True(Get("MainPanel").activeSelf);
		Assert.False(Get("LevelSelection").activeSelf);
	}

	[Fact]
	public void MoreRateAndPrivacyPolicyOpenTheirAddresses()
	{
		Play("press MainMenu More", "press MainMenu Rate", "press MainMenu PrivacyPolicy");
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Sample+Studio", output.ToString());
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=YOUR_APP_ID", output.ToString());
		Assert.Contains("OpenURL http://studio.example/privacy.html", output.ToString());
	}

	[Fact]
	public void LoadParticularLevelShowsTheSplashAfterASecondThenTheLevel()
	{
		GameObject splash = Get("LoadingSplash");
		Play("press MainMenu LoadParticularLevel 4", "wait 0.9");
		Assert.Contains("Banners destroyed", output.ToString());
		// At 45 frames the menu is still loaded. The splash object stays readable through this
		// reference after Engine.Load clears the object list.
		Assert.False(splash.activeSelf);
		Assert.Equal(0, Application.loadedLevel);
		Play("wait 0.2");
		Assert.True(splash.activeSelf);
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void LevelStartsWithItsObjectiveAndFailsWhenTheClockRunsOut()
	{
		string[] objectives = { "Kill the Man at Street B1146", "Kill the Man near Phone Boot", "Kill the Guy Standing by the Tree", "Kill the Guy standing near MailBox", "Kill the Man in Black Suit" };
		for (int n = 1; n <= 5; n++)
		{
			Level(n);
			Assert.Equal(objectives[n - 1], Get("Objecti").GetComponent<Text>().text);
			// Starting from a saved 0, opening level n records n as unlocked.
			Assert.Equal(n, PlayerPrefs.GetInt("LevelsUnlocked"));
		}
		GameManager manager = Get("GameManager").GetComponent<GameManager>();
		Play("wait 3.8");
		// The clock holds at 60 for the first few seconds after loading and only then counts down;
		// 62 more seconds are enough to run it out.
		Assert.Equal(60, manager.Level_clockTime);
		Play("wait 0.5");
		Assert.True(manager.Level_clockTime < 60);
		Play("wait 62");
		Assert.True(Get("LevelFailed").activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("Video ad asked for", output.ToString());
	}

	[Fact]
	public void PauseStopsTimeOnceAndBothResumesRestartIt()
	{
		Level(1);
		Play("press UIController PauseGame", "press UIController PauseGame");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Get("PausePanel").activeSelf);
		Assert.False(Get("Camera_Character").GetComponent<AudioListener>().enabled);
		// Split yields one more piece than there are matches, so 2 means the second PauseGame
		// asked for no further ad.
		Assert.Equal(2, output.ToString().Split("Interstitial ad asked for: Pause").Length);
		Vector3 thief = At("Thief");
		Play("wait 1");
		// With timeScale 0 the engine skips FixedUpdate and physics and deltaTime is 0, so the
		// thief cannot move.
		Assert.Equal(thief, At("Thief"));
		Play("press UIController ResumeGame2");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Get("PausePanel").activeSelf);
		Play("press UIController PauseGame", "press UIController ResumeGame");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Get("PausePanel").activeSelf);
	}

	[Fact]
	public void EndPanelButtonsRetryGoOnAndReturnToTheMenu()
	{
		Level(2);
		Play("press UIController WeaponTrigger", "press UIController FiringOn", "wait 4.5", "press UIController FiringOff", "wait 2.5");
		Assert.True(Get("LevelFailed").activeSelf);
		// LoadLevel takes effect only at the end of a frame, so a short wait lets the reload
		// happen before checking.
		Play("press UIController RestartRetry", "wait 0.1");
		Assert.Equal(2, Application.loadedLevel);
		Assert.False(Get("LevelFailed").activeSelf);
		Assert.Equal(1, Time.timeScale);
		Play("press UIController LoadNextLevel", "wait 0.1");
		Assert.Equal(3, Application.loadedLevel);
		Play("press UIController BackToMM", "wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
		Level(5);
		// From the last level, LoadNextLevel leads back to the menu.
		Play("press UIController LoadNextLevel", "wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void WalkingWithWOrTheStickAndRunningFaster()
	{
		Level(3);
		Play("hold w", "wait 1");
		// Holding w for 1 s at WalkSpeed 3 gives z ≈ 3, to one decimal place; the stick adds
		// another 3, and after RunTrigger RunSpeed 6 adds 6 more, reaching 12.
		Assert.Equal(3, At("Player").z, 1);
		Assert.False(Get("ShootButton").GetComponent<Button>().interactable);
		Play("release w", "wait 0.1");
		Assert.True(Get("ShootButton").GetComponent<Button>().interactable);
		Play("stick Vertical 1", "wait 1");
		Assert.Equal(6, At("Player").z, 1);
		Play("press UIController RunTrigger", "wait 1");
		Assert.Equal(12, At("Player").z, 1);
	}

	[Fact]
	public void WeaponTriggerShowsTheGunAndTheShootButton()
	{
		Level(3);
		Play("press UIController FiringOn");
		Assert.False(Get("UIController").GetComponent<UIController>().fireOn);
		Play("press UIController WeaponTrigger");
		Assert.True(Get("GunMesh").activeSelf);
		Assert.True(Get("ShootButton").GetComponent<Button>().interactable);
		Assert.Equal("GunOn", Get("WeaponOnOff").GetComponent<Image>().sprite.name);
		Play("press UIController WeaponTrigger");
		Assert.False(Get("GunMesh").activeSelf);
		Assert.False(Get("ShootButton").GetComponent<Button>().interactable);
		Assert.Equal("GunOff", Get("WeaponOnOff").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void DoorButtonNearTheCarAndEnterDoorGetsInAndOut()
	{
		Level(3);
		Play("hold w", "wait 2.2");
		// 2.2 s of walking puts the player near z = 6.6, inside 2 units of the car; 2 s more reach
		// about 12.6, 4.6 past it, so the button turns off again.
		Assert.True(Get("Door").GetComponent<Button>().interactable);
		Play("wait 2");
		Assert.False(Get("Door").GetComponent<Button>().interactable);
		Level(3);
		EnterCar();
		Assert.False(Get("Player").activeSelf);
		Assert.Equal(Get("Vehicle").transform, Get("Player").transform.parent);
		Assert.True(Get("Camera_Vehicle").activeSelf);
		Assert.True(Get("VehicleControls").activeSelf);
		Assert.False(Get("CONTROL-FREAK").activeSelf);
		Play("press UIController EnterDoor");
		Assert.True(Get("Player").activeSelf);
		Assert.Null(Get("Player").transform.parent);
		Assert.False(Get("Camera_Vehicle").activeSelf);
		Assert.True(Get("PlayerControls").activeSelf);
	}

	[Fact]
	public void CatchingTheThiefOrReachingTheCaseCompletesTheLevel()
	{
		Level(1);
		Play("press UIController RunTrigger", "hold w", "wait 2.5");
		// Running catches the thief within 2.5 s; the completion panel follows a few seconds later
		// and unlocks level 2.
		Assert.False(Get("Thief").activeSelf);
		Play("wait 3");
		Assert.True(Get("LevelComplete").activeSelf);
		Assert.Equal(2, PlayerPrefs.GetInt("LevelsUnlocked"));
		PlayerPrefs.SetInt("LevelsUnlocked", 5);
		Level(2);
		Play("hold w", "wait 4.5");
		// By 4.5 s the player has walked about 13.5 units, within touching distance (0.5 + 0.5) of
		// the case at z = 14, yet the panel is still pending.
		Assert.False(Get("LevelComplete").activeSelf);
		Play("wait 3");
		Assert.True(Get("LevelComplete").activeSelf);
		Assert.Equal(5, PlayerPrefs.GetInt("LevelsUnlocked"));
	}

	[Fact]
	public void PedestriansWalkTheirLoopAndTurnAsideFromThePlayer()
	{
		Level(2);
		Play("wait 2.5");
		// The first pedestrian walks along z = 2 past the player at the origin, so z above 2.1
		// shows it has stepped aside.
		Assert.True(At("Pedestrian").z > 2.1f);
		Play("wait 7");
		Assert.Equal(1, Get("Pedestrian").GetComponent<PedestriansAI>().waypointID);
		// Its 12 units at speed 1.5 take about 8 s, so by 9.5 s it has reached the first waypoint
		// and faces back towards -x.
		Assert.True(Get("Pedestrian").transform.forward.x < -0.9f);
	}

	[Fact]
	public void ArrowFacesTheThiefThenTheCarThenTheStopPoint()
	{
		Level(1);
		Play("wait 0.1");
		// The last argument is the number of decimal places compared.
		Assert.Equal((At("Thief") - At("Arrow")).normalized.x, Get("Arrow").transform.forward.x, 1);
		Level(2);
		Play("wait 0.1");
		Assert.Equal((At("Vehicle") - At("Arrow")).normalized.x, Get("Arrow").transform.forward.x, 2);
		EnterCar();
		Play("wait 0.1");
		Assert.Equal((At("StopPoint") - At("Arrow")).normalized.x, Get("Arrow").transform.forward.x, 2);
	}

	[Fact]
	public void AShotShakesTheCameraWhichSettlesBack()
	{
		Level(2);
		Vector3 rest = Get("Camera").transform.localPosition;
		Play("press UIController WeaponTrigger", "press UIController FiringOn", "wait 0.1");
		Assert.NotEqual(rest, Get("Camera").transform.localPosition);
		Play("press UIController FiringOff", "wait 1.5");
		// Once shake has run out, CameraEffects sets the camera exactly back to its rest position.
		Assert.Equal(rest, Get("Camera").transform.localPosition);
	}

	[Fact]
	public void TheCarWaitsForTheStartThenDrivesTurnsBrakesAndReverses()
	{
		Level(2);
		EnterCar();
		Play("press UIController HitGasDown", "wait 0.5");
		// The car has not moved from z = 8 half a second after the gas press; VehicleMovement
		// holds the speed at 0 while isParked is set.
		Assert.Equal(8, At("Vehicle").z);
		Play("wait 1.5");
		Assert.True(At("Vehicle").z > 9);
		Play("press UIController MoveLeft", "wait 0.3");
		Assert.True(Get("Vehicle").transform.forward.x < -0.05f);
		Play("press UIController MoveRight", "wait 0.6");
		Assert.True(Get("Vehicle").transform.forward.x > 0.05f);
		Play("press UIController MoveStraight", "press UIController isBrake true", "wait 1");
		// Braking lowers the speed by 4 × Acceleration = 32 per second, so anything up to the top
		// speed of 15 reaches exactly 0 within the second.
		Assert.Equal(0, Get("Vehicle").rigidbody.velocity.magnitude);
		Play("press UIController isBrake false", "press UIController Gear_Reverse", "wait 0.5");
		Assert.True(Vector3.Dot(Get("Vehicle").rigidbody.velocity, Get("Vehicle").transform.forward) < -1);
	}

	[Fact]
	public void StoppingAtTheStopPointShowsTheTargetThatAShotKills()
	{
		Level(4);
		EnterCar();
		Play("press UIController HitGasDown", "wait 6");
		Assert.False(Get("Target").activeSelf);
		Level(3);
		EnterCar();
		// The stop point is a trigger of radius 5 at z = 40; releasing the gas and braking there
		// is what this expects to reveal the target.
		Play("press UIController HitGasDown", "wait 3.6", "press UIController HitGasUp", "press UIController isBrake true", "wait 1");
		Assert.True(Get("Target").activeSelf);
		Assert.True(Get("CameraRPlayer").GetComponent<Camera>().enabled);
		Assert.False(Get("Arrow").activeSelf);
		Play("press UIController EnterDoor", "wait 0.1", "press UIController WeaponTrigger", "press UIController FiringOn", "wait 0.1", "press UIController FiringOff", "wait 3.1");
		Assert.True(Get("LevelComplete").activeSelf);
		Assert.Equal(4, PlayerPrefs.GetInt("LevelsUnlocked"));
		Assert.Equal(true, Get("Target").GetComponent<Animator>().parameters["death"]);
		Assert.Contains("Video ad asked for", output.ToString());
	}

	[Fact]
	public void StoppingAtThePoliceStationCompletesTheLevel()
	{
		Level(4);
		EnterCar();
		// The police station is a trigger of radius 3 at z = -20, reached here in reverse before
		// braking.
		Play("press UIController Gear_Reverse", "wait 3.3", "press UIController isBrake true", "wait 4");
		Assert.True(Get("LevelComplete").activeSelf);
	}

	[Fact]
	public void RammingTheThiefCarCompletesLevelFive()
	{
		Level(5);
		EnterCar();
		Play("press UIController HitGasDown", "wait 7");
		// The thief car starts at z = 70 moving at speed 2; 7 s of gas reaches it, and the hit is
		// expected to switch off its collider and AI.
		Assert.False(Get("ThiefCar").GetComponent<Collider>().enabled);
		Assert.False(Get("ThiefCar").GetComponent<PedestriansAI>().enabled);
		Play("wait 3");
		Assert.True(Get("LevelComplete").activeSelf);
	}
}
