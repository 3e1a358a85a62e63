// Stand-in for the Unity engine: scene objects and components, the frame loop that calls the scripts,
// coroutines, time, scenes and saved settings, all on plain data. No renderer, no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		/// <summary>
		/// Gives just the name here; Unity's ToString adds the type in brackets.
		/// </summary>
		public override string ToString() { return name; }

		/// <summary>
		/// Copies only the object's own components, shallowly, and none of its children; Unity's
		/// Instantiate clones the whole hierarchy.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.tag = original.tag;
			foreach (Component c in original.components)
				if (!(c is Transform))
				{
					Component k = (Component)c.MemberwiseClone();
					k.gameObject = copy;
					copy.components.Add(k);
				}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public override string ToString() { return gameObject.name; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(string methodName) { StartCoroutine(methodName, null); }

		public void StartCoroutine(string methodName, object value)
		{
			MethodInfo m = GetType().GetMethod(methodName, Engine.Any);
			Engine.Routine r = new Engine.Routine { owner = this, name = methodName };
			r.body = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			Engine.routines.Add(r);
			Engine.Advance(r);
		}

		public void StopCoroutine(string methodName) { Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName); }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Only flips the flag: no OnEnable or OnDisable is called, unlike Unity.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		/// <summary>
		/// Awake waits for the next Engine.Frame here; Unity calls Awake inside AddComponent when
		/// the object is active.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }
		public void SendMessage(string methodName) { Engine.Send(this, methodName); }

		public static GameObject Find(string name) { return Engine.objects.Find(o => o.name == name && o.activeInHierarchy); }
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy); }
	}

	public class Transform : Component
	{
		Vector3 local;
		Quaternion localRot = Quaternion.identity;
		Transform up;

		public Vector3 localPosition { get { return local; } set { local = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 position
		{
			get { return up == null ? local : up.position + up.rotation * local; }
			set { local = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position); }
		}

		public Quaternion rotation
		{
			get { return up == null ? localRot : up.rotation * localRot; }
			set { localRot = up == null ? value : Quaternion.Inverse(up.rotation) * value; }
		}

		public Transform parent
		{
			get { return up; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				up = value;
				position = p;
				rotation = r;
			}
		}

		public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }
		public void Rotate(float x, float y, float z) { localRot = localRot * Quaternion.Euler(x, y, z); }
		public void LookAt(Vector3 point) { rotation = Quaternion.LookRotation(point - position); }
	}

	public class RectTransform : Transform
	{
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime, fixedDeltaTime = 0.02f, time;
	}

	public static class Application
	{
		public static int loadedLevel;
		internal static int pendingLevel = -1;

		public static void LoadLevel(int index) { pendingLevel = index; }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		/// <summary>
		/// Values live only in memory for this process; Unity keeps PlayerPrefs between runs.
		/// </summary>
		public static int GetInt(string key) { int value; ints.TryGetValue(key, out value); return value; }
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		/// <summary>
		/// Draws nothing; Unity draws the ray in the editor's Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Input
	{
		public static HashSet<string> held = new HashSet<string>();

		public static bool GetKey(string name) { return held.Contains(name); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do v = new Vector3(random.NextSingle() * 2 - 1, random.NextSingle() * 2 - 1, random.NextSingle() * 2 - 1);
				while (v.magnitude > 1);
				return v;
			}
		}
	}

	public static class Engine
	{
		internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal class Routine { public MonoBehaviour owner; public string name; public IEnumerator body; public float until; public int frame; }

		public static List<GameObject> objects = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		static HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();
		static int frameCount;

		public static void Load(int level)
		{
			objects.Clear();
			routines.Clear();
			awoken.Clear();
			started.Clear();
			Physics.contacts.Clear();
			Application.loadedLevel = level;
			SceneManager.builders[level]();
		}

		public static void Frame()
		{
			frameCount++;
			// Every frame lasts a fixed 0.02 s times timeScale and runs FixedUpdate once; in Unity
			// frame time varies and FixedUpdate runs zero or more times a frame.
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour s in Live<MonoBehaviour>())
				if (awoken.Add(s))
					Call(s, "Awake");
			foreach (MonoBehaviour s in Live<MonoBehaviour>())
				if (s.enabled && started.Add(s))
					Call(s, "Start");
			// Coroutines resume here, before FixedUpdate and Update; Unity resumes yield null and
			// WaitForSeconds after Update.
			foreach (Routine r in routines.ToArray())
				if (routines.Contains(r) && frameCount > r.frame && Time.time >= r.until)
					Advance(r);
			if (Time.timeScale > 0)
			{
				foreach (MonoBehaviour s in Live<MonoBehaviour>())
					if (s.enabled && started.Contains(s))
						Call(s, "FixedUpdate");
				Physics.Step();
			}
			foreach (MonoBehaviour s in Live<MonoBehaviour>())
				if (s.enabled && started.Contains(s))
					Call(s, "Update");
			int level = Application.pendingLevel;
			Application.pendingLevel = -1;
			if (level >= 0)
				Load(level);
		}

		internal static List<T> Live<T>() { return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList(); }

		static void Call(MonoBehaviour s, string method)
		{
			if (s.gameObject.activeInHierarchy)
				Invoke(s, method);
		}

		internal static void Send(GameObject o, string method, params object[] args)
		{
			foreach (MonoBehaviour s in o.GetComponents<MonoBehaviour>())
				Invoke(s, method, args);
		}

		static void Invoke(MonoBehaviour s, string method, params object[] args)
		{
			MethodInfo m = s.GetType().GetMethod(method, Any);
			try
			{
				m?.Invoke(s, m.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
		}

		internal static void Advance(Routine r)
		{
			r.frame = frameCount;
			try
			{
				if (r.body.MoveNext())
				{
					WaitForSeconds wait = r.body.Current as WaitForSeconds;
					r.until = wait == null ? 0 : Time.time + wait.seconds;
					return;
				}
			}
			catch (Exception e)
			{
				Report(e);
			}
			routines.Remove(r);
		}

		public static void Report(Exception e)
		{
			Console.WriteLine(e.GetType().Name + ": " + e.Message);
			Console.WriteLine(e.StackTrace?.Split('\n')[0].Trim());
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static Dictionary<int, Action> builders = new Dictionary<int, Action>();
	}
}
