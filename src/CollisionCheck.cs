/*
 * Enables the door button while a Vehicle-tagged collider is inside this trigger, and starts the
 * GameManager's LevelComplete coroutine when a Thief or Case enters, deactivating the Thief first.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollisionCheck : MonoBehaviour {

# region Variables
	public GameObject VehicleCam;
	public GameObject Vehicle;
	public GameObject CharacterCam;
	public GameObject DoorUI;


	/// <summary>
	/// Mirrors the door button's interactable state: set on Vehicle entry, cleared on Vehicle exit
	/// and in Start.
	/// </summary>
	public bool allowEnter;
# endregion

	void Start () 
	{
		allowEnter = false;
	}

	void Update () 
	{
		
	}
	
	void OnTriggerEnter(Collider collider)
	{
		if(collider.gameObject.tag == "Vehicle")
		{
			allowEnter = true;
			DoorUI.GetComponent<Button>().interactable = true;
		}
		if(collider.gameObject.tag == "Thief")
		{
			collider.gameObject.SetActive(false);
			// The GameManager is looked up by object name on each hit.
			GameObject.Find("GameManager").GetComponent<GameManager>().StartCoroutine("LevelComplete");
		}
		if(collider.gameObject.tag == "Case")
		{
			GameObject.Find ("GameManager").GetComponent<GameManager>().StartCoroutine("LevelComplete");
		}
	}

	void OnTriggerExit(Collider collider)
	{
		if(collider.gameObject.tag == "Vehicle")
		{
			allowEnter = false;
			DoorUI.GetComponent<Button>().interactable = false;

		}
	}
}
