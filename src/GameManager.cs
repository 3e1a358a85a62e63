using UnityEngine;
using System.Collections;

/// <summary>
/// Game manager.
/// </summary>
public class GameManager : MonoBehaviour {

    /// <summary>
    /// Start overwrites this with the scene object named "UIController"; LevelComplete and
    /// LevelFailed call its UIController component.
    /// </summary>
    public GameObject UIController;
    public Vector3 SpawnPosition;
    public float SpawnAngle;
    public GameObject[] Vehicles;
    public bool isParked;
    /// <summary>
    /// Countdown in seconds, lowered by LevelTimer each frame while allowTimer is true.
    /// </summary>
    public float Level_clockTime;
    public bool allowTimer;
    public GameObject Target;
    public int vehicleIndex;


    void Start () {
	// LevelComplete and LevelFailed leave the time scale at 0, so it is set back to 1 here.
	Time.timeScale = 1;
	vehicleIndex = PlayerPrefs.GetInt("VehicleNo");
	for (int i = 0; i < Vehicles.Length; i++) {
	}
	// Stores the highest level index reached, e.g. loading level 4 with 3 stored sets it to 4.
	if (Application.loadedLevel > PlayerPrefs.GetInt("LevelsUnlocked")) {
		PlayerPrefs.SetInt("LevelsUnlocked", Application.loadedLevel);
		Debug.Log(PlayerPrefs.GetInt("LevelsUnlocked"));
	}
		
	UIController = GameObject.Find("UIController");
	StartCoroutine("GameInitializing");
    }
    public IEnumerator GameInitializing() {
	// isParked turns false after 3 seconds, and the timer starts 1 second later.
	yield return new WaitForSeconds(3);
	isParked = false;
	yield return new WaitForSeconds(1);
	allowTimer = true;
    }
    public IEnumerator LevelComplete() {
	CameraEffects.shake = 0F;
	GameObject.Find("CameraRPlayer").SetActive(false);
	yield return new WaitForSeconds(3);
	isParked = true;
	this.UIController.GetComponent<UIController>().LevelComplete();
	// Time is frozen only after the wait, because WaitForSeconds would not finish at time scale 0.
	Time.timeScale = 0;
    }
    public IEnumerator LevelFailed() {
	CameraEffects.shake = 0;
	GameObject.Find("CameraRPlayer").SetActive(false);
	allowTimer = false;
	yield return new WaitForSeconds(2);
	this.UIController.GetComponent<UIController>().LevelFailed();
	Time.timeScale = 0;
    }
    public void LevelTimer() {
	int seconds;
	int minutes;
		
	if (this.Level_clockTime > 0f) {
		this.Level_clockTime -= Time.deltaTime;
	}
	// The cast comes before % and /, so 125.7 gives 2 minutes and 5 seconds.
	seconds = (int)this.Level_clockTime % 60;
	minutes = (int)this.Level_clockTime / 60;
    }
    void Update() {
	if (this.allowTimer) {
		this.LevelTimer();
		// The timer counts as expired below 1 second, and clearing allowTimer makes LevelFailed
		// start only once.
		if (this.Level_clockTime < 1f) {
			StartCoroutine("LevelFailed");
			this.allowTimer = false;
		}
	}
    }
}
