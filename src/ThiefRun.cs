using UnityEngine;

public class ThiefRun : MonoBehaviour {

    public float runSpeed;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Moves runSpeed times fixedDeltaTime on each frame, so distance grows with frame rate.
        transform.Translate(0, 0, runSpeed * Time.fixedDeltaTime);

    }
}
