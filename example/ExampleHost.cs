using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part for one run of the game: registers and loads the scenes, turns command lines
/// into input and frames, and shows the view. Time only passes through commands (a key, swipe or
/// tap is followed by frames; `wait` runs the game that long).
/// </summary>
public class ExampleHost
{
	public const string Usage = "commands: key NAME | swipe left|right|up|down | tap OBJECT [METHOD [ARG]] | wait SECONDS | show | quit";

	public ExampleHost(int seed, string dataDir)
	{
		Engine.Reset();
		Engine.Seed(seed);
		Directory.CreateDirectory(dataDir);
		Application.persistentDataPath = dataDir;
		Engine.RegisterScene(0, SplashScene.Build);
		Engine.RegisterScene(1, GameScene.Build);
		Engine.LoadScene(0);
	}

	/// <summary>
	/// Runs one command line; returns what it shows (the view for `show`, the usage for an unknown
	/// command, a note when a tapped object is missing), else an empty string.
	/// </summary>
	public string Execute(string line)
	{
		string[] words = (line ?? string.Empty).Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return string.Empty;
		}
		switch (words[0]) {
			case "key":
				KeyCode key;
				if (words.Length != 2 || !Enum.TryParse(words[1], true, out key)) {
					return "no key " + (words.Length > 1 ? words[1] : string.Empty);
				}
				Input.PressKey(key);
				Engine.Step();
				return string.Empty;
			case "swipe":
				return words.Length == 2 ? Swipe(words[1]) : Usage;
			case "tap":
				return words.Length >= 2 ? Tap(words) : Usage;
			case "wait":
				float seconds;
				if (words.Length != 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
					return Usage;
				}
				Engine.Run(seconds);
				return string.Empty;
			case "show":
				return View.Show();
			case "quit":
				return string.Empty;
			default:
				return Usage;
		}
	}

	string Swipe(string way)
	{
		Vector2 delta;
		switch (way) {
			case "left": delta = new Vector2(-400, 0); break;
			case "right": delta = new Vector2(400, 0); break;
			case "up": delta = new Vector2(0, 400); break;
			case "down": delta = new Vector2(0, -400); break;
			default: return Usage;
		}
		Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
		Input.AddTouch(centre, TouchPhase.Began);
		Engine.Step();
		Input.AddTouch(centre + delta, TouchPhase.Ended);
		Engine.Step();
		return string.Empty;
	}

	string Tap(string[] words)
	{
		GameObject target = Find(words[1]);
		if (target == null) {
			return "no " + words[1];
		}
		if (words.Length >= 3) {
			bool hasArg = words.Length >= 4;
			object arg = hasArg ? Parse(string.Join(" ", words, 3, words.Length - 3)) : null;
			if (!HandlerLink.Send(target, words[2], arg, hasArg)) {
				return "no " + words[2] + " on " + words[1];
			}
		} else if (target.GetComponent<Button>() != null) {
			// A button that is not interactable ignores the tap, as on the phone.
			if (!target.GetComponent<Button>().interactable) {
				return words[1] + " is off";
			}
			target.GetComponent<Button>().onClick.Invoke();
		} else if (target.GetComponent<Toggle>() != null) {
			Toggle toggle = target.GetComponent<Toggle>();
			toggle.isOn = !toggle.isOn;
		} else {
			target.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
		}
		Engine.Step();
		return string.Empty;
	}

	static object Parse(string word)
	{
		int number;
		if (int.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out number)) {
			return number;
		}
		bool flag;
		if (bool.TryParse(word, out flag)) {
			return flag;
		}
		return word;
	}

	/// <summary>
	/// The active object of that name or path ("Panel/button"), or whose copy name is that name
	/// plus "(Clone)"; of several, the newest, which is on top (a panel opened over another).
	/// </summary>
	static GameObject Find(string path)
	{
		List<GameObject> objects = Engine.SceneObjects();
		foreach (string suffix in new string[] { string.Empty, "(Clone)" }) {
			for (int i = objects.Count - 1; i >= 0; i--) {
				if (objects[i] != null && objects[i].activeInHierarchy && Matches(objects[i].transform, path + suffix)) {
					return objects[i];
				}
			}
		}
		return null;
	}

	static bool Matches(Transform t, string path)
	{
		string[] names = path.Split('/');
		for (int i = names.Length - 1; i >= 0; i--, t = t.parent) {
			if (t == null || t.name != names[i]) {
				return false;
			}
		}
		return true;
	}
}
