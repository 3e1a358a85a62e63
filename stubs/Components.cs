// Stand-in for the Unity engine's animation, sound, camera and UI components: they keep the values
// the scripts set, so the start can show them. Nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		public void Play() { isPlaying = true; }
	}

	public class AudioListener : Behaviour { }

	public class Camera : Behaviour { }

	public class Sprite : Object { }
}

namespace UnityEngine.UI
{
	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}
}
