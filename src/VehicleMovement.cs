using UnityEngine;

public class VehicleMovement : MonoBehaviour {
    public float TopSpeed;
    public float Acceleration;
    public float TurnSpeed;
    UIController controls;
    GameManager manager;

    void Start()
	{
        controls = GameObject.Find("UIController").GetComponent<UIController>();
        manager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    void FixedUpdate()
	{
        // Speed is signed along the vehicle's facing: above 0 forward, below 0 in reverse.
        float speed = Vector3.Dot(gameObject.rigidbody.velocity, transform.forward);
        if (manager.isParked)
        {
            speed = 0;
        }
        else if (controls.isBraking)
        {
            speed = Mathf.MoveTowards(speed, 0, 4 * Acceleration * Time.deltaTime);
        }
        else if (controls.gearNo != 0)
        {
            speed = Mathf.Clamp(speed + controls.gearNo * Acceleration * Time.deltaTime, -TopSpeed, TopSpeed);
        }
        else
        {
            speed = Mathf.MoveTowards(speed, 0, Acceleration / 2 * Time.deltaTime);
        }
        // Steering turns the vehicle in proportion to its speed, so it turns only while it moves.
        transform.Rotate(0, controls.direction * TurnSpeed * Time.deltaTime * speed / TopSpeed, 0);
        gameObject.rigidbody.velocity = transform.forward * speed;
    }
}
