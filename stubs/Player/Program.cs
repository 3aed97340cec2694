// Stand-in for the Unity player: starts a scene, keeps PlayerPrefs in a file between starts, and
// runs frames as the typed commands ask (see README.md).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program {
	const string PrefsFile = "playerprefs.txt";

	public static void Main(string[] args) {
		Engine.echo = true;
		LoadPrefs();
		Start(args.Length > 0 ? args[0] : "splash");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			Run(line);
		}
		SavePrefs();
	}

	public static void Start(string scene) {
		Engine.sceneBuilder = Scenes.Build;
		Engine.resourceBuilder = Scenes.Resource;
		Engine.LoadScene(scene);
	}

	/// <summary>
	/// Runs one typed command.
	/// </summary>
	public static void Run(string line) {
		string[] parts = line.Trim().Split(new[] { ' ' }, 2);
		string arg = parts.Length > 1 ? parts[1].Trim() : "";
		float number;
		switch (parts[0]) {
		case "":
			break;
		case "wait":
			if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) {
				Error("wait takes seconds");
				break;
			}
			for (int i = 0; i < Math.Round(number * 60) && !Engine.quit; i++) {
				Engine.Frame();
			}
			break;
		case "tap":
			// One frame first, so that a scene just loaded has started and listens.
			Engine.Frame();
			GameObject target = GameObject.Find(arg);
			ObserverCollider touchable = target == null ? null : target.GetComponent<ObserverCollider>();
			if (touchable == null || !touchable.Touch()) {
				Error("nothing to tap at " + arg);
				break;
			}
			Engine.Frame();
			break;
		case "click":
			GUI.click = arg;
			Engine.Frame();
			if (GUI.click != null) {
				GUI.click = null;
				Error("no button " + arg);
			}
			break;
		case "tilt":
			if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) {
				Error("tilt takes a number");
				break;
			}
			Input.acceleration.x = number;
			break;
		case "hold":
			Input.held.Add(arg);
			break;
		case "release":
			Input.held.Remove(arg);
			break;
		case "show":
			if (arg == "") {
				ShowScene();
			} else {
				ShowObject(arg);
			}
			break;
		case "prefs":
			foreach (var pref in PlayerPrefs.data) {
				Engine.Print(pref.Key + " = " + pref.Value);
			}
			break;
		default:
			Error("unknown command " + parts[0]);
			break;
		}
	}

	static void Error(string message) {
		Engine.Print("error: " + message);
	}

	static string PathOf(GameObject go) {
		return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
	}

	static void ShowScene() {
		Engine.Print("scene " + Engine.scene);
		foreach (GameObject go in Engine.objects.Where(o => o.activeInHierarchy)) {
			TextMesh text = go.GetComponent<TextMesh>();
			if (text != null && text.text != "") {
				Engine.Print(PathOf(go) + ": " + text.text);
			}
		}
		foreach (var control in GUI.controls.Where(c => c.kind == "Button")) {
			Engine.Print("button: " + control.text);
		}
	}

	/// <summary>
	/// Shows inactive objects too, so that what is hidden can be seen.
	/// </summary>
	static void ShowObject(string path) {
		GameObject go = GameObject.Find(path) ?? Engine.objects.FirstOrDefault(o => PathOf(o) == path || PathOf(o).EndsWith("/" + path));
		if (go == null) {
			Error("no object " + path);
			return;
		}
		string line = PathOf(go) + ": active " + go.activeInHierarchy + ", position " + go.transform.position + ", scale " + go.transform.localScale;
		TextMesh text = go.GetComponent<TextMesh>();
		Renderer renderer = go.GetComponent<Renderer>();
		if (text != null) {
			line += ", text \"" + text.text + "\"";
		}
		if (renderer != null) {
			line += ", renderer " + (renderer.enabled ? "on" : "off") + ", material " + renderer.material.name + " " + renderer.material.color;
		}
		Engine.Print(line);
	}

	static void LoadPrefs() {
		if (!File.Exists(PrefsFile)) {
			return;
		}
		foreach (string line in File.ReadAllLines(PrefsFile)) {
			string[] field = line.Split('\t');
			if (field[1] == "int") {
				PlayerPrefs.SetInt(field[0], int.Parse(field[2], CultureInfo.InvariantCulture));
			} else {
				PlayerPrefs.SetString(field[0], field[2]);
			}
		}
	}

	static void SavePrefs() {
		File.WriteAllLines(PrefsFile, PlayerPrefs.data.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + p.Value));
	}
}
