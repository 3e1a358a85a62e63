using UnityEngine;

public class ThiefRun : MonoBehaviour {

    public float runSpeed;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Moves runSpeed units per second of scaled time.
        transform.Translate(0, 0, runSpeed * Time.deltaTime);

    }
}
