using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UIMenu;
using UnityEngine;
using UnityEngine.StandIn;

// Does Unity's part for the game: starts the first scene, runs a bounded number of frames (the first argument,
// default 600), then takes the user's taps and typing as commands on standard input, one a line, until the input
// ends; then it quits as Unity does and prints the scenes loaded and the FSM states entered.
public static class Program
{
	// Frames that run after a tap or a typing, for the game to answer (answer N sets them).
	static int AnswerFrames = 60;

	static Boot boot;
	static bool failed;

	public static int Main(string[] args)
	{
		int frames = 600;
		if (args.Length > 0 && !int.TryParse(args[0], out frames))
		{
			Console.Error.WriteLine("usage: player [frames] < commands");
			return 2;
		}
		boot = new Boot(Console.WriteLine);
		boot.Start();
		boot.Run(frames);
		if (boot.Missing != null)
			return 1;
		for (string line = Console.In.ReadLine(); line != null && !Host.QuitRequested; line = Console.In.ReadLine())
			Command(line.Trim());
		// The user leaves: the game is paused, then quits, as on the device.
		Host.SendToAll("OnApplicationPause", true);
		Host.SendToAll("OnApplicationQuit", null);
		Console.WriteLine("player: ran " + Time.frameCount + " frames, states: " + string.Join(" -> ", boot.States));
		return Host.LastException == null && !failed ? 0 : 1;
	}

	// press PATH HANDLER [ARG] | set PATH [VALUE] | frames N | answer N | show | swipe PATH DX DY [N [X Y]] | # comment
	static void Command(string line)
	{
		if (line.Length == 0 || line.StartsWith("#"))
			return;
		string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		int count;
		if (words[0] == "press" && words.Length >= 3)
		{
			string[] rest = words[2].Split(new[] { ' ' }, 2);
			Press(words[1], rest[0], rest.Length > 1 ? rest[1] : null);
		}
		else if (words[0] == "set" && words.Length >= 2)
			Set(words[1], words.Length == 3 ? words[2] : string.Empty);
		else if (words[0] == "frames" && words.Length == 2 && int.TryParse(words[1], out count))
			boot.Run(count);
		else if (words[0] == "answer" && words.Length == 2 && int.TryParse(words[1], out count))
			AnswerFrames = count;
		else if (words[0] == "show" && words.Length == 1)
			Show();
		else if (words[0] == "swipe" && words.Length == 3)
			Swipe(words[1], words[2].Split(' ').Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray());
		else
			Fail("unknown command: " + line);
	}

	// A finger on the screen: down where the main camera shows the object at PATH (a match object by its TagBag id, as
	// the ball, else the active object at PATH), X, Y pixels off it, moved by DX, DY pixels over N frames (10 if not
	// given), then lifted.
	static void Swipe(string path, float[] move)
	{
		GameObject go = MatchResourcesManager.Instance.GetAllObjectsByTag(path).FirstOrDefault() ?? Find(path);
		if (go == null)
			return;
		Console.WriteLine("> swipe " + path + " " + string.Join(" ", move.Select(m => m.ToString(CultureInfo.InvariantCulture))));
		Vector2 at = (Vector2)Camera.main.WorldToScreenPoint(go.transform.position) + (move.Length > 4 ? new Vector2(move[3], move[4]) : Vector2.zero);
		Swipe(at, new Vector2(move[0], move[1]), move.Length > 2 ? (int)move[2] : 10, boot.Run);
		boot.Run(AnswerFrames);
	}

	// A finger down at the screen point, moved by the pixels over the steps, then lifted; run plays the frames between.
	public static void Swipe(Vector2 at, Vector2 move, int steps, Action<int> run)
	{
		Vector2 step = move / steps;
		Host.Touches.Add(new Touch { position = at, phase = TouchPhase.Began });
		// As on the device, the finger is also the mouse: button 0 held where it touches, up as it lifts.
		Host.MouseButtonsHeld.Add(0);
		Host.MousePosition = at;
		run(1);
		for (int i = 1; i <= steps; i++)
		{
			Host.Touches[0] = new Touch { position = at + step * i, deltaPosition = step, phase = TouchPhase.Moved };
			Host.MousePosition = Host.Touches[0].position;
			run(1);
		}
		Host.MouseButtonsHeld.Remove(0);
		Host.Touches[0] = new Touch { position = Host.Touches[0].position, phase = TouchPhase.Ended };
		run(1);
		Host.Touches.Clear();
	}

