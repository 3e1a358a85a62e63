/*
 * Runs the main menu. Start unlocks level buttons from a saved count, and the button handlers play
 * a click sound and swap the main, garage and vehicles panels. LoadParticularLevel hides the menu,
 * removes banners and loads a scene after a one-second delay.
 */
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class MainMenuController : MonoBehaviour {

	public GameObject MainPanel;

	public GameObject garagePanel;
    public GameObject LoadingSplash;
    public GameObject VehiclesPanel;
    public int MaxLevelsUnlocked;
    public GameObject[] LevelsButton;
    public int vehicleIndex;
    
    public void PrivacyPolicy()
    {
        Application.OpenURL("http://studio.example/privacy.html");
    }
    void Start () {

        Time.timeScale = 1f;
        vehicleIndex = 0;
        // A missing key reads as 0, which leaves every button locked.
        MaxLevelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked");
        Debug.Log(MaxLevelsUnlocked);
        // Enables buttons in order from the first. With a saved value of 3 and five buttons,
        // buttons 0 to 2 become interactable, and the length bound keeps a larger saved value
        // inside the array.
        for (int i = 0; i < MaxLevelsUnlocked && i < LevelsButton.Length; i++)
        {
            LevelsButton[i].GetComponent<Button>().interactable = true;
        }
    }

    void Update () {
	
	}

	public void Play(){

		gameObject.GetComponent<AudioSource>().Play ();
		MainPanel.SetActive (false);
		garagePanel.SetActive (true);
        AlternateAdCall.CallInterstitialAd("LevelSelection");
    }

	public void More(){

		gameObject.GetComponent<AudioSource> ().Play ();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
    }

	

	public void Rate(){
		
		gameObject.GetComponent<AudioSource> ().Play ();

        Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
    }


	public void BackToMainPanel(){
		
		gameObject.GetComponent<AudioSource> ().Play ();
		garagePanel.SetActive (false);
		MainPanel.SetActive (true);
        VehiclesPanel.SetActive(false);
    }

    

    public void LoadParticularLevel(int levelNo)
    {
        Time.timeScale = 1f;
        MainPanel.SetActive(false);
        GssAdSdk.MelrovikAds.destroyBanners();
        StartCoroutine("LoadingLevel", levelNo); 
    }
   IEnumerator LoadingLevel(int lvlNo)
    {
        // WaitForSeconds counts scaled time, so resetting timeScale to 1 beforehand lets this
        // delay finish even if the game was paused.
        yield return new WaitForSeconds(1f);
        LoadingSplash.SetActive(true);
        garagePanel.SetActive(false);
        Application.LoadLevel(lvlNo);

    }
}
