/*
 * Vehicle behaviour that starts with the player camera off and acts on physics contacts: stopping
 * at a StopPoint in scenes 1–5 shows the GameManager's Target, turns on the player camera and
 * hides the arrow, once. Stopping at the PoliceStation, or hitting the ThiefCar in scene 5, starts
 * LevelComplete.
 */
using UnityEngine;

public class VehicleCollision : MonoBehaviour {

	public bool triggerOnce;
	public GameObject ourPlayer;
	public GameObject playerArrow;

	// Use this for initialization
	void Start () {

		ourPlayer.GetComponent<Camera>().enabled = false;
		triggerOnce = false;

	}
	
	void Update () {



			
	}

	void OnTriggerStay(Collider collider)
	{

		if(collider.gameObject.tag == "StopPoint")
		{
			// OnTriggerStay fires every physics step, so triggerOnce keeps this block from
			// rerunning while the vehicle stays stopped inside.
			if(gameObject.rigidbody.velocity.magnitude < 2 && triggerOnce == false)
			{
				if(Application.loadedLevel == 1 || Application.loadedLevel == 2 || Application.loadedLevel == 3 || Application.loadedLevel == 4 || Application.loadedLevel == 5)
				{

					GameObject.Find("GameManager").GetComponent<GameManager>().Target.SetActive(true);
					ourPlayer.GetComponent<Camera>().enabled = true;
					playerArrow.SetActive(false);
					
					triggerOnce = true;
				}
			}
		}

		if (collider.gameObject.tag == "PoliceStation") {
			// The LevelComplete lookup keeps repeated trigger steps from starting the coroutine
			// again once such an object exists.
			if (gameObject.rigidbody.velocity.magnitude < 1 && GameObject.Find("LevelComplete") == null) {
				GameObject.Find("GameManager").GetComponent<GameManager>().StartCoroutine("LevelComplete");

			}
		
		}


	}
	
	void OnCollisionEnter (Collision collision)
	{
		if (Application.loadedLevel == 5 && collision.gameObject.tag == "ThiefCar") {
			GameObject.Find("GameManager").GetComponent<GameManager>().StartCoroutine("LevelComplete");
			// Turning off the thief car's collider stops later hits from starting LevelComplete
			// again.
			collision.gameObject.collider.enabled = false;
			collision.gameObject.GetComponent<PedestriansAI>().enabled = false;
		}


	}

}
