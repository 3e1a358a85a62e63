/*
 * Drives a level's touch interface: button handlers write driving input (gearNo, direction,
 * isBraking) into public fields for other components to read, swap the player between on-foot and
 * vehicle controls and cameras, and toggle the gun and running. While the fire button is held,
 * Update restarts the Shooting coroutine, which casts a ray from RayGunPos and tells the
 * GameManager to start LevelFailed or LevelComplete depending on what it hits. Pausing, completing
 * and failing freeze play through Time.timeScale and mute the two cameras' audio listeners, found
 * by name. BackToMM and RestartRetry set timeScale back to 1, because it carries over into the
 * loaded scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class UIController : MonoBehaviour {

	public float isAccelerate;
	public bool isBraking;

	public GameObject UI_LevelObjective;
	public GameObject UI_PauseButton;
	public GameObject UI_InGame;
	public GameObject UI_PausePanel;
	public GameObject UI_LevelCompletePanel;
	public GameObject UI_LevelFailedPanel;
	public GameObject UI_Camera;
	public GameObject UI_ShootButton;
	public GameObject MainCam;

	/// <summary>
	/// gearNo is 1 while the gas is held, 0 once it is released and -1 for reverse; direction is
	/// -1, 0 or 1 for left, straight or right.
	/// </summary>
	public float gearNo;
	public float direction;
	public int camMode;

	public GameObject ourPlayer;
	public GameObject ourVehicle;
	public GameObject PlayerCam;
	public GameObject VehicleCam;
	public bool inVehicle;

	public GameObject UI_PlayerControls;
	public GameObject UI_VehicleControls;
	public GameObject UI_Joystick;

	/// <summary>
	/// isFiring is true for the 0.25 s that one Shooting run lasts; fireOn is true while the fire
	/// button is held.
	/// </summary>
	public bool isFiring;
	public bool fireOn;	
	/// <summary>
	/// These are static, so they are shared by every instance. isRun keeps its value when a scene
	/// reloads; Start puts the weapon away, as the scene starts with the gun hidden.
	/// </summary>
	public static bool isRun;
	public static bool isWeapon;

	public GameObject CharacterMesh;
	public GameObject GunMesh;
	public GameObject RayGunPos;
	public GameObject fireParticle;
	public GameObject hitParticle;

	public  Sprite GunOff;
	public  Sprite GunOn;
	public  GameObject WeaponOnOff;

	void Awake()
	{
		// Looked up in Awake so it is set before any Start in the scene runs.
		MainCam = GameObject.Find ("Camera");
	}

	void Start () 
	{
		UI_Camera = GameObject.Find ("Camera2");
		isAccelerate = 0;
		isBraking = false;
		isFiring = false;
		isWeapon = false;

		// When the player starts out of reach of the vehicle, its controls stay hidden until
		// EnterDoor shows them.
		if (ourPlayer.GetComponent<CollisionCheck>().allowEnter == false)
		{
			UI_VehicleControls.SetActive (false);
		}

		// The objective text is picked by scene index; a scene outside 1 to 5 keeps whatever text
		// the object already has.
		if (Application.loadedLevel == 5) {
			GameObject.Find ("Objecti").GetComponent<Text>().text = "Kill the Man in Black Suit";
		}
		if (Application.loadedLevel == 4) {
			GameObject.Find ("Objecti").GetComponent<Text>().text = "Kill the Guy standing near MailBox";
		}
		if (Application.loadedLevel == 3) {
			GameObject.Find ("Objecti").GetComponent<Text>().text = "Kill the Guy Standing by the Tree";
		}
		if (Application.loadedLevel == 2) {
			GameObject.Find ("Objecti").GetComponent<Text>().text = "Kill the Man near Phone Boot";
		}
		if (Application.loadedLevel == 1) {
			GameObject.Find ("Objecti").GetComponent<Text>().text = "Kill the Man at Street B1146";	
		}

		// EnterDoor parents the player to whichever tagged object this returns.
		ourVehicle = GameObject.FindGameObjectWithTag ("Vehicle");
		GssAdSdk.MelrovikAds.destroyBanners ();
	}

	void Update () 
	{
		// Shooting is restarted as soon as the last run ends, so holding fire shoots once every
		// 0.25 seconds of scaled time.
		if (fireOn == true && isFiring == false) {
			StartCoroutine("Shooting");
		} 
	}

	public void PauseGame()
	{
		Debug.Log("PauseGame");
		// The check keeps a second call from showing the interstitial again while the game is
		// already paused.
		if (Time.timeScale != 0) {
			Time.timeScale = 0;
			UI_PausePanel.SetActive(true);
			if (GameObject.Find("Camera_Character") != null) {
				GameObject.Find ("Camera_Character").GetComponent<AudioListener>().enabled = false;
			}
			if (GameObject.Find("Camera_Vehicle") != null) {
				GameObject.Find ("Camera_Vehicle").GetComponent<AudioListener>().enabled = false;
			}
			AlternateAdCall.CallInterstitialAd("Pause");
		}
	}

	public void ResumeGame2()
	{
		if (Time.timeScale == 0) {
			Time.timeScale = 1;
			UI_PausePanel.SetActive(false);
			if (GameObject.Find("Camera_Character") != null) {
				GameObject.Find ("Camera_Character").GetComponent<AudioListener>().enabled = true;
			}
			if (GameObject.Find("Camera_Vehicle") != null) {
				GameObject.Find ("Camera_Vehicle").GetComponent<AudioListener>().enabled = true;
			}
		}
	}

	public void BackToMM()
	{
		Application.LoadLevel (0);
		// Loading a scene does not reset timeScale, so it is set to 1 here; otherwise a paused
		// game would open the new scene frozen.
		Time.timeScale = 1;
	}

	public void RestartRetry()
	{
		Application.LoadLevel(Application.loadedLevel);
		Time.timeScale = 1;
	}

	public void ResumeGame()
	{
		Time.timeScale = 1;
		UI_InGame.SetActive (true);
		UI_PausePanel.SetActive (false);
		// Unlike ResumeGame2, this sets timeScale without checking it, shrinks the pause panel to
		// half scale and leaves the audio listeners as they are.
		UI_PausePanel.GetComponent<RectTransform>().localScale = new Vector3(0.5f,0.5f,0.5f);
		UI_PauseButton.SetActive (true);
		UI_Camera.SetActive (true);
	}

	public void LevelComplete()
	{
		UI_InGame.SetActive (false);
		UI_PauseButton.SetActive (false);
		UI_LevelCompletePanel.SetActive (true);
		if (GameObject.Find("Camera_Character") != null) {
			GameObject.Find ("Camera_Character").GetComponent<AudioListener>().enabled = false;
		}
		if (GameObject.Find("Camera_Vehicle") != null) {
			GameObject.Find ("Camera_Vehicle").GetComponent<AudioListener>().enabled = false;
		}
		Time.timeScale = 0;
		// This stores the index of the next scene, and never lowers it. Clearing scene 3 stores 4.
		if (Application.loadedLevel + 1 > PlayerPrefs.GetInt ("LevelsUnlocked")) {
			PlayerPrefs.SetInt ("LevelsUnlocked", Application.loadedLevel + 1);
		}
		GameObject.Find ("UnityAds").SendMessage ("ShowUnityVideo");
	}

	public void LevelFailed()
	{
		if (GameObject.Find("Camera_Character") != null) {
			GameObject.Find ("Camera_Character").GetComponent<AudioListener>().enabled = false;
		}
		if (GameObject.Find("Camera_Vehicle") != null) {
			GameObject.Find ("Camera_Vehicle").GetComponent<AudioListener>().enabled = false;
		}

		UI_InGame.SetActive (false);
		UI_PauseButton.SetActive (false);
		UI_LevelFailedPanel.SetActive (true);
		Time.timeScale = 0;
		GameObject.Find ("UnityAds").SendMessage ("ShowUnityVideo");
	}

	public void LoadNextLevel()
	{
		// Scene 5 is the last level; after it, play goes to scene 0, the scene BackToMM also
		// loads.
		if(Application.loadedLevel == 5) {
			Application.LoadLevel(0);
		} else {
			Application.LoadLevel(Application.loadedLevel + 1);
		}
	}

	public void HitGasDown()
	{
		gearNo = 1f;
	}

	public void HitGasUp()
	{
		gearNo = 0f;
	}

	public void Gear_Reverse()
	{
		gearNo = -1;
	}

	public void MoveLeft()
	{
		direction = -1;
	}

	public void MoveRight()
	{
		direction = 1;
	}

	public void MoveStraight()
	{
		direction = 0;
	}

	public void isBrake(bool brake)
	{
		isBraking = brake;
	}

	public void EnterDoor()
	{
		// allowEnter comes from CollisionCheck; clearing it after entering sends the next press to
		// the exit branch.
		if(ourPlayer.GetComponent<CollisionCheck>().allowEnter == true)
		{
			ourPlayer.gameObject.SetActive(false);
			ourPlayer.transform.parent = ourVehicle.transform;
			PlayerCam.gameObject.SetActive(false);
			VehicleCam.gameObject.SetActive(true);
			inVehicle = true;
			ourPlayer.GetComponent<CollisionCheck>().allowEnter = false;
			UI_VehicleControls.SetActive(true);
			UI_PlayerControls.SetActive(false);
			UI_Joystick.SetActive(false);
		}
		else if(inVehicle == true && ourPlayer.GetComponent<CollisionCheck>().allowEnter == false)
		{
			// The player is unparented before it is reactivated, so it reappears at its spot
			// relative to where the vehicle now is.
			ourPlayer.transform.parent = null;
			ourPlayer.gameObject.SetActive(true);
			PlayerCam.gameObject.SetActive(true);
			VehicleCam.gameObject.SetActive(false);
			inVehicle = false;
			UI_VehicleControls.SetActive(false);
			UI_PlayerControls.SetActive(true);
			UI_Joystick.SetActive(true);
		}
	}

	public void FiringOn()
	{
		// Firing needs the gun out and the shoot button enabled; WeaponTrigger sets both together.
		if (isWeapon && UI_ShootButton.GetComponent<Button>().interactable == true) {
			fireOn = true;
			CharacterMesh.GetComponent<Animator> ().SetBool ("FireOn", true);
		}
	}

	public void FiringOff()
	{
		fireOn = false;
		// Stopping by name works because Update starts the coroutine by name. Clearing isFiring
		// lets the next press fire at once instead of waiting out the 0.25 s.
		StopCoroutine ("Shooting");
		isFiring = false;
		CharacterMesh.GetComponent<Animator> ().SetBool ("FireOn", false);
	}

	public void RunTrigger()
	{
		if (isRun == false) {
			isRun = true;
		} else if (isRun == true) {
			isRun = false;
		}
	}

	public void WeaponTrigger()
	{
		if(isWeapon == false)
		{
			isWeapon = true;
			GunMesh.SetActive(true);
			UI_ShootButton.GetComponent<Button>().interactable = true;
			WeaponOnOff.GetComponent<Image>().sprite = GunOn;

		}
		else if(isWeapon == true)
		{
			isWeapon = false;
			GunMesh.SetActive(false);
			UI_ShootButton.GetComponent<Button>().interactable = false;
			WeaponOnOff.GetComponent<Image>().sprite = GunOff;
		}
	}

	public IEnumerator Shooting()
	{
		isFiring = true;
		RaycastHit hit;
		// Each shot plays this object's AudioSource, spawns the muzzle effect and sets the shared
		// camera shake before the ray is cast.
		gameObject.GetComponent<AudioSource> ().Play ();
		Instantiate (fireParticle, RayGunPos.transform.position, RayGunPos.transform.rotation);
		CameraEffects.shake = 1;
		// The ray reaches 100 units along RayGunPos's forward axis, and only the first collider it
		// hits counts.
		if (Physics.Raycast (RayGunPos.transform.position, RayGunPos.transform.forward, out hit, 100) && isFiring == true) {
			Debug.Log("Hitting");	
			// Hitting a Peds object fails the level; hitting a Target plays its death animation
			// and completes the level. Both start as coroutines on the object named GameManager.
			if(hit.transform.gameObject.tag == "Peds")
			{
				GameObject.Find("GameManager").GetComponent<GameManager>().StartCoroutine("LevelFailed");
			}

			if(hit.transform.gameObject.tag == "Target")
			{
				hit.transform.gameObject.GetComponent<Animator> ().SetBool ("death", true);
				GameObject.Find("GameManager").GetComponent<GameManager>().StartCoroutine("LevelComplete");
			}
			Debug.DrawRay (RayGunPos.transform.position, RayGunPos.transform.forward,Color.red);
			// The hit effect is turned so that its up axis lies along the surface normal.
			Instantiate (hitParticle, hit.point, Quaternion.FromToRotation (Vector3.up, hit.normal));
		}
		// WaitForSeconds uses scaled time, so while timeScale is 0 the run does not end and
		// isFiring stays true.
		yield return new WaitForSeconds (0.25f);
		isFiring = false;
	}

}
