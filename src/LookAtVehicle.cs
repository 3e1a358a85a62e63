/*
 * Turns this object each physics step to face a scene target, chosen by whether objects named
 * Camera and Thief exist and by the loaded scene index. The checks below run one after another
 * with no else, so when several match in one step, the last LookAt call sets the final facing.
 */
using UnityEngine;
using UnityEngine.UI;

public class LookAtVehicle : MonoBehaviour {

    public GameObject objectives;
    public GameObject Thief;
    public GameObject Case;
    public GameObject StopPoint;
    public GameObject PoliceStation;
    
    // Use this for initialization
    void Start () {

        // Replaces any Inspector value with the first object tagged Vehicle, so every later facing
        // call on objectives aims at that object.
        objectives = GameObject.FindGameObjectWithTag("Vehicle");

        
    }
	
	// Update is called once per frame
	void FixedUpdate () {

        if(GameObject.Find("Camera") != null && GameObject.Find("Thief") == null)
        {
           
            transform.LookAt(objectives.transform.position);
                      
        }

        // This tests for the thief by name but faces the Thief field, so the two can be different
        // objects. In scenes 2 to 5, a later block overrides this facing while Camera exists.
        // Elsewhere, the next check overrides it when Camera is missing.
        if (GameObject.Find("Thief") != null)
        {
            transform.LookAt(Thief.transform.position);
        }
        if(Application.loadedLevel != 2 && GameObject.Find("Camera") == null)
        {
            transform.LookAt(StopPoint.transform.position);
        }
        if (Application.loadedLevel == 2)
        {

            if (GameObject.Find("Camera") != null)
            {
                transform.LookAt(objectives.transform.position);
            }
            if (GameObject.Find("Camera") == null)
            {
                transform.LookAt(StopPoint.transform.position);
            }

        }
     
        if (Application.loadedLevel == 3 )
        {
            if(GameObject.Find("Camera") != null)
            {
                transform.LookAt(objectives.transform.position);
            }
            if (GameObject.Find("Camera") == null)
            {
                transform.LookAt(StopPoint.transform.position);
            }
            
        }
        if (Application.loadedLevel == 4 )
        {
            if (GameObject.Find("Camera") != null)
            {
                transform.LookAt(objectives.transform.position);
            }
            if (GameObject.Find("Camera") == null)
            {
                transform.LookAt(StopPoint.transform.position);
            }
        }
        if (Application.loadedLevel == 5)
        {
            if (GameObject.Find("Camera") != null)
            {
                transform.LookAt(objectives.transform.position);
            }
            if (GameObject.Find("Camera") == null)
            {
                transform.LookAt(StopPoint.transform.position);
            }
        }
    }
}