	static void Fail(string message)
	{
		Console.WriteLine("player: " + message);
		failed = true;
	}

	// A tap on a button: the handler that the prefab wires to it runs on the object, as SendMessage delivers it.
	static void Press(string path, string handler, string arg)
	{
		GameObject go = Find(path);
		if (go == null)
			return;
		MethodInfo method = go.GetComponents<MonoBehaviour>().Select(mb => Handler(mb.GetType(), handler)).FirstOrDefault(m => m != null);
		if (method == null)
		{
			Fail("no handler " + handler + " on " + path);
			return;
		}
		object value;
		if (!Argument(method, arg, out value))
			return;
		Console.WriteLine("> press " + path + " " + handler + (arg == null ? "" : " " + arg));
		go.SendMessage(handler, value);
		boot.Run(AnswerFrames);
	}

	// The argument as the handler takes it: an int when it parses, a bool, an enum's value by name, an object's path, else the text.
	static bool Argument(MethodInfo method, string arg, out object value)
	{
		value = null;
		ParameterInfo[] parameters = method.GetParameters();
		if (arg == null || parameters.Length == 0)
			return true;
		Type type = parameters[0].ParameterType;
		int number;
		bool flag;
		object parsed;
		if (type == typeof(GameObject))
			value = Find(arg);
		else if (type == typeof(bool) && bool.TryParse(arg, out flag))
			value = flag;
		else if (type.IsEnum && Enum.TryParse(type, arg, out parsed))
			value = parsed;
		else if (int.TryParse(arg, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
			value = number;
		else
			value = arg;
		if (value != null && !type.IsInstanceOfType(value))
		{
			Fail(method.Name + " takes " + type.Name + ", not " + arg);
			return false;
		}
		return value != null;
	}

	static MethodInfo Handler(Type type, string name)
	{
		for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
		{
			MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
				.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			if (method != null)
				return method;
		}
		return null;
	}

	// Typing into a field, a tap on a toggle, a drag of a slider, a choice in a list: the value changes and the
	// widget's change event runs. A page whose prefab wires a text field to a handler of its own (PATH is the
	// page and that handler) gets the typing through a field wired to it.
	static void Set(string path, string text)
	{
		int slash = path.LastIndexOf('/');
		GameObject go = Find(path, slash < 0);
		if (go == null && slash > 0)
		{
			GameObject page = Find(path.Substring(0, slash));
			string handler = path.Substring(slash + 1);
			if (page == null)
				return;
			MonoBehaviour owner = page.GetComponents<MonoBehaviour>().FirstOrDefault(mb => Handler(mb.GetType(), handler) != null);
			if (owner == null)
			{
				Fail("no " + handler + " under " + path.Substring(0, slash));
				return;
			}
			go = new GameObject(handler);
			go.transform.parent = page.transform;
			go.AddComponent<UIInput>().onSubmit.Add(new EventDelegate(owner, handler));
		}
		if (go == null)
			return;
		Console.WriteLine("> set " + path + " " + text);
		UIInput input = go.GetComponent<UIInput>();
		UIToggle toggle = go.GetComponent<UIToggle>();
		UISlider slider = go.GetComponent<UISlider>();
		UIPopupList list = go.GetComponent<UIPopupList>();
		bool on;
		float amount;
		if (input != null)
		{
			input.value = text;
			input.Submit();
		}
		else if (toggle != null && bool.TryParse(text, out on))
			toggle.value = on;
		else if (slider != null && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out amount))
			slider.value = amount;
		else if (list != null)
			list.value = text;
		else
		{
			Fail("nothing at " + path + " takes " + text);
			return;
		}
		boot.Run(AnswerFrames);
	}

	// The active object at PATH: a page (an active object of that name under UI Root, else a scene's root
	// object), then its children by name, NAME#N for the N-th of that name among its siblings.
	static GameObject Find(string path, bool report = true)
	{
		string[] parts = path.Split('/');
		string first = parts[0];
		GameObject uiRoot = GameObject.Find("UI Root");
		GameObject go = uiRoot == null ? null
			: uiRoot.GetComponentsInChildren<Transform>().Select(t => t.gameObject).FirstOrDefault(o => o.name == first && o != uiRoot);
		if (go == null)
			go = GameObject.Find(first);
		for (int i = 1; go != null && i < parts.Length; i++)
		{
			// NAME#N: the N-th child of that name, counting from 1; NAME alone the first, as Transform.Find takes it.
			int hash = parts[i].LastIndexOf('#'), n;
			if (hash <= 0 || !int.TryParse(parts[i].Substring(hash + 1), out n))
			{
				hash = parts[i].Length;
				n = 1;
			}
			string name = parts[i].Substring(0, hash);
			go = go.transform.Cast<Transform>().Where(c => c.name == name).Skip(n - 1).Select(c => c.gameObject).FirstOrDefault();
		}
		if (go != null && go.activeInHierarchy)
			return go;
		if (report)
			Fail("no active object at " + path);
		return null;
	}

	// What the user sees: the state, each page shown with its labels' texts, its sliders' values (a bar's fill), and the page's tap handlers (its public On... methods, and those that take the tapped button, sender).
	static void Show()
	{
		Console.WriteLine("> show");
		Console.WriteLine("state: " + boot.States.LastOrDefault());
		GameObject uiRoot = GameObject.Find("UI Root");
		if (uiRoot == null)
			return;
		foreach (IMenuContent page in uiRoot.GetComponentsInChildren<IMenuContent>().Where(p => p.IsActive))
		{
			Console.WriteLine("page: " + page.name + " (" + page.GetType().Name + ")");
			foreach (UILabel label in page.GetComponentsInChildren<UILabel>())
				if (!string.IsNullOrEmpty(label.text))
					Console.WriteLine("  label " + PathOf(label.transform, page.transform) + ": " + label.text);
			foreach (UISlider slider in page.GetComponentsInChildren<UISlider>())
				Console.WriteLine("  slider " + PathOf(slider.transform, page.transform) + ": " + slider.value.ToString("0.##", CultureInfo.InvariantCulture));
			List<string> handlers = new List<string>();
			for (Type type = page.GetType(); type != typeof(IMenuContent); type = type.BaseType)
				foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((m.IsPublic ? m.Name.StartsWith("On") : m.GetParameters().Length == 1 && m.GetParameters()[0].Name == "sender") && IsTapHandler(m) && !handlers.Any(h => h.Split(' ')[0] == m.Name))
						handlers.Add(m.Name + string.Concat(m.GetParameters().Select(p => " " + p.ParameterType.Name)));
			foreach (string h in handlers)
				Console.WriteLine("  handler " + h);
		}
	}

	static bool IsTapHandler(MethodInfo m)
	{
		ParameterInfo[] p = m.GetParameters();
		return p.Length == 0 || (p.Length == 1 && new[] { typeof(int), typeof(string), typeof(bool), typeof(GameObject) }.Contains(p[0].ParameterType));
	}

	// The path from the page down to t, as Find takes it: #N where a name repeats among its siblings.
	static string PathOf(Transform t, Transform page)
	{
		string path = null;
		for (; t != null && t != page.parent; t = t.parent)
		{
			List<Transform> same = t.parent == null || t == page ? new List<Transform> { t } : t.parent.Cast<Transform>().Where(c => c.name == t.name).ToList();
			path = t.name + (same.Count > 1 ? "#" + (same.IndexOf(t) + 1) : "") + (path == null ? "" : "/" + path);
		}
		return path;
	}
}
