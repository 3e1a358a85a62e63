/*
 * While the static shake is positive, Update offsets the local position randomly around the spot
 * saved in Start and lowers shake by decreaseFactor per second; at zero it snaps back.
 */
using UnityEngine;

public class CameraEffects : MonoBehaviour {

	public static float shake;
	public float shakeAmount = 0.3f;
	public float decreaseFactor = 1f;
	Vector3 restPosition;

	void Start () 
	{
		restPosition = transform.localPosition;
	}

	void Update () 
	{
		if (shake > 0)
		{
			transform.localPosition = restPosition + Random.insideUnitSphere * shake * shakeAmount;
			shake -= Time.deltaTime * decreaseFactor;
		}
		else
		{
			shake = 0;
			transform.localPosition = restPosition;
		}
	}
}
