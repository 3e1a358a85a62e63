/*
 * Builds the scenes in code when Engine.Load runs a registered builder. Menu makes the
 * MainMenuController with its panels and five level buttons; Level lays out every level along the
 * z axis from the player at the origin (car at 8, stop point at 40, police station at -20, hidden
 * target at 55, two pedestrians, and a thief, case or thief car on levels 1, 2 and 5) and wires
 * the UIController, GameManager and movement scripts to these objects. Obj, Body and Walker place
 * objects, add sphere colliders and set up walking routes.
 */
using UnityEngine;
using UnityEngine.UI;

static class Scenes
{
	public static void Menu()
	{
		MainMenuController menu = Obj("MainMenu").AddComponent<MainMenuController>();
		menu.gameObject.AddComponent<AudioSource>();
		menu.MainPanel = Obj("MainPanel");
		menu.garagePanel = Obj("LevelSelection", active: false);
		menu.LoadingSplash = Obj("LoadingSplash", active: false);
		menu.VehiclesPanel = Obj("VehiclesPanel", active: false);
		menu.LevelsButton = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			menu.LevelsButton[i] = Obj("Level" + (i + 1), parent: menu.garagePanel);
			menu.LevelsButton[i].AddComponent<Button>().interactable = i == 0;
		}
	}

	public static void Level(int level)
	{
		UIController ui = Obj("UIController").AddComponent<UIController>();
		ui.gameObject.AddComponent<AudioSource>();
		GameManager manager = Obj("GameManager").AddComponent<GameManager>();
		// The clock starts at 60, and isParked makes VehicleMovement hold the car at zero speed
		// while it stays set.
		manager.Level_clockTime = 60;
		manager.isParked = true;
		Obj("UnityAds").AddComponent<UnityAdsController>();
		Obj("Camera2");
		ui.UI_LevelObjective = Obj("Objecti");
		ui.UI_LevelObjective.AddComponent<Text>();
		ui.UI_InGame = Obj("InGame");
		ui.UI_PauseButton = Obj("PauseButton");
		ui.UI_PausePanel = Obj("PausePanel", active: false);
		ui.UI_PausePanel.AddComponent<RectTransform>();
		ui.UI_LevelCompletePanel = Obj("LevelComplete", active: false);
		ui.UI_LevelFailedPanel = Obj("LevelFailed", active: false);
		ui.UI_ShootButton = Obj("ShootButton");
		ui.UI_ShootButton.AddComponent<Button>();
		ui.WeaponOnOff = Obj("WeaponOnOff");
		ui.GunOff = new Sprite { name = "GunOff" };
		ui.GunOn = new Sprite { name = "GunOn" };
		ui.WeaponOnOff.AddComponent<Image>().sprite = ui.GunOff;
		ui.UI_PlayerControls = Obj("PlayerControls");
		ui.UI_VehicleControls = Obj("VehicleControls");
		ui.UI_Joystick = Obj("CONTROL-FREAK");
		ui.UI_Joystick.AddComponent<TouchController>();
		ui.fireParticle = Obj("FireParticle", active: false);
		ui.hitParticle = Obj("HitParticle", active: false);

		// The player is a trigger sphere of radius 0.5, so its overlaps raise trigger messages;
		// against the car's 1.5 they begin once centres are under 2 apart, for example with the
		// player past z = 6.
		GameObject player = Body(Obj("Player", tag: "Player"), 0.5f, true);
		ui.ourPlayer = player;
		ui.CharacterMesh = Obj("CharacterMesh", parent: player);
		ui.CharacterMesh.AddComponent<Animator>();
		ui.GunMesh = Obj("GunMesh", parent: ui.CharacterMesh, active: false);
		// One unit ahead of the player and three behind, relative to it, since Obj positions after
		// parenting.
		ui.RayGunPos = Obj("RayGunPos", 0, 1, player);
		ui.PlayerCam = Obj("Camera", 0, -3, player);
		ui.PlayerCam.AddComponent<CameraEffects>();
		Obj("Camera_Character", parent: ui.PlayerCam).AddComponent<AudioListener>();
		CustomMovement movement = player.AddComponent<CustomMovement>();
		movement.CharacterMesh = ui.CharacterMesh;
		movement.UiController = ui.gameObject;
		movement.WalkSpeed = 3;
		movement.RunSpeed = 6;

		// A solid sphere with a Rigidbody, so the physics step moves it by its velocity each
		// frame.
		GameObject vehicle = Body(Obj("Vehicle", 0, 8, tag: "Vehicle"), 1.5f);
		vehicle.AddComponent<Rigidbody>();
		VehicleMovement drive = vehicle.AddComponent<VehicleMovement>();
		drive.TopSpeed = 15;
		drive.Acceleration = 8;
		drive.TurnSpeed = 60;
		manager.Vehicles = new[] { vehicle };
		ui.VehicleCam = Obj("Camera_Vehicle", 0, -5, vehicle, active: false);
		ui.VehicleCam.AddComponent<AudioListener>();
		CollisionCheck check = player.AddComponent<CollisionCheck>();
		check.Vehicle = vehicle;
		check.VehicleCam = ui.VehicleCam;
		check.CharacterCam = ui.PlayerCam;
		check.DoorUI = Obj("Door");
		check.DoorUI.AddComponent<Button>().interactable = false;

		VehicleCollision crash = vehicle.AddComponent<VehicleCollision>();
		crash.ourPlayer = Obj("CameraRPlayer");
		crash.ourPlayer.AddComponent<Camera>();
		LookAtVehicle arrow = Obj("Arrow", 5).AddComponent<LookAtVehicle>();
		crash.playerArrow = arrow.gameObject;
		arrow.StopPoint = Body(Obj("StopPoint", 0, 40, tag: "StopPoint"), 5, true);
		arrow.PoliceStation = Body(Obj("PoliceStation", 0, -20, tag: "PoliceStation"), 3, true);
		manager.Target = Body(Obj("Target", 0, 55, tag: "Target", active: false), 1);
		manager.Target.AddComponent<Animator>();
		// Both walkers are named Pedestrian, so name lookups find this first one; it walks along z
		// = 2 from x = -6 towards 6, passing 2 units from the player.
		Walker(Obj("Pedestrian", -6, 2, tag: "Peds"), 0.5f, 1.5f, 6, 2);
		Walker(Obj("Pedestrian", 20, 25, tag: "Peds"), 0.5f, 1.5f, 30, 25);
		if (level == 1)
		{
			arrow.Thief = Body(Obj("Thief", 0, 5, tag: "Thief"), 0.5f);
			arrow.Thief.AddComponent<ThiefRun>().runSpeed = 4;
		}
		if (level == 2)
			arrow.Case = Body(Obj("Case", 0, 14, tag: "Case"), 0.5f);
		if (level == 5)
			Walker(Obj("ThiefCar", 0, 70, tag: "ThiefCar"), 1.5f, 2, 0, 300);
	}

	static GameObject Obj(string name, float x = 0, float z = 0, GameObject parent = null, string tag = "Untagged", bool active = true)
	{
		GameObject o = new GameObject(name);
		o.tag = tag;
		o.SetActive(active);
		// Parenting keeps the world position, so the local position is set afterwards; x and z are
		// thus offsets from the parent and y is always 0.
		if (parent != null)
			o.transform.parent = parent.transform;
		o.transform.localPosition = new Vector3(x, 0, z);
		o.transform.localRotation = Quaternion.identity;
		return o;
	}

	static GameObject Body(GameObject o, float radius, bool trigger = false)
	{
		Collider c = o.AddComponent<Collider>();
		c.radius = radius;
		c.isTrigger = trigger;
		return o;
	}

	static void Walker(GameObject o, float radius, float speed, float x, float z)
	{
		Body(o, radius);
		PedestriansAI ai = o.AddComponent<PedestriansAI>();
		// The first waypoint is the given point and the second the walker's own start, so the
		// route runs out and back; it starts facing the first.
		ai.waypoints = new[] { Obj("Waypoint", x, z).transform, Obj("Waypoint", o.transform.position.x, o.transform.position.z).transform };
		o.transform.LookAt(ai.waypoints[0].position);
		ai.speed = speed;
		ai.sensitivity = 0.1f;
		ai.turnSpeed = 180;
		ai.RayCastLength = 5;
		ai.RayCastPosM = Obj("RayCastPosM", 0, radius, o);
		// The side ray origins sit one radius to the -x and +x sides and turn 30 degrees outwards;
		// with radius 0.5, L is at local (-0.5, 0, 0.5).
		ai.RayCastPosL = Obj("RayCastPosL", -radius, radius, o);
		ai.RayCastPosL.transform.Rotate(0, -30, 0);
		ai.RayCastPosR = Obj("RayCastPosR", radius, radius, o);
		ai.RayCastPosR.transform.Rotate(0, 30, 0);
	}
}
