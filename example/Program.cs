/*
 * Drives the game from text commands, one per line, with no screen. Start registers the scene
 * builders (menu at index 0, levels 1 to 5), loads the menu and runs one frame so its scripts are
 * started; Run then maps press, hold, release, stick, wait and look onto method calls, input
 * state, 0.02 s frames and printed state.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
			Run(line);
	}

	public static void Start()
	{
		SceneManager.builders[0] = Scenes.Menu;
		for (int level = 1; level <= 5; level++)
		{
			// Each lambda needs its own copy; the shared loop variable would end at 6, and every
			// builder would then build level 6.
			int n = level;
			SceneManager.builders[n] = () => Scenes.Level(n);
		}
		Input.held.Clear();
		Engine.Load(0);
		Engine.Frame();
	}

	public static void Run(string line)
	{
		// A blank line leaves verb empty and is ignored; stick and wait parse numbers with the
		// invariant culture, and "wait 1.1" runs Round(1.1 / 0.02) = 55 frames.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string verb = w.Length > 0 ? w[0] : "";
		if (verb == "press" && w.Length >= 3)
			Press(w[1], w[2], w.Length > 3 ? w[3] : null);
		else if (verb == "hold" && w.Length == 2)
			Input.held.Add(w[1]);
		else if (verb == "release" && w.Length == 2)
			Input.held.Remove(w[1]);
		else if (verb == "stick" && w.Length == 3 && float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
			FindAny("CONTROL-FREAK")?.GetComponent<TouchController>().axes[w[1]] = value;
		else if (verb == "wait" && w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
			for (int i = 0; i < Math.Round(seconds / 0.02f); i++)
				Engine.Frame();
		else if (verb == "look" && w.Length == 1)
			Console.WriteLine("level " + Application.loadedLevel + ", timeScale " + Time.timeScale + ": " + string.Join(", ", Engine.objects.Where(o => o.activeInHierarchy)));
		else if (verb == "look" && w.Length == 2)
			Look(FindAny(w[1]));
		else if (verb != "")
			Console.WriteLine("can't follow: " + line);
	}

	static GameObject FindAny(string name)
	{
		// Unlike GameObject.Find, this also finds inactive objects; with duplicate names the one
		// created first wins.
		GameObject o = Engine.objects.Find(x => x.name == name);
		if (o == null)
			Console.WriteLine("no object " + name);
		return o;
	}

	static void Press(string name, string method, string arg)
	{
		GameObject o = GameObject.Find(name);
		// Press reaches only active objects, through GameObject.Find, and uses the first script
		// whose type has a public method of that name.
		MonoBehaviour script = o?.GetComponents<MonoBehaviour>().FirstOrDefault(s => s.GetType().GetMethod(method) != null);
		if (script == null)
		{
			Console.WriteLine("no button " + name + " " + method);
			return;
		}
		MethodInfo m = script.GetType().GetMethod(method);
		try
		{
			ParameterInfo[] p = m.GetParameters();
			// A parameterless method ignores arg; otherwise arg is converted to the first
			// parameter's type, so "isBrake true" passes a bool, and a malformed arg, or a missing
			// one for a value type, ends in the "can't press" branch.
			m.Invoke(script, p.Length == 0 ? null : new[] { Convert.ChangeType(arg, p[0].ParameterType, CultureInfo.InvariantCulture) });
		}
		catch (TargetInvocationException e)
		{
			// An exception thrown inside the pressed method is printed through Engine.Report and
			// the run goes on.
			Engine.Report(e.InnerException);
		}
		catch (Exception e) when (e is FormatException || e is ArgumentNullException || e is InvalidCastException)
		{
			Console.WriteLine("can't press " + name + " " + method + " with " + arg);
		}
	}

	static void Look(GameObject o)
	{
		if (o == null)
			return;
		Console.WriteLine(o.name + (o.activeInHierarchy ? " active" : " inactive") + " at " + o.transform.position + " facing " + o.transform.forward);
		foreach (Component c in o.GetComponents<Component>())
			Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).Select(f => f.Name + "=" + Show(f.GetValue(c)))));
	}

	static string Show(object value)
	{
		// Strings are enumerable too and are excluded so they print whole rather than as a list of
		// characters.
		if (value is IEnumerable items && !(value is string))
			return "[" + string.Join(", ", items.Cast<object>()) + "]";
		return value == null ? "null" : value.ToString();
	}
}
