/*
 * Walks a pedestrian around a loop of waypoints and turns it away from other pedestrians and the
 * player seen by its side raycasts. Each frame it steers by the right ray, then the left ray, and
 * then steps forward along its own z axis. Getting within 0.5 units of a waypoint moves on to the
 * next one.
 */
using UnityEngine;

public class PedestriansAI : MonoBehaviour {

    public Transform[] waypoints;
    public int waypointID;
    public float speed;
    public float sensitivity;
    public float turnSpeed;
    public GameObject RayCastPosM;
    public GameObject RayCastPosL;
    public GameObject RayCastPosR;
    public float RayCastLength;

    // Use this for initialization
    void Start () {
       
	}
	
	// Update is called once per frame
	void Update () {

        // The wrap runs before indexing, so the increment below can leave waypointID equal to the
        // length for one frame without going out of range.
        if (waypointID == waypoints.GetLength(0))
        {
            waypointID = 0;
        }

        if (Vector3.Distance(waypoints[waypointID].transform.position, transform.position) > 0.5f)
        {
            Vector3 distance = waypoints[waypointID].transform.position - transform.position;
            RaycastHit hit;
            if (Physics.Raycast(RayCastPosR.transform.position, RayCastPosR.transform.forward, out hit, RayCastLength))
            {
                if (hit.transform.gameObject.tag == "Peds" || hit.transform.gameObject.tag == "Player")
                {
                    Debug.DrawRay(RayCastPosM.transform.position, RayCastPosM.transform.forward, Color.red);
                    // A Peds or Player hit on the right yaws left at turnSpeed degrees per second;
                    // at 90 and a 0.02 s frame that is 1.8 degrees. A hit with any other tag
                    // neither turns nor steers.
                    transform.Rotate(0, -turnSpeed * Time.deltaTime, 0);
                }

            }

            else
            {
                transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.LookRotation(distance), sensitivity);
            }

            if (Physics.Raycast(RayCastPosL.transform.position, RayCastPosL.transform.forward, out hit, RayCastLength))
            {
                if (hit.transform.gameObject.tag == "Peds" || hit.transform.gameObject.tag == "Player")
                {
                    Debug.DrawRay(RayCastPosM.transform.position, RayCastPosM.transform.forward, Color.red);
                    transform.Rotate(0, turnSpeed * Time.deltaTime, 0);
                }
                
            }
            else
            {
                // Both rays can steer in the same frame; this one blends by a fixed 0.1 rather
                // than sensitivity.
                transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.LookRotation(distance), 0.1f);
            }
            gameObject.transform.Translate(0, 0, speed * Time.deltaTime);
        }
       
        else
        {
            waypointID += 1;
        }

         
    }
}
