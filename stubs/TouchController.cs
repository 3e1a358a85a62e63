// Stand-in for the on-screen joystick plugin that CustomMovement finds on "CONTROL-FREAK". There is no
// touch screen here: each axis holds the value that the start last set for it.
using System.Collections.Generic;
using UnityEngine;

public class TouchController : MonoBehaviour
{
	public Dictionary<string, float> axes = new Dictionary<string, float>();

	public float GetAxis(string name) { float value; axes.TryGetValue(name, out value); return value; }
}
