// The console start: does the engine's part. It loads the first scene and runs its first frame,
// then reads the player's taps and keys as typed lines (README.md lists them), each but show
// followed by one frame; wait S runs the frames of S seconds.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Boot();
		string line;
		// The loop stops when a script calls Application.Quit, which sets quitRequested, or when
		// the input ends and ReadLine gives null.
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			try
			{
				Run(line);
			}
			catch (Exception e)
			{
				// A failing command, such as "wait" with no number or a name with no active
				// object, prints its message. Its frames are not run, and the loop reads the next
				// line.
				Console.WriteLine("cannot do \"" + line + "\": " + e.Message);
			}
		}
	}

	public static void Boot()
	{
		// Register must come first because Load indexes Engine.scenes. The one frame after Load
		// runs the scripts' Start and first Update.
		Scenes.Register();
		Engine.Load(0);
		Engine.Frame();
	}

	public static void Run(string line)
	{
		// Repeated spaces are dropped. A blank line has no words and does nothing, not even a
		// frame.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return;
		}
		int frames = 1;
		switch (words[0])
		{
			case "wait":
				// Frames are 0.02 s long, so "wait 5" gives 250 frames and "wait 0.1" gives 5; a
				// time under half a frame rounds to 0 frames.
				frames = (int)Math.Round(Number(words[1]) / Engine.frameTime);
				break;
			case "click":
				// The third word is optional; without it, the handler's parameters are built from
				// null.
				Click(words[1], words.Length > 2 ? words[2] : null);
				break;
			case "toggle":
				Toggle toggle = Find(words[1]).GetComponent<Toggle>();
				// Flipping isOn runs the toggle's change listeners, since the setter calls them on
				// every real change.
				toggle.isOn = !toggle.isOn;
				break;
			case "key":
				// The key counts as down only for the frame that follows, since Engine.Frame
				// clears the set at its end.
				Engine.keys.Add(Enum.Parse<KeyCode>(words[1]));
				break;
			case "speed":
				// Targets the first active object tagged Player, which in a race is the chosen
				// bus; with no such object the command fails.
				GameObject.FindGameObjectWithTag("Player").GetComponent<RCC_CarControllerV3>().speed = Number(words[1]);
				break;
			case "enter":
			case "stay":
			case "exit":
				// The command word picks the message: "enter" becomes OnTriggerEnter and "exit"
				// becomes OnTriggerExit. Every script on the first object receives the second
				// object's Collider.
				Find(words[1]).SendMessage("OnTrigger" + char.ToUpper(words[0][0]) + words[0].Substring(1), Find(words[2]).GetComponent<Collider>());
				break;
			case "hit":
				Find(words[1]).SendMessage("OnCollisionEnter", new Collision());
				break;
			case "show":
				Show();
				// Returns before the frame loop, so printing never advances the game.
				return;
			default:
				throw new ArgumentException("no such command");
		}
		for (int i = 0; i < frames; i++)
		{
			Engine.Frame();
		}
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static GameObject Find(string name)
	{
		GameObject o = GameObject.Find(name);
		if (!o)
		{
			throw new ArgumentException("no active object " + name);
		}
		return o;
	}

	/// <summary>
	/// A tap on the button wired to [Script.]Method: the public method of the first active script
	/// that has it.
	/// </summary>
	static void Click(string handler, string arg)
	{
		string[] parts = handler.Split('.');
		string method = parts[parts.Length - 1];
		// Objects are searched in the order they were made, then components in the order they were
		// added, so an unqualified name reaches the earliest script with that public method.
		// "Type.Method" limits the search to scripts whose class has exactly that name.
		MonoBehaviour script = Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>())
			.FirstOrDefault(s => s.enabled && (parts.Length == 1 || s.GetType().Name == parts[0]) && s.GetType().GetMethod(method) != null);
		if (script == null)
		{
			throw new ArgumentException("no active script has " + handler);
		}
		ParameterInfo[] parameters = script.GetType().GetMethod(method).GetParameters();
		// Every parameter is built from the one typed word; a method with no parameters gets an
		// empty array.
		Engine.Call(script, method, parameters.Select(p => Value(p.ParameterType, arg)).ToArray());
	}

	static object Value(Type type, string arg)
	{
		if (type == typeof(GameObject))
		{
			return Find(arg);
		}
		if (typeof(Component).IsAssignableFrom(type))
		{
			// A Component parameter gets the first component of that type on the named object; if
			// there is none, First throws.
			return Find(arg).GetComponents<Component>().First(type.IsInstanceOfType);
		}
		// Other types are parsed with the invariant culture, so "0.5" reads the same everywhere; a
		// word that does not parse fails the command.
		return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
	}

	static void Show()
	{
		Console.WriteLine("scene " + SceneManager.GetActiveScene().name + ", timeScale " + Time.timeScale + ", volume " + AudioListener.volume + ", pause " + AudioListener.pause);
		foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
		{
			Console.WriteLine("  " + o.name + string.Concat(o.GetComponents<Component>().Select(Describe)));
		}
	}

	static string Describe(Component c)
	{
		switch (c)
		{
			case Text text:
				return ", text " + text.text;
			case Slider slider:
				return ", health " + slider.value + " of " + slider.maxValue;
			case Button button:
				return ", interactable " + button.interactable;
			case Toggle toggle:
				return ", isOn " + toggle.isOn;
			case AudioSource audio:
				return ", sound " + (audio.enabled ? "enabled" : "disabled") + (audio.isPlaying ? " playing" : "");
			case Animation animation:
				return animation.isPlaying ? ", animation playing" : "";
			case Renderer renderer:
				return ", texture " + (renderer.material.mainTexture ? renderer.material.mainTexture.name : "none");
			case RCC_CarControllerV3 vehicle:
				return ", speed " + vehicle.speed + ", underSteering " + vehicle.underSteering;
			case Rigidbody body:
				return body.isKinematic ? ", kinematic" : "";
			case Transform transform:
				// Only a forward other than the default (0, 0, 1) is printed, such as the bear's
				// after it has turned.
				return transform.forward.z == 1 ? "" : ", forward " + transform.forward;
			default:
				return "";
		}
	}
}
