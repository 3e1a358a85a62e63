using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Exposes a UI controller slot for the Inspector; Start and Update are empty.
/// </summary>
public class GunRay : MonoBehaviour {

	public GameObject UIController;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
       
	}

    }
